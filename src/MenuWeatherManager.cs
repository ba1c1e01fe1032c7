using UnityEngine;

/// <summary>The results screen's weather: what the play was flown in, as saved by the weather settings.</summary>
public class MenuWeatherManager : MonoBehaviour
{
    public UILabel LblWeather;

    public void initFromMission(MissionSummary mission, bool animated)
    {
        ShowWeather();
    }

    public void initFromFastLand(FastLand fastLand, bool animated)
    {
        ShowWeather();
    }

    void ShowWeather()
    {
        LblWeather.text = string.Format(Master.AppCulture, "{0}, clouds {1:0%}, fog {2:0%}, wind {3:0%}", PlayerPrefs.GetString("weathertime", "day"),
            PlayerPrefs.GetFloat("weatherclouds"), PlayerPrefs.GetFloat("weatherfog"), PlayerPrefs.GetFloat("weatherwind"));
    }
}
