/*
 * Runs the main menu. It shows the saved cash and restores sound and music choices from
 * PlayerPrefs, where both flags use 0 for on and 1 for off. Opening settings eases a blur
 * material's "_Size" toward 3.5, and closing eases it back toward 0. Cash is spent to remove ads
 * (4500) or earned by watching a rewarded ad (1500), and Escape opens a quit prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using admob;
using UnityEngine.Advertisements;
using Heyzap;

public class NavigationMenu : MonoBehaviour
{
    public string privacyLink;
    public string rateLink;
    public string moreLink;

    public Material blurMat;
    public float speedToUnBlur;
    public float speedToBlur;
    public float lerpBlur;
    public bool blurNow;
    public bool UnblurNow;
    public Image blurBG;
    public Toggle soundBtn;
    public Toggle musicBtn;

    /// <summary>
    /// Set in Awake only while empty, so the first menu to wake keeps the slot.
    /// </summary>
    public static NavigationMenu instance;
    public Text currentCashText;
    public GameObject qualityPanel;
    public GameObject removeAdsButton;
    public Animator notEnoughCash;
    public Sprite adsRemoved;
    public GameObject removeAdsPromptImage;
    public Button yes;
    public Button no;
    bool heyzaponce;
    public DOTweenAnimation showQuitAnimation;
    bool canQuiteNow;
    public Animator noAdsAvailable;
    private void Awake()
    {
        if (instance == null)
        {


            instance = this;
        }
        // Pads to four digits, e.g. 75 becomes "0075"; a missing key reads as 0 and shows "0000".
        currentCashText.text = PlayerPrefs.GetInt("Cash").ToString().PadLeft(4, '0');

        
    }
    void Start()
    {

        blurMat.SetFloat("_Size", 0);

        CheckSoundMusic();

        // A missing key reads as 0, so the very first launch opens the quality panel and stores
        // the flag; every later launch reveals the menu buttons after 7 seconds instead.
        if (PlayerPrefs.GetInt("First Time") == 0)

        {
            
            PlayerPrefs.SetInt("First Time", 1);
            qualityPanel.SetActive(true);


        }

        else
        {
            Invoke("ShowButtons",7f);

        }

        // Any stored value hides the button, because only the key's presence is checked.
        if (PlayerPrefs.HasKey("Ads Removed"))
        {

            removeAdsButton.SetActive(false);
        }

    }


    void ShowButtons()

    {
        // GameObject.Find only returns active objects, so each named button must exist and be
        // active when this runs.
        GameObject.Find("Privacy").GetComponent<DOTweenAnimation>().DOPlay();
        GameObject.Find("Rate").GetComponent<DOTweenAnimation>().DOPlay();
        GameObject.Find("More").GetComponent<DOTweenAnimation>().DOPlay();
        GameObject.Find("Settings").GetComponent<DOTweenAnimation>().DOPlay();
        GameObject.Find("PLAY").GetComponent<DOTweenAnimation>().DOPlay();
    }
    // Update is called once per frame
    void Update()
    {
        // Lerp closes a fraction speed*deltaTime of the gap each frame, e.g. 3.5 with speed 2 at
        // 0.016 s goes to 3.388, so it only nears 0; the 0.1 floor ends the easing.
        if (UnblurNow == true && blurNow == false && lerpBlur > 0.1f)
        {
            lerpBlur = Mathf.Lerp(lerpBlur, 0f, speedToUnBlur * Time.deltaTime);

            blurMat.SetFloat("_Size", lerpBlur);
        }

        // Same easing toward 3.5, stopped once past 3.4 because the target is never reached
        // exactly.
        if (UnblurNow == false && blurNow == true && lerpBlur < 3.4f)
        {
            lerpBlur = Mathf.Lerp(lerpBlur, 3.5f, speedToBlur * Time.deltaTime);

            blurMat.SetFloat("_Size", lerpBlur);
        }

        // canQuiteNow stops repeated Escape presses from replaying the prompt until CanQuite
        // clears it.
        if (Input.GetKeyUp(KeyCode.Escape) && canQuiteNow == false)

        {

            canQuiteNow = true;
            // Lets the prompt's image catch clicks while it is shown.
            showQuitAnimation.GetComponent<Image>().raycastTarget=true;
            showQuitAnimation.DORestartById("Show Quit");

        }
    }
    

    public void CanQuite()
    {

        canQuiteNow = false;
    }

    public void QuiteGame()

    {
        

        Application.Quit();
    }

    public void Privacy()
    {
        Application.OpenURL(privacyLink);
    }

    public void Rate()
    {
        Application.OpenURL(rateLink);
    }

    public void Settings()

    {
        blurNow = true;
        UnblurNow = false;
        // Makes the blur backdrop catch clicks so the menu behind the settings panel cannot be
        // pressed.
        blurBG.GetComponent<Image>().raycastTarget = true;
    }

    public void OKForSettings()

    {
        StartCoroutine(WaitToHideSettingsBlur());
    }

    /// <summary>
    /// Waits in real time, unaffected by timeScale, before releasing clicks and starting the
    /// unblur.
    /// </summary>
    IEnumerator WaitToHideSettingsBlur()

    {
        yield return new WaitForSecondsRealtime(0.32f);
        blurBG.GetComponent<Image>().raycastTarget = false;
        blurNow = false;
        UnblurNow = true;



    }

    public void More()
    {
        Application.OpenURL(moreLink);
    }

    /// <summary>
    /// Stores the inverted flag: on saves 0 and off saves 1, matching the read in CheckSoundMusic.
    /// </summary>
    public void SoundOnOff()

    {

        if(soundBtn.isOn == true)

        {
            AudioListener.volume = 1f;

            PlayerPrefs.SetInt("isSoundOn", 0);
            
        }

        else if (soundBtn.isOn == false)

        {
            AudioListener.volume = 0f;
            PlayerPrefs.SetInt("isSoundOn", 1);

        }
    }

    /// <summary>
    /// Uses the same 0 = on, 1 = off encoding; pausing here lets Play resume from the same point.
    /// </summary>
    public void MusicOnOff(bool isMusicOn)

    {
        if(isMusicOn == true)

        {
            Debug.Log("Music ON");
            PlayerPrefs.SetInt("isMusicOn", 0);

            SoundManager.instance.bgMusic.Play();
        }

        if (isMusicOn == false)

        {
            Debug.Log("Music OFF");
            PlayerPrefs.SetInt("isMusicOn", 1);

            SoundManager.instance.bgMusic.Pause();
        }

    }
    /// <summary>
    /// Applies saved flags at start; any value other than 0 or 1 leaves volume, music and toggles
    /// unchanged.
    /// </summary>
    void CheckSoundMusic()


    {
        if(PlayerPrefs.GetInt("isSoundOn") == 0  )
        {
            AudioListener.volume = 1;
            soundBtn.isOn = true;
        }

        else if(PlayerPrefs.GetInt("isSoundOn") == 1)

        {
            AudioListener.volume = 0;
            soundBtn.isOn = false;
        }
    

        if(PlayerPrefs.GetInt("isMusicOn") == 0   )

        {
            musicBtn.isOn = true;
            SoundManager.instance.bgMusic.Play();
        }

        else if (PlayerPrefs.GetInt("isMusicOn") == 1)

        {

            musicBtn.isOn = false;
            // Stop rewinds the music, unlike the Pause used in MusicOnOff.
            SoundManager.instance.bgMusic.Stop();
        }
    }
    /// <summary>
    /// Costs 4500, e.g. 5000 cash leaves 500, shown as "0500". The yes and no buttons are disabled
    /// first so the prompt cannot be answered twice, and the "Not Enough Cash" animation is reused
    /// with the adsRemoved sprite swapped in to show success.
    /// </summary>
    public void RemoveAds()

    {
        var cashcheck = PlayerPrefs.GetInt("Cash");

        if (cashcheck >= 4500)
        {
            yes.interactable = false;
            no.interactable = false;

            cashcheck = cashcheck - 4500;

            currentCashText.text = cashcheck.ToString().PadLeft(4, '0');

            PlayerPrefs.SetInt("Cash", cashcheck);

            removeAdsButton.SetActive(false);


            PlayerPrefs.SetInt("Ads Removed", 1);
            SoundManager.instance.cheers.Play();


            Admob.Instance().removeBanner("defaultBanner");
            notEnoughCash.gameObject.GetComponent<Image>().sprite = adsRemoved;
            notEnoughCash.SetTrigger("Not Enough Cash");
            StartCoroutine(WaitAndRemoveAdsPrompt());

        }

        else

        {
            SoundManager.instance.error.Play();

            notEnoughCash.SetTrigger("Not Enough Cash");

        }

    }

    /// <summary>
    /// Waits 3 seconds of scaled time so the success message is seen before the prompt hides.
    /// </summary>
    IEnumerator WaitAndRemoveAdsPrompt()
    {
        yield return new WaitForSeconds(3f);
        removeAdsPromptImage.GetComponent<DOTweenAnimation>().DORestartById("Hide Remove Ads");


    }
    /// <summary>
    /// Tries the providers in a fixed order: Heyzap if an incentivized ad is available, then the
    /// Unity Ads placement, then AdMob, and otherwise plays the error sound and shows the no-ads
    /// message.
    /// </summary>
    public void ViewAd()
    {

        string myPlacementId = "rewardedVideo";

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler;

        if (HZIncentivizedAd.IsAvailable())
        {
            // Heyzap is not shown directly: the listener shows it on an "available" state, and
            // heyzaponce limits that to the first such state for this menu.
            HZIncentivizedAd.AdDisplayListener listener = delegate (string state, string tag)
            {
                if (state.Equals("available") && heyzaponce == false)
                {
                    HZIncentivizedAd.Show();

                    heyzaponce = true;

                }

                if (state.Equals("fetch_failed"))
                {
                    SoundManager.instance.error.Play();
                    noAdsAvailable.SetTrigger("Not Enough Cash");
                }
                

                if (state.Equals("incentivized_result_complete"))
                {
                    AddCash();
                    SoundManager.instance.cheers.Play();
                }


            };
            HZIncentivizedAd.SetDisplayListener(listener);

        }

        else if(Advertisement.IsReady(myPlacementId))

        {
            Advertisement.Show(myPlacementId,options);
        }

        else if(Admob.Instance().isRewardedVideoReady())

        {
            Admob.Instance().showRewardedVideo();
            // Here cash is granted right after the show call, not from a completion result.
            AddCash();
            SoundManager.instance.cheers.Play();
        }

        else

        {
            SoundManager.instance.error.Play();
            noAdsAvailable.SetTrigger("Not Enough Cash");

        }


        // Runs on every path, requesting the next Heyzap incentivized ad, whose states reach the
        // listener if one was set.
        HZIncentivizedAd.Fetch();
       

    }

    /// <summary>
    /// Unity Ads result: a finished view pays 1500, a skipped one pays nothing, and a failed one
    /// shows the no-ads message.
    /// </summary>
    void AdCallbackhanler(ShowResult result)

    {
        switch (result)
        {

            case ShowResult.Finished:

                AddCash();
                SoundManager.instance.cheers.Play();

                break;

            case ShowResult.Skipped:
                
                break;
                

            case ShowResult.Failed:
                SoundManager.instance.error.Play();
                noAdsAvailable.SetTrigger("Not Enough Cash");

                break;

        }
    }

    /// <summary>
    /// Adds 1500 to the saved cash; this text is not padded, so 200 becomes "1700".
    /// </summary>
    void AddCash()

    {
        var newCash = PlayerPrefs.GetInt("Cash");
        newCash = newCash + 1500;
        PlayerPrefs.SetInt("Cash", newCash);
        currentCashText.text = newCash.ToString();

        
    }
}
