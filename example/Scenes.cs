/*
 * Builds each scene in code as it loads. Register hooks Build to SceneManager.sceneLoaded, and
 * Build picks BuildMenu or BuildGame by scene name. The Make helpers create a named object,
 * optionally parented at its parent's origin, set its active state and can add one component;
 * MakeAll makes three numbered ones. The two builders fill the scripts' public fields with these
 * objects, so every reference a script reads points at an object made here.
 */
using System;
using DG.Tweening;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Unity's part in loading a scene: the scenes are not files here, so each is built when the game
/// loads it, in its plainest form, with the names, tags, components and wiring that the scripts use.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Removing before adding keeps a single subscription however many times Register is
        // called.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        // Any other scene name only prints a message, so that scene stays empty.
        if (scene.name == "Menu")
            BuildMenu();
        else if (scene.name == "Game")
            BuildGame();
        else
            Console.WriteLine("no scene named " + scene.name);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        if (parent)
        {
            // Parenting comes before activation. The local position is zeroed so a child starts at
            // its parent's position; an object with no parent keeps the position a new GameObject
            // has.
            obj.transform.SetParent(parent.transform);
            obj.transform.localPosition = Vector3.zero;
        }
        // Many objects below start inactive and are switched on by the scripts, for example the
        // levels by CarScript.Start.
        obj.SetActive(active);
        return obj;
    }

    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        // Returns the added component, not the object, so callers reach the object through
        // .gameObject.
        return Make(name, parent, active).AddComponent<T>();
    }

    static Toggle MakeToggle(string name, bool isOn, ToggleGroup group, Action<bool> onValueChanged)
    {
        Toggle toggle = Make<Toggle>(name);
        // isOn is set before the handler is attached, so the handler passed in is not called for
        // the starting value.
        toggle.isOn = isOn;
        toggle.group = group;
        toggle.onValueChanged = onValueChanged;
        return toggle;
    }

    static GameObject[] MakeAll(string name, GameObject parent, bool active, Action<GameObject> add = null)
    {
        // Always makes three objects, each named with a 1-based number: "Car" gives "Car 1", "Car
        // 2" and "Car 3". add runs on each one as soon as it is made, so it can parent further
        // objects to it.
        GameObject[] objects = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            objects[i] = Make(name + " " + (i + 1), parent, active);
            add?.Invoke(objects[i]);
        }
        return objects;
    }

    static void BuildMenu()
    {
        Make<GameManager>("Game Manager").timerType = true;
        SoundManager sound = Make<SoundManager>("Sound Manager");
        sound.bgMusic = Make<AudioSource>("Music Source", sound.gameObject);
        sound.error = Make<AudioSource>("Error Sound", sound.gameObject);
        sound.cheers = Make<AudioSource>("Cheers Sound", sound.gameObject);
        sound.rampSound = Make<AudioSource>("Ramp Sound", sound.gameObject);
        sound.heliStartSound = Make<AudioSource>("Heli Start Sound", sound.gameObject);
        sound.deathSound = Make<AudioSource>("Death Sound", sound.gameObject);

        NavigationMenu menu = Make<NavigationMenu>("Menu");
        menu.gameObject.AddComponent<NavigationMainMenu>();
        menu.privacyLink = "https://example.com/privacy";
        menu.rateLink = "https://example.com/rate";
        menu.moreLink = "https://example.com/more";
        menu.blurMat = new Material { name = "Blur" };
        menu.speedToBlur = 4f;
        menu.speedToUnBlur = 4f;
        menu.blurBG = Make<Image>("Blur Background");
        menu.blurBG.raycastTarget = false;
        // The sound toggle's lambda drops the bool and calls SoundOnOff, while the music toggle
        // passes the bool on to MusicOnOff.
        menu.soundBtn = MakeToggle("Sound", true, null, isOn => menu.SoundOnOff());
        menu.musicBtn = MakeToggle("Music", true, null, menu.MusicOnOff);
        menu.currentCashText = Make<Text>("Cash");
        menu.qualityPanel = Make("Quality Panel", null, false);
        menu.removeAdsButton = Make("Remove Ads");
        // Each of these two animators shares its object with an Image.
        menu.notEnoughCash = Make<Animator>("Not Enough Cash");
        menu.notEnoughCash.gameObject.AddComponent<Image>();
        menu.noAdsAvailable = Make<Animator>("No Ads Available");
        menu.noAdsAvailable.gameObject.AddComponent<Image>();
        menu.adsRemoved = new Sprite { name = "Ads Removed" };
        menu.removeAdsPromptImage = Make<DOTweenAnimation>("Remove Ads Prompt").gameObject;
        menu.yes = Make<Button>("Yes");
        menu.no = Make<Button>("No");
        menu.showQuitAnimation = Make<DOTweenAnimation>("Quit Prompt");
        menu.showQuitAnimation.gameObject.AddComponent<Image>().raycastTarget = false;
        foreach (string button in new[] { "Privacy", "Rate", "More", "Settings", "PLAY" })
        {
            Make<DOTweenAnimation>(button).id = "Show Button";
        }

        SettingsManager settings = Make<SettingsManager>("Settings Manager");
        // The three quality toggles share one ToggleGroup and all start off; each calls its own
        // SettingsManager method.
        ToggleGroup quality = Make<ToggleGroup>("Quality");
        settings.lowToggle = MakeToggle("Low", false, quality, settings.LowQualitySettings);
        settings.mediumToggle = MakeToggle("Medium", false, quality, settings.MediumQualitySettings);
        settings.highToggle = MakeToggle("High", false, quality, settings.HighQualitySettings);
        settings.recommendedSettingsText = Make<Text>("Recommended");
        settings.recommendedSettingsText2 = Make<Text>("Recommended 2");
    }

    static void BuildGame()
    {
        CarScript carScript = Make<CarScript>("Car Script");
        // Both levels start inactive. CarScript.Start turns on the one that GameManager's flags
        // select, after pointing the follow camera at that level's first vehicle.
        GameObject carsLevel = carScript.carsLevel = Make("Cars Level", null, false);
        GameObject truckLevel = carScript.truckLevel = Make("Truck Level", null, false);

        // What both levels share.
        carScript.rccCam = Make("Main Camera");
        carScript.rccCam.AddComponent<Camera>();
        carScript.rccCam.AddComponent<RCC_Camera>();
        // The camera's RCC_Camera is what CarScript retargets, while its MainCamera component
        // starts disabled.
        carScript.rccCam.AddComponent<MainCamera>().enabled = false;
        CameraManager cameraManager = Make<CameraManager>("Camera Manager");
        // The same object is CarScript's rccCam and CameraManager's mainCam, which
        // CarScript.SwitchCam turns back on.
        cameraManager.mainCam = carScript.rccCam;
        carScript.CameraManager_GO = cameraManager.gameObject;
        GamePlayManager gamePlay = Make<GamePlayManager>("Game Play Manager");
        gamePlay.revButton = Make("Reverse Button");
        // This fail panel and the complete panel below start hidden until GamePlayManager's
        // LevelFail or LevelComplete shows them.
        gamePlay.failPanel = Make("Fail Panel", null, false);
        carScript.CompletePanel = Make("Complete Panel", null, false);
        ControlManager controls = Make<ControlManager>("Control Manager");
        controls.controlsAnimator = Make<Animator>("Controls");
        controls.cycleControlsAnimator = Make<Animator>("Cycle Controls");
        carScript.ControllButtons = Make<Animator>("Controll Buttons");
        carScript.BlackOut = Make<Animator>("Black Out");
        carScript.camButton = Make("Camera Button");

        TimerScript timer = Make<TimerScript>("Timer");
        timer.LevelTimers = new float[] { 120 };
        timer.cycleTimer = Make<Text>("Cycle Timer");
        timer.truckTimer = Make<Text>("Truck Timer");
        timer.beepSound = Make<AudioSource>("Beep");

        WeatherDayManager weather = Make<WeatherDayManager>("Weather");
        // Rain and night water start off; day water starts on.
        weather.rainPrefab1 = Make("Rain 1", null, false);
        weather.rainPrefab2 = Make("Rain 2", null, false);
        weather.dayWater = Make("Day Water");
        weather.NightWater = Make("Night Water", null, false);
        weather.sun = Make<Light>("Sun");
        weather.nightSky = new Material { name = "Night Sky" };
        weather.rainSky = new Material { name = "Rain Sky" };

        BusScriptDropPoint dropPoint = Make<BusScriptDropPoint>("Drop Point");
        // All four members and both of their follow cameras start inactive.
        dropPoint.heliMembers = new[] { Make("Heli Member 1", null, false), Make("Heli Member 2", null, false) };
        dropPoint.groundMembers = new[] { Make("Ground Member 1", null, false), Make("Ground Member 2", null, false) };
        dropPoint.heliMemFollowCam = Make<Camera>("Heli Members Camera", null, false).gameObject;
        dropPoint.groundMemFollowCam = Make<Camera>("Ground Members Camera", null, false).gameObject;

        CarTruckDisabler disabler = Make<CarTruckDisabler>("Car Truck Disabler");
        disabler.hintImage = Make<Image>("Hint", null, false);
        disabler.hintImage.gameObject.AddComponent<DOTweenAnimation>();
        disabler.parkCarsInHeli = new Sprite { name = "Park Cars In Heli" };
        disabler.parkCarsInsideNow = new Sprite { name = "Park Cars Inside Now" };
        // 3 matches the count of car models that MakeAll puts on the truck model below.
        disabler.carToDisableIndex = 3;
        carScript.topStrip = Make<DOTweenAnimation>("Top Strip", null, false);
        carScript.bottomStrip = Make<DOTweenAnimation>("Bottom Strip", null, false);

        // The cars level: three cars to park up the ramp.
        carScript.RampAnimator = Make<Animator>("Ramp", carsLevel);
        // The three cars start inactive. Each gets a Rigidbody, a CarOwnScript sharing the one
        // camera button, an inactive steering camera child tagged "Steering Cam", and the RCC
        // camera config and controller.
        carScript.cars = MakeAll("Car", carsLevel, false, car =>
        {
            car.AddComponent<Rigidbody>();
            CarOwnScript own = car.AddComponent<CarOwnScript>();
            own.camButton = carScript.camButton;
            own.steerCam = Make<Camera>("Steering Camera", car, false).gameObject;
            own.steerCam.tag = "Steering Cam";
            car.AddComponent<RCC_CameraConfig>();
            car.AddComponent<RCC_CarControllerV3>();
        });
        // Only the first car starts active; CarScript.GetNext activates the next one by carIndex.
        carScript.cars[0].SetActive(true);
        MakeAll("Open Ramp Trigger", carsLevel, true, trigger => trigger.AddComponent<BoxCollider>());
        // These are plain named trigger volumes that an enter action can name. Both levels have a
        // "Killer", and Find prefers the one in the active level.
        foreach (string trigger in new[] { "Switch 1", "Focus", "Killer" })
        {
            Make<BoxCollider>(trigger, carsLevel);
        }
        HandScript rider = Make<HandScript>("bicycle rider 1", carsLevel);
        rider.gameObject.AddComponent<SkinnedMeshRenderer>();
        // The rider's hand child starts inactive, and the mesh renderer under it is disabled as
        // well.
        rider.hand = Make("Hand", rider.gameObject, false);
        Make<SkinnedMeshRenderer>("Hand Mesh", rider.hand).enabled = false;

        // The truck level: the truck brings three cars, each driven into the helicopter.
        GameObject truck = cameraManager.Truck = Make("Truck Level Truck", truckLevel);
        // The truck stands at z -20 in world space; the position is set even though its level is
        // inactive.
        truck.transform.position = new Vector3(0, 0, -20);
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<CarOwnScript>().camButton = carScript.camButton;
        truck.AddComponent<RCC_CarControllerV3>();
        truck.AddComponent<RCC_CameraConfig>();
        Make<Rigidbody>("Trailer", truck);
        foreach (string trigger in new[] { "Truck Park Here", "Killer", "Switch To Car Cam" })
        {
            Make<BoxCollider>(trigger, truckLevel);
        }
        foreach (string mount in new[] { "Roof Cam", "Wheel Cam", "Bumper Cam" })
        {
            // Each camera mount is tagged with its own name.
            Make(mount, truckLevel).tag = mount;
        }
        carScript.truckModel = Make("Truck Model", truckLevel, false);
        // The three car models are active children of an inactive truck model, so they show only
        // once the model itself is switched on.
        disabler.carModels = MakeAll("Car Model", carScript.truckModel, true);
        carScript.extraFloor = Make("Extra Floor", truckLevel, false);
        // The drivable cars in the truck start inactive; CarTruckDisabler.DisableCarModels
        // switches one on, by index, as it hides the matching car model.
        carScript.carsInsideTruck = MakeAll("Car Inside Truck", truckLevel, false, car =>
        {
            car.AddComponent<Rigidbody>();
            car.AddComponent<CarOwnScript>().camButton = carScript.camButton;
            car.AddComponent<RCC_CameraConfig>();
            car.AddComponent<RCC_CarControllerV3>();
        });
        carScript.heliCamSwitchTrigger = Make<BoxCollider>("Cam Inside Heli Trigger", truckLevel).gameObject;
        carScript.switchGO = Make<BoxCollider>("Heli Car Parking", truckLevel).gameObject;
        carScript.parkingCam = Make<Camera>("Parking Cam", truckLevel).gameObject;
        carScript.parkingCam.AddComponent<CameraLookAtHeli>();
        carScript.heliInsideCamera = Make<Camera>("Heli Inside Cam", truckLevel, false).gameObject;
        carScript.heliInsideCamera.AddComponent<CameraLookAtHeli>();
        // This puts the camera three units above the helicopter, which is placed at (30, 0, 30)
        // below.
        carScript.heliInsideCamera.transform.position = new Vector3(30, 3, 30);
        carScript.heliFocusCam = Make<Camera>("Heli Focus Cam", truckLevel, false).gameObject;

        GameObject heli = Make("Helicopter", truckLevel);
        heli.transform.position = new Vector3(30, 0, 30);
        carScript.heliAnimator = heli.AddComponent<Animator>();
        heli.AddComponent<AnimationEventsScript>();
        heli.AddComponent<bezierMove>().enabled = false;
        // Three propellers, each with AutoMoveAndRotate to turn it.
        MakeAll("Propeller", heli, true, propeller =>
        {
            propeller.AddComponent<PropellersScript>();
            propeller.AddComponent<AutoMoveAndRotate>();
        });
        carScript.carsModelsHeli = MakeAll("Heli Car Model", heli, false);
        // Make zeroes the local position, then these offsets place the points. With the helicopter
        // at (30, 0, 30) and no rotation or scale, point 2 lands at (30, 2, 28) and point 3 at
        // (30, 2, 32). These are the targets CarScript.Update eases the inside camera toward.
        carScript.heliCamPoint2 = Make("Heli Cam Point 2", heli).transform;
        carScript.heliCamPoint2.localPosition = new Vector3(0, 2, -2);
        carScript.heliCamPoint3 = Make("Heli Cam Point 3", heli).transform;
        carScript.heliCamPoint3.localPosition = new Vector3(0, 2, 2);
        carScript.heliRampAnimator = Make<Animator>("Heli Ramp", truckLevel);
        carScript.truckLevelRampAniamtor = Make<Animator>("Truck Ramp", truckLevel);
        // The truck ramp carries a collider that starts disabled.
        carScript.truckLevelRampAniamtor.gameObject.AddComponent<BoxCollider>().enabled = false;

        // The nav arrow starts inactive; its heliDoorTrigger is a child of the helicopter.
        NavArrow arrow = Make<NavArrow>("Nav Arrow", truckLevel, false);
        arrow.heliDoorTrigger = Make("Heli Door", heli);
        carScript.arrowHead = arrow.gameObject;
        Make<MarkerLookAtPlayer>("Marker", truckLevel).transform.position = new Vector3(10, 0, 0);
    }
}
