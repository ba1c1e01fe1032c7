/*
 * Sets up the pre-flight start screen and launches the mission. InitView shows a cached loading
 * texture or, when there is none, turns on a blur effect on the background. StartLevel calibrates
 * input, starts the active level's mission and marks input as resumed.
 */
using Rewired;
using UnityEngine;

public class MenuViewStart : MenuView
{
    public UITexture Background;
    public GameObject Settings;
    public UISlider SldControls;
    public UISlider SldMode;
    public UILabel LblDescription;
    public UILabel LblText;
    public UILabel LblText1;
    public UILabel LblText2;
    public UISprite SprMeteo;

    private bool started;

    private void Start()
    {
    }

    public override void InitView()
    {
        base.InitView();
        if (Master.LoadingTexture != null)
        {
            Background.mainTexture = Master.LoadingTexture;
        }
        else
        {            
            Background.GetComponent<ScreenBlurInGame>().enabled = true;
        }
    }

    private void endblur()
    {
        Master.LoadingTexture = Background.mainTexture;        
    }

    public void StartLevel()
    {
        if (!started)
        {
            // Calibration runs before StartMission and SetResumed runs after it, so the mission
            // begins from freshly calibrated input.
            InputManager.ActiveInputManager.SetCalibration();
            Level.ActiveLevel.StartMission();
            InputManager.ActiveInputManager.SetResumed();            
        }
    }
}
