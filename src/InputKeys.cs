using System.Collections.Generic;
using UnityEngine;

public class InputKeys
{
    public static readonly Dictionary<string, string> Keys = new Dictionary<string, string>();
    static readonly Dictionary<string, string> Defaults = new Dictionary<string, string> { { "KeyRestart", "R" }, { "KeyPause", "P" } };

    /// <summary>Reads the key bindings from PlayerPrefs, each missing one from its default; log lists them.</summary>
    public static void Load(bool log = false)
    {
        foreach (var d in Defaults)
        {
            Keys[d.Key] = PlayerPrefs.GetString(d.Key, d.Value);
            if (log) Debug.Log(d.Key + "=" + Keys[d.Key]);
        }
    }
}
