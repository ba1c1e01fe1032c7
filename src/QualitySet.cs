/*
 * Turns the saved "DetailLevel" preference into a numeric quality level, and sets forced memory
 * release only at the lowest level.
 */
using UnityEngine;

public class QualitySet
{
    public static int GlobalLevel;
    public static bool forceMemoryRelease;

    /// <summary>Applies the saved detail level: Low 0, Medium 1, Full 2.</summary>
    public static void Init()
    {
        switch (PlayerPrefs.GetString("DetailLevel", "Details Low"))
        {
            case "Details Full": GlobalLevel = 2; break;
            case "Details Medium": GlobalLevel = 1; break;
            // A missing or unrecognised value, including the default "Details Low", gives level 0.
            default: GlobalLevel = 0; break;
        }
        forceMemoryRelease = GlobalLevel == 0;
        Debug.Log("Quality level " + GlobalLevel);
    }
}
