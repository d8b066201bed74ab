/*
 * Runs each player vehicle on the parking levels. It shows the rev button only while the body is
 * at rest, and reacts to trigger volumes by matching their names. On car levels, a Switch 1
 * trigger counts a parked car and then either brings in the next car through CarScript.GetNext or
 * ends the level. On truck levels, the truck's park trigger hands control to the cars carried
 * inside. Each car parked in the helicopter, or lost, then lowers carToDisableIndex towards 0
 * through WaitAndGetToNextCar. Killed counts deaths and picks the next car, a failure or a
 * completion. Shared progress lives on CarScript.instance, CarTruckDisabler.instance and
 * CameraManager.instance.
 */
using Cinemachine;
using DG.Tweening;
using I2.Loc;
using RVP;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarOwnScript : MonoBehaviour
{
    [HideInInspector]
    private int switch1;
    public static CarOwnScript instance;

    /// <summary>
    /// Returned by GetCamera; CameraManager shows it as the steering view on car levels.
    /// </summary>
    public GameObject steerCam;
    public GameObject camButton;

    private void Start()
    {
  
        // Set in Start, not Awake, so it is not yet available during other objects' Awake calls.
        // Only the first vehicle to start is stored.
        if (instance == null)
            instance = this;
    }

    private void LateUpdate()
    {
        // Speed in m/s times 3.6 is km/h; times 10 and rounded, anything from about 0.014 m/s
        // counts as moving. So 0.01 m/s gives 0.36, rounds to 0 and shows the button, while 0.02
        // m/s gives 0.72, rounds to 1 and hides it.
        if (Mathf.Round(GetComponent<Rigidbody>().velocity.magnitude * 3.6f * 10f) > 0)
        {
            GamePlayManager.instance.revButton.SetActive(false);
        }
        else
        {
            GamePlayManager.instance.revButton.SetActive(true);
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        // All checks match a substring of the other collider's name. Turning off a Killer's
        // BoxCollider stops that volume from calling Killed again.
        if (obj.name.Contains("Killer"))
        {
            obj.GetComponent<BoxCollider>().enabled = false;
            Killed();
        }
        else
        {
            //CAR LEVEL Script
            if (GameManager.instance.carsParkingLevel && !GameManager.instance.truckParkingLevel)
            {
                // The car-level branch needs carsParkingLevel set and truckParkingLevel clear; the
                // truck branch needs the reverse.
                if (obj.name.Contains("Focus"))
                {
                    // Entering a Focus area leaves the steering view and removes the camera button
                    // before CarScript switches the camera.
                    CameraManager.instance.handleCamera = false;
                    CarScript.instance.camButton.SetActive(false);
                    CarScript.instance.SwitchCam();
                }
                else if (obj.name.Contains("Open Ramp Trigger"))
                {
                    // The trigger turns itself off so it fires once. The car is frozen as
                    // kinematic while CarScript opens the ramp, and WaitForRampToOpen releases it
                    // 2 s later.
                    obj.gameObject.SetActive(false);
                    GetComponent<Rigidbody>().isKinematic = true;
                    StartCoroutine(WaitForRampToOpen());
                    CarScript.instance.OpenRamp();
                }
                else if (obj.name.Contains("Switch 1"))
                {
                    ControlManager.instance.cycleControlsAnimator.gameObject.SetActive(false);
                    GetComponent<Rigidbody>().isKinematic = true;
                    // The pending Open Ramp trigger is cleared first so it cannot fire after the
                    // close.
                    CarScript.instance.RampAnimator.ResetTrigger("Open Ramp");
                    CarScript.instance.RampAnimator.SetTrigger("Close Ramp");
                    CarScript.instance.switchToSend = obj;

                    // The first parked car sets testCarsIndex to 1. While fewer than 3 cars are
                    // parked and carIndex is below 2, the next car follows. Parking the third car,
                    // or any car at carIndex 2, ends the level 3 s later.
                    CarScript.instance.carsParked++;

                    if (CarScript.instance.carsParked == 1)
                    {
                        CarScript.instance.testCarsIndex = 1;
                    }

                    if (CarScript.instance.carsParked < 3 && CarScript.instance.carIndex < 2)
                    {
                        CarScript.instance.GetNext();
                    }
                    else if (CarScript.instance.carsParked == 3 || CarScript.instance.carIndex == 2)
                    {
                        StartCoroutine(WaitAndCompleteLevel());
                        CarScript.instance.RampAnimator.ResetTrigger("Open Ramp");
                        CarScript.instance.RampAnimator.SetTrigger("Close Ramp");
                        CarScript.instance.ControllButtons.SetTrigger("Hide Buttons");
                    }
                }
            }

            //TRUCK LEVEL SCRIPT
            else if (!GameManager.instance.carsParkingLevel && GameManager.instance.truckParkingLevel)
            {
                if (obj.name.Contains("Truck Park Here"))
                {
                    // The truck is parked, so control moves to the cars it carries: the cycle
                    // controls replace the driving buttons and the camera button is hidden.
                    camButton.SetActive(false);
                    ControlManager.instance.cycleControlsAnimator.gameObject.SetActive(true);
                    ControlManager.instance.controlsAnimator.SetTrigger("Hide Buttons");
                    ControlManager.instance.cycleControlsAnimator.SetTrigger("Show Buttons");

                    // From camIndex 0, these five calls run cases 1 to 5 of ChangeCamera in turn,
                    // leaving the camera unparented and camIndex at 0.
                    CameraManager.instance.ChangeCamera();
                    CameraManager.instance.ChangeCamera();
                    CameraManager.instance.ChangeCamera();
                    CameraManager.instance.ChangeCamera();
                    CameraManager.instance.ChangeCamera();

                    CarScript.instance.camButton.SetActive(false);

                    CarTruckDisabler.instance.hintImage.gameObject.SetActive(true);
                    CarTruckDisabler.instance.hintImage.sprite = CarTruckDisabler.instance.parkCarsInHeli;
                    CarTruckDisabler.instance.hintImage.GetComponent<DG.Tweening.DOTweenAnimation>().DORestartById("Show Hint");

                    // Deactivating and reactivating the object re-runs OnEnable on its components.
                    CarScript.instance.CameraManager_GO.SetActive(false);
                    CarScript.instance.CameraManager_GO.SetActive(true);

                    obj.gameObject.SetActive(false);
                    // The index is lowered before DisableCarModels, and the lowered value selects
                    // the car the parking camera follows below.
                    CarTruckDisabler.instance.carToDisableIndex--;
                    CarTruckDisabler.instance.DisableCarModels();
                    gameObject.GetComponent<Rigidbody>().isKinematic = true;

                    // The trailer is detached, frozen and freed from gravity so it stays where the
                    // truck stopped.
                    gameObject.transform.Find("Trailer").GetComponent<Rigidbody>().isKinematic = true;
                    gameObject.transform.Find("Trailer").GetComponent<Rigidbody>().useGravity = false;
                    gameObject.transform.Find("Trailer").transform.SetParent(null);

                    CarScript.instance.truckModel.SetActive(true);
                    CarScript.instance.extraFloor.SetActive(true);
                    CarScript.instance.truckModel.transform.SetParent(null);

                    // The truck is deactivated here, but the rest of this call still runs. It
                    // moves rccCam to MainCamera at distance 3 and height 2, then hides it in
                    // favour of parkingCam.
                    gameObject.SetActive(false);

                    gameObject.GetComponent<RCC_CarControllerV3>().enabled = false;
                    CarScript.instance.rccCam.GetComponent<RCC_Camera>().enabled = false;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().enabled = true;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().distance = 3f;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().height = 2;
                    CarScript.instance.rccCam.SetActive(false);

                    CarScript.instance.parkingCam.SetActive(true);
                    CarScript.instance.parkingCam.GetComponent<CameraLookAtHeli>().player = CarScript.instance.carsInsideTruck[CarTruckDisabler.instance.carToDisableIndex];
                    // Opening the ramp also enables its box collider and starts the cycle timer.
                    CarScript.instance.truckLevelRampAniamtor.SetTrigger("Open Ramp");

                    CarScript.instance.truckLevelRampAniamtor.gameObject.GetComponent<BoxCollider>().enabled = true;
                    TimerScript.instance.StartCycleTimer();
                }
                else if (obj.name.Contains("Switch To Car Cam") && !gameObject.name.Contains("Truck Level Truck"))
                {
                    // This trigger and the two below ignore the truck itself by its name. This one
                    // restores the follow camera on the current carried car at distance 2 and
                    // height 2.5.
                    CarScript.instance.camButton.SetActive(true);
                    CarScript.instance.parkingCam.SetActive(false);
                    CarScript.instance.rccCam.SetActive(true);
                    CarScript.instance.arrowHead.SetActive(true);

                    CarScript.instance.rccCam.GetComponent<MainCamera>().playerCar = CarScript.instance.carsInsideTruck[CarTruckDisabler.instance.carToDisableIndex].transform;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().Target = CarScript.instance.carsInsideTruck[CarTruckDisabler.instance.carToDisableIndex].transform;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().distance = 2f;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().height = 2.5f;
                }
                else if (obj.name.Contains("Cam Inside Heli Trigger") && !gameObject.name.Contains("Truck Level Truck"))
                {
                    obj.gameObject.SetActive(false);
                    CarScript.instance.arrowHead.SetActive(false);
                    CarScript.instance.camButton.SetActive(false);
                    CarScript.instance.rccCam.SetActive(false);
                    CarScript.instance.heliInsideCamera.SetActive(true);
                    CarScript.instance.heliInsideCamera.GetComponent<CameraLookAtHeli>().player = CarScript.instance.carsInsideTruck[CarTruckDisabler.instance.carToDisableIndex];

                    // With switch1 at 1 (one car handled), the helicopter camera moves to point 2.
                    // With switch1 at 2 and point 2 already set, it moves to point 3. Other states
                    // leave both flags as they are.
                    if (!CarScript.instance.moveHeliCamToPoint2 && !CarScript.instance.moveHeliCamToPoint3 && CarScript.instance.switch1 == 1)
                    {
                        CarScript.instance.moveHeliCamToPoint2 = true;
                        CarScript.instance.moveHeliCamToPoint3 = false;
                    }
                    else if (CarScript.instance.moveHeliCamToPoint2 && !CarScript.instance.moveHeliCamToPoint3 && CarScript.instance.switch1 == 2)
                    {
                        CarScript.instance.moveHeliCamToPoint2 = false;
                        CarScript.instance.moveHeliCamToPoint3 = true;
                    }
                }
                else if (obj.name.Contains("Heli Car Parking") && !gameObject.name.Contains("Truck Level Truck"))
                {
                    // The car is frozen and counted. While carToDisableIndex is above 0 the next
                    // car follows after 2 s; at 0 the level finishes after 3 s.
                    GetComponent<Rigidbody>().isKinematic = true;
                    CarScript.instance.carsParked++;

                    if (CarTruckDisabler.instance.carToDisableIndex > 0)
                    {
                        StartCoroutine(WaitAndGetToNextCar(obj));
                    }
                    else
                    {
                        StartCoroutine(WaitAndCompleteLevel());
                    }
                }
            }
        }
    }


    public void Killed()
    {
        Debug.Log("FUCKED");
        if (GameManager.instance.carsParkingLevel)
        {
            // On the first death testCarsIndex becomes 1, or 0 if one car is already parked. On
            // the second death it becomes 0.
            CarScript.instance.carDied++;

            if (CarScript.instance.carDied == 1)
            {
                CarScript.instance.testCarsIndex = 1;
            }

            if (CarScript.instance.carDied == 1 && CarScript.instance.carsParked == 1)
            {
                CarScript.instance.testCarsIndex = 0;
            }

            if (CarScript.instance.carDied == 2)
            {
                CarScript.instance.testCarsIndex = 0;
            }
            CarScript.instance.rccCam.transform.SetParent(null);

            // Below carIndex 2 another car remains. carIndex is raised before DisableCarOnDeath
            // reads it. On the last car the level fails if nothing was parked, and completes after
            // 2 s otherwise.
            if (CarScript.instance.carIndex < 2)
            {
                CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar = null;
                CarScript.instance.rccCam.GetComponent<MainCamera>().enabled = false;

                CarScript.instance.carIndex++;
                StartCoroutine(DisableCarOnDeath());
            }
            else if (CarScript.instance.carsParked < 1)
            {
                GamePlayManager.instance.LevelFail();
            }
            else
            {
                CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar = null;
                StartCoroutine(ShowCompleteOnDeath());
            }

            // Runs after all three car-level outcomes.
            ControlManager.instance.cycleControlsAnimator.gameObject.SetActive(false);
        }
        else if (GameManager.instance.truckParkingLevel)
        {
            // Losing the truck itself always fails the level.
            if (gameObject.name.Contains("Truck Level Truck"))
            {
                GamePlayManager.instance.LevelFail();
            }
            else
            {
                CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar = null;
                CarScript.instance.carDied++;

                // A third lost car fails the level. If a car was parked and no carried car is left
                // to release, the level completes. Otherwise play moves to the next car.
                if (CarScript.instance.carDied == 3)
                {
                    GamePlayManager.instance.LevelFail();
                }

                else if (CarScript.instance.carsParked > 0 && CarTruckDisabler.instance.carToDisableIndex == 0)
                {
                    StartCoroutine(ShowCompleteOnDeath());
                }
                else
                {
                    // WaitAndGetToNextCar advances the parking switch, so a lost car moves it as a
                    // parked one does.
                    StartCoroutine(DisableCarOnDeathTruckLevel());

                    // Sets the same helicopter camera point that Cam Inside Heli Trigger would
                    // have set for this car.
                    HeliJumpCam();
                }
            }
        }
    }

    IEnumerator WaitForRampToOpen()
    {
        // The car stays kinematic until the ramp has had 2 s to open, and is then shown the
        // park-inside hint.
        yield return new WaitForSeconds(2f);
        CarTruckDisabler.instance.hintImage.gameObject.SetActive(true);
        CarTruckDisabler.instance.hintImage.sprite = CarTruckDisabler.instance.parkCarsInsideNow;
        CarTruckDisabler.instance.hintImage.GetComponent<DG.Tweening.DOTweenAnimation>().DORestartById("Show Hint");

        GetComponent<Rigidbody>().isKinematic = false;
    }

    void HeliJumpCam()
    {
        // Car Inside Truck 3 is checked first, and a loss there selects point 2; Car Inside Truck
        // 2 selects point 3.
        if (gameObject.name.Contains("Car Inside Truck 3"))
        {
            CarScript.instance.moveHeliCamToPoint2 = true;
            CarScript.instance.moveHeliCamToPoint3 = false;
        }
        else if (gameObject.name.Contains("Car Inside Truck 2"))
        {
            CarScript.instance.moveHeliCamToPoint2 = false;
            CarScript.instance.moveHeliCamToPoint3 = true;
        }
    }

    IEnumerator DisableCarOnDeathTruckLevel()
    {
        yield return new WaitForSeconds(1f);

        // After 1 s the screen blacks out and carIsDead is set, so WaitAndGetToNextCar fades back
        // in. Passing null stops it from showing a helicopter model for the lost car.
        CarScript.instance.BlackOut.SetTrigger("Black Out");
        CarScript.instance.carIsDead = true;
        StartCoroutine(WaitAndGetToNextCar(null));
        //Camera
        CameraManager.instance.gameObject.SetActive(false);
        // The toggle re-runs CameraManager.OnEnable, resetting camIndex and re-reading the
        // anchors.
        CameraManager.instance.gameObject.SetActive(true);
    }

    IEnumerator DisableCarOnDeath()
    {
        yield return new WaitForSeconds(2f);

        // Killed has already raised carIndex, so cars[carIndex] is the next car and cars[carIndex
        // - 1] is the lost one. For example, after the first death carIndex is 1, car 1 is shown,
        // and car 0 is hidden 1 s later behind the black-out.
        CarScript.instance.cars[CarScript.instance.carIndex].gameObject.SetActive(true);
        CarScript.instance.BlackOutAndActivateNextCar();

        yield return new WaitForSeconds(1f);
        CarScript.instance.cars[CarScript.instance.carIndex - 1].gameObject.SetActive(false);
        //Camera
        CameraManager.instance.gameObject.SetActive(false);
        CameraManager.instance.gameObject.SetActive(true);

        CarScript.instance.rccCam.GetComponent<RCC_Camera>().enabled = true;
        // Sets camIndex to 0 again 0.2 s later, after CameraManager's own 0.1 s delayed lookup.
        Invoke("ResetCamIndex", .2f);
    }

    void ResetCamIndex()
    {
        CameraManager.instance.camIndex = 0;
    }

    IEnumerator ShowCompleteOnDeath()
    {
        yield return new WaitForSeconds(2f);
        GamePlayManager.instance.LevelComplete();
    }
    IEnumerator WaitAndGetToNextCar(Collider obj)
    {
        // After 2 s the view goes back to parkingCam with the heli camera switch trigger re-armed,
        // and this car is deactivated.
        yield return new WaitForSeconds(2f);

        if (CarScript.instance.carIsDead)
        {
            CarScript.instance.BlackOut.SetTrigger("Black In");
            CarScript.instance.carIsDead = false;
        }

        CarScript.instance.heliInsideCamera.SetActive(false);
        CarScript.instance.heliCamSwitchTrigger.SetActive(true);
        CarScript.instance.parkingCam.SetActive(true);
        CarScript.instance.rccCam.SetActive(false);

        gameObject.SetActive(false);

        CarScript.instance.switch1++;
       

        // The switch moves along the local z axis: first to 4.477 when switch1 is 1, then to 1.476
        // when it is 2. Other values leave it in place.
        switch (CarScript.instance.switch1)
        {
            case 1:
                CarScript.instance.switchGO.transform.localPosition = new Vector3(1, 0.61f, 4.477f);
                break;
            case 2:
                CarScript.instance.switchGO.transform.localPosition = new Vector3(1, 0.61f, 1.476f);
                break;
        }
        

        // A helicopter model appears only for a parked car, never for a lost one (obj is null). An
        // index of 2 shows carsModelsHeli[1], and an index of 1 shows carsModelsHeli[0].
        if (CarTruckDisabler.instance.carToDisableIndex > 0)
        {
            //Camera
            if (CarTruckDisabler.instance.carToDisableIndex == 2 && obj != null)
            {
                CarScript.instance.carsModelsHeli[1].SetActive(true);
            }
            else if (CarTruckDisabler.instance.carToDisableIndex == 1 && obj != null)
            {
                CarScript.instance.carsModelsHeli[0].SetActive(true);
            }

            // The lowered index picks the next carried car, which the parking camera then follows.
            CarTruckDisabler.instance.carToDisableIndex--;
            CarTruckDisabler.instance.DisableCarModels();
            CarScript.instance.parkingCam.GetComponent<CameraLookAtHeli>().player = CarScript.instance.carsInsideTruck[CarTruckDisabler.instance.carToDisableIndex];
            //Camera
            CarScript.instance.CameraManager_GO.SetActive(false);
            CarScript.instance.CameraManager_GO.SetActive(true);


        }
    }

    IEnumerator WaitAndCompleteLevel()
    {
        // The 3 s wait lets the final car settle before the end of the level.
        yield return new WaitForSeconds(3f);

        if (GameManager.instance.carsParkingLevel && !GameManager.instance.truckParkingLevel)
        {
            Debug.Log("Level Complete Cars");
            CarScript.instance.CompletePanel.SetActive(true);
            GamePlayManager.instance.LevelComplete();

            CarScript.instance.ControllButtons.SetTrigger("Hide Buttons");
        }
        else if (!GameManager.instance.carsParkingLevel && GameManager.instance.truckParkingLevel)
        {
            // On truck levels the helicopter focus camera, the top and bottom strips, the timer
            // stop and the closing helicopter ramp play in place of a direct LevelComplete call.
            CarScript.instance.heliInsideCamera.SetActive(false);
            CarScript.instance.heliFocusCam.SetActive(true);

            CarScript.instance.topStrip.gameObject.SetActive(true);
            CarScript.instance.bottomStrip.gameObject.SetActive(true);

            CarScript.instance.topStrip.DORestartById("Show Top Strip");
            CarScript.instance.bottomStrip.DORestartById("Show Bottom Strip");

            CarScript.instance.DisableCarsOfHeli();

            TimerScript.instance.isTimeStarted = false;

            CarScript.instance.heliRampAnimator.SetTrigger("Close Heli Ramp");
            SoundManager.instance.rampSound.Play();

            CarScript.instance.ControllButtons.SetTrigger("Hide Buttons");
        }
    }
    public GameObject GetCamera()
    {
        Debug.Log(steerCam);
        return steerCam;

    }
}
