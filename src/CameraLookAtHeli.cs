/*
 * Turns this camera smoothly toward the player object every frame, easing pitch, yaw and roll
 * separately toward the direct look-at rotation. Any object carrying this component whose name
 * lacks "Heli Inside Cam" switches itself off as soon as it wakes.
 */
using UnityEngine;

public class CameraLookAtHeli : MonoBehaviour
{
    public GameObject player;
    /// <summary>
    /// Per-axis angular speeds that SmoothDampAngle reads and updates each frame; they must persist
    /// between frames or the easing restarts from rest.
    /// </summary>
    Vector3 angularVelocity;
    float dampSpeed = 0.4f;


    void Awake()
    {

        if (!this.gameObject.name.Contains("Heli Inside Cam"))
        {

            this.gameObject.SetActive(false);

        }
    }
    void Update()
    {

        // The rotation that would point straight at the player; if the two positions are equal the
        // direction is zero and LookRotation has nothing to aim at.
        Vector3 targetAngles = Quaternion.LookRotation(player.transform.position - transform.position).eulerAngles;

        
        Vector3 currentAngles = transform.eulerAngles;
        // Smoothly damp towards each target euler angle while keeping track of their angularVelocity.
        currentAngles.x = Mathf.SmoothDampAngle(
            currentAngles.x, targetAngles.x, ref angularVelocity.x, dampSpeed
        );
        currentAngles.y = Mathf.SmoothDampAngle(
            currentAngles.y, targetAngles.y, ref angularVelocity.y, dampSpeed
        );
        currentAngles.z = Mathf.SmoothDampAngle(
            currentAngles.z, targetAngles.z, ref angularVelocity.z, dampSpeed
        );
        transform.rotation = Quaternion.Euler(currentAngles);



    }
}
