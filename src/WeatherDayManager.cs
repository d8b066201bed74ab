/*
 * Rolls weather and time of day once on wake. Random.Range with integers excludes the upper bound,
 * so rain has 1 chance in 3 and night 1 in 4. isClear and isDay stay at their default false, so
 * each call takes its rain or night branch.
 */
using UnityEngine;

public class WeatherDayManager : MonoBehaviour
{
    public GameObject rainPrefab1;
    public GameObject rainPrefab2;
    public GameObject dayWater;
    public GameObject NightWater;

    public static WeatherDayManager instance;
    public Light sun;

    public Material nightSky;
    public Material rainSky;
    bool isClear;

  
    bool isDay;
  

    private void Awake()
    {
        if (instance == null)
        {


            instance = this;
        }

        var randWeather = Random.Range(1, 4);
        if (randWeather == 2)

        {

            DecideWeather(isClear);
           
        }

        var randTime = Random.Range(1, 5);
        if (randTime == 2)

        {

            DecideTimeOfDay(isDay);

        }

        else if(randWeather == 2)

        {
            // Rainy days without night get a dimmed sun; on a rainy night the night sky set above
            // replaces the rain sky.
            sun.intensity = 0.3f;
            RenderSettings.skybox = rainSky;
        }


    }

    public  void  DecideWeather(bool isClear)
    {

        if (isClear == false)

        {
            // A missing or zero "Rain" value turns on the rain effects; any other value keeps only
            // the rain skybox.
            if(PlayerPrefs.GetInt("Rain") == 0)
            {
                rainPrefab1.SetActive(true);
                rainPrefab2.SetActive(true);
            }

           

            RenderSettings.skybox = rainSky;
        }
    }

    public void DecideTimeOfDay(bool isDay)

    {
        if (isDay == false)

        {

            sun.intensity = 0;
            sun.gameObject.transform.rotation = Quaternion.Euler(-12f, 0f, 0f);
            RenderSettings.reflectionIntensity = 0.35f;

            RenderSettings.skybox = nightSky;


            NightWater.SetActive(true);
            dayWater.SetActive(false);
        }
    }

}
