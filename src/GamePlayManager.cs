/*
 * Ends a level. LevelComplete shows CarScript's complete panel; LevelFail shows the fail panel and
 * plays the death sound. Both then clear TimerScript's isTimeStarted and stop its beep through
 * StopTimer. Restart and Home load a scene through Checking.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    public static GamePlayManager instance;

    public GameObject revButton;
    public GameObject failPanel;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void LevelComplete()
    {
        CarScript.instance.CompletePanel.SetActive(true);
        StopTimer();
    }

    public void LevelFail()
    {
        failPanel.SetActive(true);
        SoundManager.instance.deathSound.Play();
        StopTimer();
    }

    void StopTimer()
    {
        TimerScript.instance.isTimeStarted = false;
        TimerScript.instance.StopBeep();
    }

    /// <summary>For the panels' buttons; Checking waits in real time, so a paused game still leaves.</summary>
    public void Restart()
    {
        StartCoroutine(Checking.WaitAndDo("Game"));
    }

    public void Home()
    {
        StartCoroutine(Checking.WaitAndDo("Menu"));
    }
}
