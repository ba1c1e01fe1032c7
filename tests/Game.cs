using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the game in the state of a new run with these saved values: Master reads them and the main
/// menu opens. Master's start runs once in this process, the first time.
/// </summary>
static class Game
{
    public static void Start(params string[] prefs)
    {
        PlayerPrefs.DeleteAll();
        for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        Master.LoadPrefs();
        Master.ActiveMenu = string.Empty;
        Master.requestAutoSetMap = true;
        RW_Main.FlightPlan.LoadData();
        Player.Load(Master.MainMenuLevelName);
    }

    /// <summary>Runs the program as a player does, with these typed lines and the OS language; returns what it prints.</summary>
    public static string Play(string lines, string language = "C")
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["LANG"] = start.Environment["LC_ALL"] = language;
        Process p = Process.Start(start);
        p.StandardInput.Write(lines);
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    public static T View<T>(string name) where T : MenuView
    {
        Player.Do("view " + name);
        return (T)Player.View;
    }

    public static T Find<T>(string name) where T : Component
    {
        return Master.FindGO(Player.View.gameObject, name).GetComponent<T>();
    }
}
