/*
 * Two helicopter steps: StartHeliEngine plays the start sound and lets every PropellersScript in
 * the scene speed up and take off; MoveHeli stops the Animator, lets bezierMove drive the
 * helicopter, and starts CarScript's level-complete coroutine.
 */
using UnityEngine;
using SWS;

public class AnimationEventsScript : MonoBehaviour
{
    public void StartHeliEngine()
    {
        SoundManager.instance.heliStartSound.Play();

        foreach (PropellersScript propeller in FindObjectsOfType<PropellersScript>())
        {
            propeller.canSpeedUp = true;
            propeller.canTakeOff = true;
        }
    }

    public void MoveHeli()
    {
        CarScript.instance.heliAnimator.GetComponent<Animator>().enabled = false;
        CarScript.instance.heliAnimator.gameObject.GetComponent<bezierMove>().enabled = true;

        StartCoroutine(CarScript.instance.ShowLevelComplete());
    }
}
