/*
 * Drives the main menu through Play. PlayerPrefs and SystemInfo values are set before Start so the
 * menu reads them when it opens. Button sends, key presses and ad availability are then scripted
 * as actions. Assertions read PlayerPrefs, UI components, recorded DOTween and Animator calls, and
 * the captured console output. The Menu property wraps the NavigationMenu lookup so tests can read
 * its blur material and link fields.
 */
using System.Linq;
using admob;
using Heyzap;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using DG.Tweening;
using Xunit;

public class MenuTests : Play
{
    static NavigationMenu Menu
    {
        get { return Get<NavigationMenu>("Menu"); }
    }

    [Fact]
    public void OpeningTheMenuShowsCashAsksForQualityAndRestoresSound()
    {
        // A cash value of 120 is shown padded to four digits as 0120. With Ads Removed stored, the
        // Remove Ads button stays hidden.
        PlayerPrefs.SetInt("Cash", 120);
        PlayerPrefs.SetInt("Ads Removed", 1);
        // Without a First Time key, the quality panel opens and PLAY has not tweened in even after
        // 8 seconds.
        Start("wait 8");

        Assert.Equal("0120", Get<Text>("Cash").text);
        Assert.True(Find("Quality Panel").activeSelf);
        Assert.Empty(Get<DOTweenAnimation>("PLAY").played);
        Assert.False(Find("Remove Ads").activeSelf);
        Assert.True(Get<AudioSource>("Music Source").isPlaying);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("Blur {_Size 0}", Menu.blurMat.ToString());
    }

    [Fact]
    public void LaterLaunchesTweenTheButtonsInAfterSevenSecondsAndRestoreStoredSoundOff()
    {
        // With First Time stored, the buttons tween in between 6.9 and 7.1 seconds, each exactly
        // once. A stored sound or music value of 1 means off: the listener volume is 0, both
        // toggles are off, and the music is stopped.
        PlayerPrefs.SetInt("First Time", 1);
        PlayerPrefs.SetInt("isSoundOn", 1);
        PlayerPrefs.SetInt("isMusicOn", 1);
        Start("wait 6.9");

        Assert.False(Find("Quality Panel").activeSelf);
        Assert.Empty(Get<DOTweenAnimation>("Privacy").played);
        Do("wait 0.2");
        foreach (string button in new[] { "Privacy", "Rate", "More", "Settings", "PLAY" })
        {
            Assert.Single(Get<DOTweenAnimation>(button).played);
        }
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(Get<Toggle>("Sound").isOn);
        Assert.False(Get<Toggle>("Music").isOn);
        Assert.False(Get<AudioSource>("Music Source").isPlaying);
    }

    [Fact]
    public void PickingAModeLoadsTheGameAndKeepsOneGameManagerAndSoundManager()
    {
        Start("send Menu / StartGameTruck", "wait 0.5");

        Assert.True(GameManager.instance.truckParkingLevel);
        Assert.False(GameManager.instance.carsParkingLevel);
        Assert.True(Find("Truck Level").activeSelf);
        Assert.False(Find("Cars Level").activeSelf);

        // Two level starts with a return Home in between leave exactly one Game Manager and one
        // Sound Manager.
        Do("send Game Play Manager / Home", "wait 1", "send Menu / StartGameCars", "wait 0.5");
        Assert.True(GameManager.instance.carsParkingLevel);
        Assert.False(GameManager.instance.truckParkingLevel);
        Assert.Single(Engine.Objects, g => g.name == "Game Manager");
        Assert.Single(Engine.Objects, g => g.name == "Sound Manager");
    }

