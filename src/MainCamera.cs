/*
 * Chase camera that follows the player's vehicle. Each LateUpdate it places itself behind and
 * above the car, with damped yaw and height, and adds a roll that Update smooths from the car's
 * sideways speed. Touch or mouse input orbits it. After enabling, it switches its target to the
 * car selected in CarScript, except on the truck level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TouchControlsKit;

public class MainCamera : MonoBehaviour
{

    public Transform Target;
    public Transform playerCar;
    private Rigidbody playerRigid;
    private Camera cam;

    public int speed = 3;
    public float distance = 6.0f;
    public float height = 2.0f;
    public float heightOffset = 0.75f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public bool useSmoothRotation = true;
    public float minimumFOV = 50f;
    public float maximumFOV = 70f;
    public float maximumTilt = 15f;
    /// <summary>
    /// Smoothed sideways velocity in the car's local frame. It is clamped to ±35 when computed and
    /// to ±10 when applied as roll.
    /// </summary>
    private float tiltAngle;

    void Start() // Use this for initialization
    {
        playerCar = CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar;
        playerRigid = playerCar.GetComponent<Rigidbody>();
        cam = GetComponent<Camera>();
       
        Target = playerCar;
    }

    private void OnEnable()
    {
        StartCoroutine(GetPlayerRigid());
    }

    IEnumerator GetPlayerRigid()
    {
        // Waits in real time, so it still finishes when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(0.1f);

        if (!GameManager.instance.truckParkingLevel)
        {
            playerRigid = CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar.GetComponent<Rigidbody>();

            Target = CarScript.instance.cars[CarScript.instance.carIndex].transform;
            playerCar = CarScript.instance.cars[CarScript.instance.carIndex].transform;
        }
    }

    void Update()
    {
            transform.RotateAround(Target.position, Vector3.down, InputManager.GetAxis("Touchpad", "Mouse X") * speed);

            transform.RotateAround(Target.position, Vector3.forward,  InputManager.GetAxis("Touchpad", "Mouse Y") * speed);
  
        tiltAngle = Mathf.Lerp(tiltAngle, Mathf.Clamp(-playerCar.InverseTransformDirection(playerRigid.velocity).x, -35.0f, 35.0f), Time.deltaTime * 2.0f);
        if (!cam)
            cam = GetComponent<Camera>();
    }

    void LateUpdate()
    {
        if (!playerCar)
            return;

        if (!playerRigid)
            return;

        // Forward speed in the car's local frame, multiplied by 3. Below -10, meaning reversing
        // faster than about 3.3 units per second, the wanted yaw flips 180 degrees and the camera
        // swings in front.
        float tempWheelVel = playerRigid.transform.InverseTransformDirection(playerRigid.velocity).z * 3.0f;
       
        float wantedRotationAngle = playerCar.eulerAngles.y;
        float wantedHeight = playerCar.position.y + height;

        // This yaw includes any orbit input from Update, so dragging swings the camera and the
        // damping then eases it back.
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damping rises from 0 at rest to 3 at speed 13.3. For example, speed 6.67 gives 1.5.
        if (useSmoothRotation)
            rotationDamping = Mathf.Lerp(0.0f, 3.0f, playerCar.GetComponent<Rigidbody>().velocity.magnitude * 3.0f / 40.0f);

        if (tempWheelVel < -10f)
            wantedRotationAngle = playerCar.eulerAngles.y + 180f;

        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // The height offset runs from -1 at rest to 0 at speed 6.7, which lowers the camera when
        // the car is slow.
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight + Mathf.Lerp(-1.0f, 0.0f, playerRigid.velocity.magnitude * 3.0f / 20.0f), heightDamping * Time.deltaTime);

        Quaternion currRotAng = Quaternion.Euler(0f, currentRotationAngle, 0f);

        transform.position = playerCar.position;
        transform.position -= currRotAng * Vector3.forward * distance;

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        transform.LookAt(new Vector3(playerCar.position.x, playerCar.position.y + heightOffset, playerCar.position.z));
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(tiltAngle, -10.0f, 10.0f));
    }





}
