// Stand-ins for outside services that can't be had here: Rewired input, Fabric and game
// analytics (print the event), ads (none is shown), billing (nothing is bought), the device's
// immersive mode and input calibration, and the renderer's blur and waypoint mesh.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired { }

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogLevelEnd(string levelName) { Console.WriteLine("ANSWERS LevelEnd " + levelName); }
    }
}

public static class RAnalytics
{
    public static void DesignEvents(params string[] parts) { Console.WriteLine("ANALYTICS " + string.Join(":", parts)); }
}

/// <summary>Ads: no ad is shown, so each call that waits for one goes on at once.</summary>
public static class iAD
{
    public static void HideBannerIfNeeded() { }
    public static void LoadBannerIfNeeded(string placement) { }
    public static void StaticShowInterstitial(string placement) { }
    public static void StaticShowInterstitialAndCall(string placement, Action callback) { callback(); }
    public static void ShowEndOrStartInterstitialAndCall(Action callback) { callback(); }
}

/// <summary>Nothing here needs the network, so the popup never shows and the action runs.</summary>
public class PopupNoInternet
{
    public static readonly PopupNoInternet instance = new PopupNoInternet();
    public void ShowIfNeeded(Action callback) { callback(); }
}

/// <summary>Billing: the store answers that nothing was bought.</summary>
public class StoreManager
{
    public static StoreManager instance;
    public StoreManager(List<StoreItem> items) { instance = this; }
    public void Restore() { Console.WriteLine("STORE restore: nothing purchased"); }
}

public static class ImmersiveMode
{
    public static void AddCurrentActivity() { Console.WriteLine("IMMERSIVE on"); }
    public static void Clear() { Console.WriteLine("IMMERSIVE off"); }
}

public class InputManager
{
    public static readonly InputManager ActiveInputManager = new InputManager();
    public void SetCalibration() { Console.WriteLine("INPUT calibrated"); }
    public void SetResumed() { Console.WriteLine("INPUT resumed"); }
}

/// <summary>Renderer: the blur gives a blank texture to its UITexture and reports its end.</summary>
public class ScreenBlurInGame : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<UITexture>().mainTexture = new Texture { name = "blur" };
        SendMessageUpwards("endblur");
    }
}

/// <summary>Renderer: keeps the waypoint icons; BuildMesh makes them the shown set.</summary>
public class RW_WaypointRender : MonoBehaviour
{
    readonly List<string> pending = new List<string>();
    public List<string> Shown = new List<string>();
    public void Clear() { pending.Clear(); }
    public void AddWayPoint(int iconId, Vector3 position, float uvCorrection, float size) { pending.Add(iconId + "@" + position); }
    public void BuildMesh() { Shown = new List<string>(pending); }
}
