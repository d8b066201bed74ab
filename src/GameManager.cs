/*
 * Keeps a single GameManager alive across scene loads and shares its level flags through a static
 * instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public int levelToLoad;
    public bool carsParkingLevel;
    public bool truckParkingLevel;
    public bool timerType;
    public bool startOfGame;

    void Awake()
    {
        MakeSingleton();
    }
    void MakeSingleton()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

        }
        else
        {
            // A later copy destroys itself, so the first instance keeps its flag values.
            Destroy(this.gameObject);
        }
    }

}
