/*
 * Button handlers that set one of the two level flags on the persistent GameManager, clear the
 * other, and then load the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NavigationMainMenu : MonoBehaviour
{
    public void StartGameTruck()
    {
        GameManager.instance.truckParkingLevel = true;
        GameManager.instance.carsParkingLevel = false;
        SceneManager.LoadScene("Game");
    }
    public void StartGameCars()
    {
        GameManager.instance.truckParkingLevel = false;
        GameManager.instance.carsParkingLevel = true;
        SceneManager.LoadScene("Game");
    }
}
