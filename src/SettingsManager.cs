/*
 * Saves and applies a graphics quality choice. Stored values 1, 2 and 3 map to Unity quality
 * levels 0, 2 and 3. It also labels a recommended level based on graphics and system memory.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class SettingsManager : MonoBehaviour
{

    public Toggle lowToggle;
    public Toggle mediumToggle;
    public Toggle highToggle;

    public Text recommendedSettingsText;
    public Text recommendedSettingsText2;
    void Start()
    {

        CheckQuality();

        CheckRecommended();
    }


    void CheckQuality()

    {

        // A missing key reads as 0, so first runs and unknown values fall back to low.
        if (PlayerPrefs.GetInt("Quality Level") == 1)

        {
            LowQualitySettings(true); 

        }

        else if (PlayerPrefs.GetInt("Quality Level") == 2)

        {
            MediumQualitySettings(true);

        }

        else if (PlayerPrefs.GetInt("Quality Level") == 3)

        {
            HighQualitySettings(true);

        }

        else

        {
            LowQualitySettings(true);

        }

    }

    /// <summary>
    /// The toggle passes its new state; a false call from a toggle being turned off changes
    /// nothing, so only the selected level is saved.
    /// </summary>
    public void LowQualitySettings(bool qualityIndexLow)

    {
        if (qualityIndexLow == true)

        {

            lowToggle.isOn = true;

            PlayerPrefs.SetInt("Quality Level", 1);

            QualitySettings.SetQualityLevel(0);
        }
    }
 

     public void MediumQualitySettings(bool qualityIndexMedium)

    {

        if (qualityIndexMedium == true)

        {
            // Setting isOn keeps the toggle in step when this is called from CheckQuality at
            // start.
            mediumToggle.isOn = true;
            PlayerPrefs.SetInt("Quality Level", 2);
            QualitySettings.SetQualityLevel(2);
        }

    }

    public void HighQualitySettings(bool qualityIndexHigh)

    {

        if (qualityIndexHigh == true)

        {
            highToggle.isOn = true;

            PlayerPrefs.SetInt("Quality Level", 3);

            QualitySettings.SetQualityLevel(3);
        }

    }


    void CheckRecommended()

    {

        // && binds tighter than ||, so either graphics memory up to 256 MB or system memory up to
        // 1024 MB gives LOW; e.g. 2048 MB graphics with 1024 MB system still shows LOW, because
        // the first matching tier wins.
        if (SystemInfo.graphicsMemorySize >= 0 && SystemInfo.graphicsMemorySize <=256 || SystemInfo.systemMemorySize >= 0 && SystemInfo.systemMemorySize <=1024) 

        {
            recommendedSettingsText.text = "RECOMMENDED: LOW ";
            recommendedSettingsText2.text = "RECOMMENDED: LOW ";
        }

        else if (SystemInfo.graphicsMemorySize > 256 && SystemInfo.graphicsMemorySize <= 512 || SystemInfo.systemMemorySize > 1024 && SystemInfo.systemMemorySize <= 2048)

        {
            recommendedSettingsText.text = "RECOMMENDED: MEDIUM";
            recommendedSettingsText2.text = "RECOMMENDED: MEDIUM ";
        }

        else if (SystemInfo.graphicsMemorySize > 512 || SystemInfo.systemMemorySize > 2048 )

        {
            recommendedSettingsText.text = "RECOMMENDED: HIGH";
            recommendedSettingsText2.text = "RECOMMENDED: HIGH ";
        }
    }

}
