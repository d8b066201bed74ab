/*
 * Switches the camera view on the parking levels. On truck levels, each ChangeCamera call advances
 * camIndex through a cycle: the RCC_Camera chase view, a MainCamera follow view, then fixed views
 * parented to roof, wheel and bumper anchors, and back to the chase view. On car levels,
 * ChangeCamera instead toggles between the main camera and the steering camera. That toggle only
 * happens after CamButtonClicked has set camBtnClicked. OnEnable resets the cycle and re-reads the
 * anchors 0.1 s later, so CarOwnScript deactivates and reactivates this object to restart the
 * cycle when the vehicle changes.
 */
using Cinemachine;
using DG.Tweening;
using I2.Loc;
using RVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour
{
    [Header("Other Settings")]
    public int camIndex;
    /// <summary>
    /// Found by tag in GetCamPositions, and only on truck levels; cases 2 to 4 of ChangeCamera read
    /// them.
    /// </summary>
    public Transform roofCam, wheelCam, bumperCam;
    /// <summary>
    /// Chase target for case 5 while CarScript's truckModel is inactive.
    /// </summary>
    public GameObject Truck;
    public static CameraManager instance;
    /// <summary>
    /// True while the steering camera is shown on a car level; ChangeCamera flips it on each
    /// accepted press.
    /// </summary>
    public bool handleCamera;
    public GameObject steerCam, mainCam;
    private CarOwnScript co;
    /// <summary>
    /// Set by CamButtonClicked and cleared by the next car-level ChangeCamera, so each press
    /// toggles the view at most once.
    /// </summary>
    public bool camBtnClicked;

    private void Awake()
    {
        // The first instance stays registered; later ones do not replace it.
        if (instance == null)
            instance = this;
    }
    void Start()
    {
        // A first lookup by tag. On car levels ChangeCamera replaces it with the camera returned
        // by CarOwnScript.GetCamera.
        steerCam = GameObject.FindGameObjectWithTag("Steering Cam");

        Invoke("SetUpTruckLevelCamera", .1f);
    }

    /// <summary>
    /// Trace from camIndex 0: the first call runs case 1; camIndex is then forced to 4, so the
    /// second call runs case 5. The level therefore starts in the chase view on the truck, with
    /// camIndex back at 0.
    /// </summary>
    void SetUpTruckLevelCamera()//Fix For First Level
    {
        if (GameManager.instance.truckParkingLevel)
        {
            ChangeCamera();
            camIndex = 4;
            ChangeCamera();
        }
    }

    private void OnEnable()
    {
        // Runs again whenever the object is deactivated and reactivated, restarting the cycle at
        // the chase view.
        camIndex = 0;

        Invoke("GetCamPositions", .1f);
    }

    /// <summary>
    /// Each tag must be present on a truck level; FindGameObjectWithTag returns null otherwise, and
    /// reading .transform would then throw.
    /// </summary>
    void GetCamPositions()
    {
        if (GameManager.instance.truckParkingLevel)
        {
            roofCam = GameObject.FindGameObjectWithTag("Roof Cam").transform;
            wheelCam = GameObject.FindGameObjectWithTag("Wheel Cam").transform;
            bumperCam = GameObject.FindGameObjectWithTag("Bumper Cam").transform;
        }
    }

    public void ChangeCamera()
    {
        if (GameManager.instance.truckParkingLevel)
        {
            camIndex++;

            switch (camIndex)
            {
                case 1:
                    // Case 1 hands the view from RCC_Camera to MainCamera on the same target. It
                    // sits 1.5 farther and 1 higher, so a TPSDistance of 6 gives a distance of
                    // 7.5.
                    CarScript.instance.rccCam.GetComponent<RCC_Camera>().enabled = false;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().enabled = true;

                    CarScript.instance.rccCam.GetComponent<MainCamera>().playerCar = CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().Target = CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().distance = CarScript.instance.rccCam.GetComponent<RCC_Camera>().TPSDistance + 1.5f;
                    CarScript.instance.rccCam.GetComponent<MainCamera>().height = CarScript.instance.rccCam.GetComponent<RCC_Camera>().TPSHeight + 1;

                    break;

                case 2:
                    // Case 2 turns RCC_Camera back on but clears its target so it does not chase.
                    // Parenting the camera to the roof anchor then carries it along with the
                    // vehicle.
                    CarScript.instance.rccCam.GetComponent<MainCamera>().enabled = false;
                    CarScript.instance.rccCam.GetComponent<RCC_Camera>().enabled = true;

                    CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar = null;
                    CarScript.instance.rccCam.gameObject.transform.position = roofCam.position;
                    CarScript.instance.rccCam.gameObject.transform.rotation = roofCam.rotation;
                    CarScript.instance.rccCam.transform.SetParent(roofCam);
                    break;


                case 3:
                    // Cases 3 and 4 keep RCC_Camera enabled from case 2 and only move and
                    // re-parent the camera to another anchor.
                    CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar = null;
                    CarScript.instance.rccCam.gameObject.transform.position = wheelCam.position;
                    CarScript.instance.rccCam.gameObject.transform.rotation = wheelCam.rotation;
                    CarScript.instance.rccCam.transform.SetParent(wheelCam);
                    break;

                case 4:
                    CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar = null;
                    CarScript.instance.rccCam.gameObject.transform.position = bumperCam.position;
                    CarScript.instance.rccCam.gameObject.transform.rotation = bumperCam.rotation;
                    CarScript.instance.rccCam.transform.SetParent(bumperCam);
                    break;

                case 5:
                    CarScript.instance.rccCam.GetComponent<MainCamera>().enabled = false;
                    CarScript.instance.rccCam.GetComponent<RCC_Camera>().enabled = true;

                    // Unparenting undoes cases 2 to 4 before the chase target is restored.
                    CarScript.instance.rccCam.transform.SetParent(null);

                    if (GameManager.instance.truckParkingLevel)
                    {
                        if (!CarScript.instance.truckModel.activeInHierarchy)
                        {
                            CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar = Truck.transform;
                            CarScript.instance.rccCam.GetComponent<RCC_Camera>().TPSDistance = Truck.GetComponent<RCC_CameraConfig>().distance;
                            CarScript.instance.rccCam.GetComponent<RCC_Camera>().TPSHeight = Truck.GetComponent<RCC_CameraConfig>().height;
                        }
                        else if (CarScript.instance.truckModel.activeInHierarchy)
                        {
                            // While the truck model is active, the chase view follows the car
                            // carried inside the truck at carToDisableIndex. It uses that car's
                            // RCC_CameraConfig distance and height.
                            CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar = CarScript.instance.carsInsideTruck[CarTruckDisabler.instance.carToDisableIndex].transform;
                            CarScript.instance.rccCam.GetComponent<RCC_Camera>().TPSDistance = CarScript.instance.carsInsideTruck[CarTruckDisabler.instance.carToDisableIndex].GetComponent<RCC_CameraConfig>().distance;
                            CarScript.instance.rccCam.GetComponent<RCC_Camera>().TPSHeight = CarScript.instance.carsInsideTruck[CarTruckDisabler.instance.carToDisableIndex].GetComponent<RCC_CameraConfig>().height;
                        }

                    }
                    else if (GameManager.instance.carsParkingLevel)
                    {
                        CarScript.instance.rccCam.GetComponent<RCC_Camera>().playerCar = CarScript.instance.cars[CarScript.instance.carIndex].transform;
                        CarScript.instance.rccCam.GetComponent<RCC_Camera>().TPSDistance = CarScript.instance.cars[CarScript.instance.carIndex].GetComponent<RCC_CameraConfig>().distance;
                        CarScript.instance.rccCam.GetComponent<RCC_Camera>().TPSHeight = CarScript.instance.cars[CarScript.instance.carIndex].GetComponent<RCC_CameraConfig>().height;
                        CarScript.instance.rccCam.transform.SetParent(null);
                    }

                    // Resetting here means the next press starts again at case 1.
                    camIndex = 0;
                    break;
            }
        }
        else
        {
            if (GameManager.instance.carsParkingLevel && camBtnClicked)
            {
                camBtnClicked = false;

                // The steering camera is re-read from the CarOwnScript in the scene on each
                // toggle.
                steerCam = FindObjectOfType<CarOwnScript>().GetCamera();
                if (!handleCamera)
                {
                    handleCamera = true;
                    steerCam.SetActive(true);
                    mainCam.SetActive(false);

                    // In the steering view the rider's body mesh is hidden and only the hand is
                    // shown; switching back reverses all three settings.
                    GameObject.Find("bicycle rider 1").GetComponent<SkinnedMeshRenderer>().enabled = false;
                    GameObject.Find("bicycle rider 1").GetComponent<HandScript>().hand.SetActive(true);
                    GameObject.Find("bicycle rider 1").GetComponent<HandScript>().hand.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().enabled = true;
                }
                else if (handleCamera)
                {
                    handleCamera = false;
                    steerCam.SetActive(false);
                    mainCam.SetActive(true);

                    GameObject.Find("bicycle rider 1").GetComponent<SkinnedMeshRenderer>().enabled = true;
                    GameObject.Find("bicycle rider 1").GetComponent<HandScript>().hand.SetActive(false);
                    GameObject.Find("bicycle rider 1").GetComponent<HandScript>().hand.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().enabled = false;
                }
            }
        }
    }

    public void CamButtonClicked()
    {
        // Only arms the flag; the view changes on the next ChangeCamera call.
        camBtnClicked = true;
    }
}
