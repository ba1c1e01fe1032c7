// Stand-in for the NGUI widget library: the widgets hold their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour { }
public class UILabel : UIWidget { public string text = string.Empty; }
public class UISprite : UIWidget { public Color color = Color.white; }
public class UITexture : UIWidget { public Texture mainTexture; }
public class UISlider : UIWidget { public float value; }
public class UIInput : UIWidget { public string value = string.Empty; }
public class UIPopupList : UIWidget { public string value = string.Empty; }

public class UIButton : UIWidget
{
    public bool isEnabled = true;
    public Color defaultColor = Color.white;
}

public static class UICamera
{
    public enum ControlScheme { Mouse, Touch, Controller }
    public static ControlScheme currentScheme = ControlScheme.Mouse;
    public static GameObject selectedObject;
}

/// <summary>Texts from Resources "Localization": a CSV of KEY,english,... with a header line naming the languages; Get returns the key when it has no text.</summary>
public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> texts;
    public static bool localizationHasBeenSet;
    public static string language = "english";

    public static string Get(string key)
    {
        if (texts == null)
        {
            var lines = Resources.Load<TextAsset>("Localization").text.Split('\n').Select(l => l.TrimEnd('\r').Split(',')).ToList();
            languages = lines[0];
            texts = lines.Skip(1).Where(l => l.Length > 1).ToDictionary(l => l[0], l => l);
        }
        localizationHasBeenSet = true;
        int column = Array.FindIndex(languages, l => l.Equals(language, StringComparison.OrdinalIgnoreCase));
        string[] row;
        if (!texts.TryGetValue(key, out row)) return key;
        // A language with no text for the key falls back to the first one.
        return (column > 0 && column < row.Length && row[column].Length > 0 ? row[column] : row[1]).Replace("\\n", "\n");
    }
}
