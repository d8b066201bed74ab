/*
 * Keeps a single SoundManager alive across scene loads as a static instance that holds shared
 * audio sources and an ad counter. Any later copy destroys its own GameObject.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource bgMusic;
    public AudioSource error;
    public AudioSource cheers;
    public AudioSource rampSound;
    public AudioSource heliStartSound;
    public AudioSource deathSound;
    public int adCounter;


    void Awake()
    {
        if(instance==null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
