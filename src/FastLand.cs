using UnityEngine;

/// <summary>A landing at an airport for points: the last landing's are saved as "fastland_points", the best as "fastland_best".</summary>
public class FastLand
{
    public string airport;

    public FastLand(string airport)
    {
        this.airport = airport;
    }

    public int lastPoint
    {
        get { return PlayerPrefs.GetInt("fastland_points", 0); }
    }

    public static string getFormattedBestPoint()
    {
        int best = PlayerPrefs.GetInt("fastland_best", 0);
        return best > 0 ? best + " pts" : "-";
    }
}
