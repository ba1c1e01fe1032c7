/*
 * Loads a text resource and splits it into trimmed, non-empty lines of comma-separated fields.
 * Numbers parse with the invariant culture, so "1.5" reads the same on every machine.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>Reads the comma-separated data files of Resources.</summary>
public static class GameData
{
    public static List<string[]> Rows(string resource)
    {
        return Resources.Load<TextAsset>(resource).text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Select(l => l.Split(',')).ToList();
    }

    public static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
