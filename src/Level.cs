using UnityEngine;

/// <summary>The flight level around the menus; the flight itself is not part of this code.</summary>
public class Level : MonoBehaviour
{
    public static Level ActiveLevel;
    public bool skipPressed;
    public int View;
    public bool CockpitActive;

    void Awake()
    {
        ActiveLevel = this;
    }

    public void SetView(int view)
    {
        View = view;
    }

    public void ActiveCockpit(bool active)
    {
        CockpitActive = active;
    }

    public void StartMission()
    {
        // The results screen compares the rank after the play with this one to tell a new title.
        Master.LastUserStat = Master.getUserStat();
        Debug.Log("Mission started: " + Master.currentPlayBox.PlayID);
    }
}
