/*
 * Runs the parking levels. Start picks the level and the follow camera's first target from
 * GameManager's flags. GetNext and BlackOutAndActivateNextCar hand play to the next car. Update
 * eases the camera inside the helicopter toward one of two points, and the remaining methods open
 * the ramp, switch cameras and end the level after a delay. Other scripts reach it through
 * instance.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CarScript : MonoBehaviour
{
    public static CarScript instance;

    public GameObject carsLevel, truckLevel;
    public GameObject rccCam, truckModel, extraFloor, parkingCam, arrowHead, heliInsideCamera, heliCamSwitchTrigger, switchGO, CompletePanel, heliFocusCam, camButton, CameraManager_GO;
    public GameObject[] cars, carsInsideTruck, carsModelsHeli;
    public Animator heliAnimator, RampAnimator, ControllButtons, BlackOut, heliRampAnimator, truckLevelRampAniamtor;
    public DOTweenAnimation topStrip, bottomStrip;
    public Collider switchToSend;
    public Transform heliCamPoint2, heliCamPoint3;
    public int carIndex, carsParked, testCarsIndex, carDied, switch1;
    public bool moveHeliCamToPoint2, moveHeliCamToPoint3, carIsDead;

    void Awake()
    {
        // The first CarScript to wake keeps instance; later ones leave it unchanged.
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// The follow camera is pointed at the level's first vehicle before the level is shown, since
    /// scripts in the level read its target as they wake.
    /// </summary>
    void Start()
    {
        GameObject firstVehicle = GameManager.instance.truckParkingLevel ? CameraManager.instance.Truck : cars[0];
        rccCam.GetComponent<RCC_Camera>().playerCar = firstVehicle.transform;

        carsLevel.SetActive(GameManager.instance.carsParkingLevel);
        truckLevel.SetActive(GameManager.instance.truckParkingLevel);
    }

    void Update()
    {
        if (moveHeliCamToPoint2)
        {
            // Lerp by Time.deltaTime closes a fraction of the remaining gap each frame: at 0.02 s
            // about 2 %, so the camera slows as it nears the point. Point 2 wins when both flags
            // are set.
            heliInsideCamera.transform.position = Vector3.Lerp(heliInsideCamera.transform.position, heliCamPoint2.position, Time.deltaTime);
        }
        else if (moveHeliCamToPoint3)
        {
            heliInsideCamera.transform.position = Vector3.Lerp(heliInsideCamera.transform.position, heliCamPoint3.position, Time.deltaTime);
        }
    }

    public void OpenRamp()
    {
        RampAnimator.SetTrigger("Open Ramp");
        SoundManager.instance.rampSound.Play();
    }

    public void GetNext()
    {
        // carIndex is raised before use, so the first call activates cars[1].
        carIndex++;
        cars[carIndex].SetActive(true);
        BlackOutAndActivateNextCar();
    }

    public void BlackOutAndActivateNextCar()
    {
        BlackOut.SetTrigger("Black Out");

        RCC_Camera followCamera = rccCam.GetComponent<RCC_Camera>();
        followCamera.playerCar = cars[carIndex].transform;
        // The follow camera takes the new car's distance and height from that car's
        // RCC_CameraConfig.
        followCamera.TPSDistance = cars[carIndex].GetComponent<RCC_CameraConfig>().distance;
        followCamera.TPSHeight = cars[carIndex].GetComponent<RCC_CameraConfig>().height;

        ControlManager.instance.cycleControlsAnimator.gameObject.SetActive(true);
    }

    /// <summary>
    /// Back from the steering view to the main camera; steerCam is unset until the camera button
    /// was first pressed.
    /// </summary>
    public void SwitchCam()
    {
        if (CameraManager.instance.steerCam)
            CameraManager.instance.steerCam.SetActive(false);
        CameraManager.instance.mainCam.SetActive(true);
    }

    public IEnumerator ShowLevelComplete()
    {
        // WaitForSeconds counts scaled time, so a paused game with timeScale 0 holds back the
        // complete panel.
        yield return new WaitForSeconds(3f);
        GamePlayManager.instance.LevelComplete();
    }

    public void DisableCarsOfHeli()
    {
        foreach (GameObject car in carsInsideTruck)
        {
            car.SetActive(false);
        }
    }
}
