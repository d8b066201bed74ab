/*
 * Turns the object about its vertical axis to face the player's car, with smoothing. The car is
 * taken from the camera rig when the object starts or is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarkerLookAtPlayer : MonoBehaviour
{
    public GameObject player;

    private Vector3 angularVelocity;
    float dampSpeed = 0.4f;
    // Start is called before the first frame update
    void Start()
    {
        player = CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar.gameObject;


    }
    private void OnEnable()
    {
        player = CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar.gameObject;
    }
    IEnumerator GetPlayerCar()
    {
        yield return new WaitForSeconds(1);
        Debug.Log("XX");
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 desiredRotation= Quaternion.LookRotation(player.transform.position - this.transform.position).eulerAngles;

        Vector3 wantedRotation = this.transform.eulerAngles;


        // SmoothDampAngle eases the yaw toward the player over roughly 0.4 seconds and handles the
        // wrap from 359 to 0. The x and z angles keep their current values.
        wantedRotation.y = Mathf.SmoothDampAngle(wantedRotation.y, desiredRotation.y, ref angularVelocity.y, dampSpeed);

        this.transform.rotation = Quaternion.Euler(wantedRotation);

    }
}
