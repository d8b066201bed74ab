using UnityEngine;
using UnityEngine.UI;

public class CarTruckDisabler : MonoBehaviour
{
    public static CarTruckDisabler instance;

    public Image hintImage;
    public Sprite parkCarsInHeli;
    public Sprite parkCarsInsideNow;
    // The cars standing on the truck model; carToDisableIndex starts at their count.
    public GameObject[] carModels;
    public int carToDisableIndex;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// Unloads the car at carToDisableIndex: its model leaves the truck and the drivable car
    /// takes its place.
    /// </summary>
    public void DisableCarModels()
    {
        carModels[carToDisableIndex].SetActive(false);
        CarScript.instance.carsInsideTruck[carToDisableIndex].SetActive(true);
    }
}
