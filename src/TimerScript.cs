/*
 * Runs the level countdown. It reads the timer type and start value from GameManager and picks the
 * car or truck text to display it. A coroutine then takes one second off per real second, starting
 * a beep at ten seconds. At zero the level fails or completes depending on how many cars are
 * parked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TimerScript : MonoBehaviour
{
    public bool isTimeStarted;

    public static TimerScript instance;

    bool cooroutineStopped;

    public float[] LevelTimers;

    public AudioSource beepSound;

    bool beepStarted;

    public Text timerText;

    public float currentLevelTimeLimit;
    public Text cycleTimer;
    public Text truckTimer;

    public bool isCountDown;

    public float min;
    public float sec;
    public float timer;
    void Start()
    {

        isCountDown = GameManager.instance.timerType;

        if (isCountDown == true)

        {
            // levelToLoad indexes LevelTimers, so the array needs an entry for every level index
            // used.
            timer = LevelTimers[GameManager.instance.levelToLoad];
        }
        if (instance == null)
        {


            instance = this;
        }

        // If both level flags or neither are set, the timer stays stopped until StartTimer or
        // StartCycleTimer is called.
        if (GameManager.instance.carsParkingLevel == true && GameManager.instance.truckParkingLevel == false)
        {
            timerText = cycleTimer;
            isTimeStarted = true;
        }

       else if (GameManager.instance.truckParkingLevel == true && GameManager.instance.carsParkingLevel == false)
        {
            timerText = truckTimer;
            isTimeStarted = true;
        }

    }

    // Update is called once per frame
    void Update()

    {
        if (isTimeStarted == true && isCountDown == true)

        {
            // cooroutineStopped is set while a decrement waits, so only one runs at a time; each
            // frame after it clears starts the next.
            if (isTimeStarted == true && cooroutineStopped == false)

            {
                StartCoroutine(GetTimerCountDown());
            }

            // E.g. timer 125 gives min 2 and sec 5, shown as "02:05".
            min = Mathf.Floor(timer / 60f);

            sec = (timer % 60f);

            if(sec > 59)

            {
                sec = 59;
            }

            timerText.text = string.Format("{00:00}:{1:00}", min, sec);
        }

        // Needs timer to land exactly on 0, which whole-number start values do through the
        // 1-second steps.
        if (timer == 0 && isTimeStarted == true && isCountDown == true )

        {
            isTimeStarted = false;

            // No parked car fails the level; one or more completes it.
            if(CarScript.instance.carsParked < 1)

            {
                GamePlayManager.instance.LevelFail();
                beepSound.Stop();
            }


            else

            {
                GamePlayManager.instance.LevelComplete();

               
            }

        }
    }


    IEnumerator GetTimerCountDown()

    {
        if (isTimeStarted == true)

        {
            cooroutineStopped = true;

            // Real time keeps the countdown running even when timeScale is 0.
            yield return new WaitForSecondsRealtime(1f);

            timer = timer - 1f;

            // beepStarted makes the beep start only once per level.
            if (timer <= 10 && beepStarted == false)

            {
                beepStarted = true;
                StartBeep();
            }

            cooroutineStopped = false;
        }
    }



    public void StartCycleTimer()

    {
        timerText = cycleTimer;
        isTimeStarted = true;
    }

    public void StartTimer()

    {
        isTimeStarted = true;
    }

    public void StartBeep()

    {
        beepSound.Play();
    }

    public void StopBeep()

    {
        beepSound.Stop();
    }


}
