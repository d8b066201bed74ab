/*
 * Spins up the propeller in steps while canTakeOff and canSpeedUp are both set. Each step waits
 * one second, raises the spin by 100 degrees per second up to 1000, and then triggers the
 * helicopter's "Take Off" animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PropellersScript : MonoBehaviour
{
    float speedOfPropeller;
    public bool canTakeOff;
    public bool canSpeedUp;

    public static PropellersScript instance;

    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
        {


            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing canTakeOff keeps only one step running; the coroutine sets it again after its
        // wait.
        if(canTakeOff == true && canSpeedUp == true)
        {
            canTakeOff = false;
            StartCoroutine(SpeedUpPropeller());

        }
    }



    IEnumerator SpeedUpPropeller()

    {
        yield return new WaitForSeconds(1f);

        canTakeOff = true;

        // From 0, ten steps reach 1000 and the eleventh triggers take-off and clears canSpeedUp,
        // which ends the loop.
        if(speedOfPropeller < 1000f )
        {
            speedOfPropeller = speedOfPropeller + 100;

        }

        else if(speedOfPropeller >= 1000f)

        {
            canSpeedUp = false;
            Debug.Log("Take Off");

            CarScript.instance.heliAnimator.SetTrigger("Take Off");
        }

        GetComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().rotateDegreesPerSecond.value = new Vector3(0, speedOfPropeller, 0);
    }
}