    [Fact]
    public void SoundAndMusicTogglesSwitchAndStoreTheirState()
    {
        // Each click flips its toggle and stores the new state under the same rule, 1 for off and
        // 0 for on.
        Start("send Sound / OnPointerClick", "send Music / OnPointerClick");
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn"));
        Assert.False(Get<AudioSource>("Music Source").isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("isMusicOn"));

        Do("send Sound / OnPointerClick", "send Music / OnPointerClick");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("isSoundOn"));
        Assert.True(Get<AudioSource>("Music Source").isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("isMusicOn"));
    }

    [Fact]
    public void SettingsBlurTheBackgroundAndOkClearsItAfterADelay()
    {
        // Three seconds after Settings, the blur size has reached about 3.4 to 3.5 and the blur
        // background catches raycasts. OK releases the raycasts between 0.25 and 0.35 seconds
        // later, and the blur falls back near 0 within three more seconds.
        Start("send Menu / Settings", "wait 3");
        float blur = Menu.blurMat.GetFloat("_Size");
        Assert.InRange(blur, 3.4f, 3.5f);
        Assert.True(Get<Image>("Blur Background").raycastTarget);

        Do("send Menu / OKForSettings", "wait 0.25");
        Assert.True(Get<Image>("Blur Background").raycastTarget);
        Do("wait 0.1");
        Assert.False(Get<Image>("Blur Background").raycastTarget);
        Do("wait 3");
        Assert.InRange(Menu.blurMat.GetFloat("_Size"), 0f, 0.1f);
    }

    [Fact]
    public void EscapeShowsTheQuitPromptOnceUntilCanQuite()
    {
        // A second Escape doesn't replay Show Quit. After CanQuite, Escape plays a second
        // animation, and QuiteGame prints Application.Quit.
        Start("key Escape", "key Escape");
        Assert.Equal(new[] { "Show Quit" }, Get<DOTweenAnimation>("Quit Prompt").played);
        Assert.True(Get<Image>("Quit Prompt").raycastTarget);

        Do("send Menu / CanQuite", "key Escape", "send Menu / QuiteGame");
        Assert.Equal(2, Get<DOTweenAnimation>("Quit Prompt").played.Count);
        Assert.Contains("Application.Quit", output.ToString());
    }

    [Fact]
    public void LinksOpenTheirPages()
    {
        // Each link action prints OpenURL followed by the matching field of the menu.
        Start("send Menu / Privacy", "send Menu / Rate", "send Menu / More");
        Assert.Contains("OpenURL: " + Menu.privacyLink, output.ToString());
        Assert.Contains("OpenURL: " + Menu.rateLink, output.ToString());
        Assert.Contains("OpenURL: " + Menu.moreLink, output.ToString());
    }

    [Fact]
    public void RemovingAdsCostsFourThousandFiveHundred()
    {
        // 5000 minus the price of 4500 leaves 500, shown as 0500. The purchase stores Ads Removed,
        // hides the button, removes the default banner, and switches the Not Enough Cash image to
        // the Ads Removed sprite. The prompt hides 3 seconds later.
        PlayerPrefs.SetInt("Cash", 5000);
        Start("send Menu / RemoveAds");

        Assert.Equal("0500", Get<Text>("Cash").text);
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.True(PlayerPrefs.HasKey("Ads Removed"));
        Assert.False(Find("Remove Ads").activeSelf);
        Assert.Contains("defaultBanner", Admob.Instance().removedBanners);
        Assert.Equal("Ads Removed", Get<Image>("Not Enough Cash").sprite.name);
        Assert.Empty(Get<DOTweenAnimation>("Remove Ads Prompt").played);
        Do("wait 3");
        Assert.Equal(new[] { "Hide Remove Ads" }, Get<DOTweenAnimation>("Remove Ads Prompt").played);
    }

    [Fact]
    public void RemovingAdsWithTooLittleCashPlaysTheError()
    {
        // 4499 is one short of the price, so the cash stays unchanged, nothing is stored, and the
        // error plays.
        PlayerPrefs.SetInt("Cash", 4499);
        Start("send Menu / RemoveAds");

        Assert.Equal(4499, PlayerPrefs.GetInt("Cash"));
        Assert.False(PlayerPrefs.HasKey("Ads Removed"));
        Assert.True(Find("Remove Ads").activeSelf);
        Assert.True(Get<AudioSource>("Error Sound").isPlaying);
        Assert.Contains("Not Enough Cash", Get<Animator>("Not Enough Cash").triggers);
    }

    [Fact]
    public void AWatchedAdAddsFifteenHundredCash()
    {
        // With an admob ad ready, ViewAd adds 1500 to a starting cash of 0 and plays the cheers
        // sound.
        Start("ad admob", "send Menu / ViewAd");
        Assert.Equal(1500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("1500", Get<Text>("Cash").text);
        Assert.True(Get<AudioSource>("Cheers Sound").isPlaying);
    }

    [Fact]
    public void AdsAreTriedInOrderAndOnlyAFinishedUnityAdPays()
    {
        // Play clears every ad network's ready flag, so ViewAd finds nothing. It plays the error
        // and the No Ads Available animation, and the cash stays at 0.
        Start("send Menu / ViewAd");
        Assert.True(Get<AudioSource>("Error Sound").isPlaying);
        Assert.Contains("Not Enough Cash", Get<Animator>("No Ads Available").triggers);
        Assert.Equal(0, PlayerPrefs.GetInt("Cash"));

        // With Unity and Heyzap both ready, Heyzap is used and Unity Ads is not, still paying
        // 1500.
        Do("ad unity", "ad heyzap", "send Menu / ViewAd");
        Assert.Contains("Heyzap", output.ToString());
        Assert.DoesNotContain("Unity Ads", output.ToString());
        Assert.Equal(1500, PlayerPrefs.GetInt("Cash"));

        // The error sound is stopped first so the checks below reflect only these callbacks.
        // Skipped pays nothing and stays silent; Failed pays nothing and plays the error.
        Get<AudioSource>("Error Sound").Stop();
        Find("Menu").SendMessage("AdCallbackhanler", ShowResult.Skipped);
        Assert.Equal(1500, PlayerPrefs.GetInt("Cash"));
        Assert.False(Get<AudioSource>("Error Sound").isPlaying);
        Find("Menu").SendMessage("AdCallbackhanler", ShowResult.Failed);
        Assert.Equal(1500, PlayerPrefs.GetInt("Cash"));
        Assert.True(Get<AudioSource>("Error Sound").isPlaying);
    }

    [Fact]
    public void QualityIsRestoredAndTheTogglesStoreIt()
    {
        // Stored values map to quality levels as follows: Low stores 1 and sets level 0, Medium
        // stores 2 and sets level 2, High stores 3 and sets level 3.
        PlayerPrefs.SetInt("Quality Level", 2);
        Start();
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(Get<Toggle>("Medium").isOn);
        Assert.Equal("RECOMMENDED: LOW ", Get<Text>("Recommended").text);

        Do("send High / OnPointerClick");
        Assert.Equal(3, PlayerPrefs.GetInt("Quality Level"));
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Do("send Low / OnPointerClick");
        Assert.Equal(1, PlayerPrefs.GetInt("Quality Level"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void AnUnknownQualityFallsBackToLowAndMemoryPicksTheRecommendation()
    {
        // 7 is not one of the stored values, so the quality falls back to Low, stored as 1 with
        // level 0. A graphics memory of 300 MB with 4096 MB of system memory recommends MEDIUM.
        // After a reset, 1024 MB of graphics memory recommends HIGH on both labels.
        PlayerPrefs.SetInt("Quality Level", 7);
        SystemInfo.graphicsMemorySize = 300;
        SystemInfo.systemMemorySize = 4096;
        Start();
        Assert.Equal(1, PlayerPrefs.GetInt("Quality Level"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.True(Get<Toggle>("Low").isOn);
        Assert.Equal("RECOMMENDED: MEDIUM", Get<Text>("Recommended").text);

        Engine.Reset();
        SystemInfo.graphicsMemorySize = 1024;
        SystemInfo.systemMemorySize = 4096;
        Start();
        Assert.Equal("RECOMMENDED: HIGH", Get<Text>("Recommended").text);
        Assert.Equal("RECOMMENDED: HIGH ", Get<Text>("Recommended 2").text);
    }
}
