/*
 * Turns the arrow toward the heli door trigger in yaw only, with damped smoothing.
 */
using UnityEngine;

public class NavArrow : MonoBehaviour
{
    public GameObject heliDoorTrigger;
    private Vector3 angularVelocity;
    float dampSpeed = 0.4f;
    // Update is called once per frame
    void Update()
    {
        Vector3 desiredRotation = Quaternion.LookRotation(heliDoorTrigger.transform.position - this.transform.position).eulerAngles;

        Vector3 wantedRotation = this.transform.eulerAngles;
        // Pitch and roll are zeroed each frame, so the arrow stays level even when the target is
        // above or below it.
        wantedRotation.z = 0;
        wantedRotation.x = 0;
        wantedRotation.y = Mathf.SmoothDampAngle(wantedRotation.y, desiredRotation.y, ref angularVelocity.y, dampSpeed);

        this.transform.rotation = Quaternion.Euler(wantedRotation);

    }
}
