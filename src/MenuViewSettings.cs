/*
 * Drives the settings menu: it loads saved audio, control, profile and quality values into UI
 * sliders, switches between named sub-panels, and writes the values back when the player leaves
 * through Home. InitView fills the controls and records the starting values. Home compares the
 * sliders with those values to send analytics events and applies the changes. Panel buttons set
 * nextPanel and start the cross-fade, and CrossFadeMiddle swaps the visible panel. The other
 * methods are single-purpose button handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class MenuViewSettings : MenuView
{
	/// <summary>
	/// Sub-panels are found by GameObject name ("Profile", "System", "Controls", "Audio", "Info"),
	/// so renaming one breaks the First lookups, which throw when no panel matches.
	/// </summary>
	public List<GameObject> Panels;
	public MenuCrossFade CrossFade;
	public GameObject Keys;
	//Audio
	public UISlider SldMaster;
	public UISlider SldRadio;
	public UISlider SldMusic;
	public UISlider SldMusicVolume;
	
	//System
	public GameObject systemAndroid;
	public GameObject systemIOS;
	public GameObject systemStandalone;
	public UISlider  SldReset;
	public UISlider  SldResetIOS;
	public UISlider  SldResetStandalone;
	public UISlider  SldRestore;
	public UISlider SldKeys;
	public UISlider SldSensitivity;
	public UISlider SldQuality;
	public UILabel LblQuality;
	public UISlider SldImmersiveMode;
	public UISlider SldFullScreen;

	
	public UIInput InpPilot;

	public UILabel Title;
	public UIButton BtnAchievements;
	public UIButton BtnLeaderboards;
	
	public UILabel LabelResultNames;
	public UILabel LabelResult;

	[HideInInspector]
	protected GameObject ActivePanel;
	GameObject nextPanel;
	/// <summary>
	/// The DetailLevel read at InitView, so Home only re-runs QualitySet.Init when QualityChanged
	/// stored a different level.
	/// </summary>
	string originalQuality;

	public GameObject useAccellerometerSubPanel;
	public UISlider SldUseAccellerometer;

	/// <summary>
	/// Starting values copied from the managers in InitView. Home compares the sliders against them
	/// only to decide which analytics events to send.
	/// </summary>
	float master;
	float radio;
	float music;
	float musicVolume;
	float sensitivity;

    public UILabel resolutionLabel;
    public UIPopupList resolutionList;

    public Setting_SelectLanguage[] languages;

	public UISlider metroQuality;
	public UISlider metroSliderReset;
	public UISlider metroSliderFullScreen;

    /// <summary>
    /// Colours the current language's entry green and every other entry white, comparing names
    /// case-insensitively. It then rebuilds the stats text, whose row names are localized.
    /// </summary>
    public void updateLanguage() {
        foreach (Setting_SelectLanguage lang in languages)
        {
            bool isCurrentLanguage = Master.CurrentLanguage.Equals(lang.LanguageTarget, StringComparison.OrdinalIgnoreCase);
            UIButton button = lang.GetComponent<UIButton>();

            Color newColor = isCurrentLanguage ? Color.green : Color.white;
            lang.GetComponent<UISprite>().color = newColor;
            button.defaultColor = newColor;
        }

        UpdateStatsLabels();
    }
	
	public override void InitView ()
	{
		iAD.HideBannerIfNeeded();
		
		base.InitView ();
		// Hides every panel first so that only the restored one stays visible.
		foreach (GameObject _go in Panels) {
			_go.SetActive(false);
		}

		// Restores the last panel viewed, or "Profile" when none is saved. First throws if the
		// saved name matches no panel.
		ActivePanel = Panels.First (a => a.name == PlayerPrefs.GetString("LastSettings","Profile"));
		RAnalytics.DesignEvents("SETTINGS",ActivePanel.name,"View");
		Debug.Log("Active Panel:"+ActivePanel.name);
		ActivePanel.SetActive(true);
		// For keyboard input, NGUI is switched to controller navigation and focus goes to the
		// child named after the active panel.
		if (Master.InputKeyboard)
		{
			UICamera.currentScheme = UICamera.ControlScheme.Controller;
			UICamera.selectedObject = Master.FindInChildrens(this.transform,ActivePanel.name).gameObject;
		}
		useAccellerometerSubPanel.SetActive(false);
		
		Keys.SetActive(Master.InputKeyboard);
		
		// The on/off settings use sliders as toggles: 1 means on and 0 means off.
		// SaveAudioSettings treats only an exact 1 as on.
		SldMaster.value = master = (BackgroundMusicManager.SoundOn == true) ? 1 : 0;
		SldRadio.value = radio = (BackgroundMusicManager.AudioRadioEnabled == true) ? 1 : 0;
		SldMusic.value = music = (BackgroundMusicManager.MusicEnabled == true) ? 1 : 0;
		SldMusicVolume.value = musicVolume = BackgroundMusicManager.MusicVolume;

		SldSensitivity.value = sensitivity = Master.Sensitivity;
		SldKeys.value = 0;

        controlsButton.SetActive(false);

		if (PlayerPrefs.GetString("ImmersiveMode","0").Equals("1")) {
			SldImmersiveMode.value = 1;
		} else {
			SldImmersiveMode.value = 0;
		}
		InpPilot.value = Master.Username;
		
		systemAndroid.SetActive(true);
		systemIOS.SetActive(false);
		systemStandalone.SetActive(false);
		SldReset.value = 0;
		SldRestore.value = 0;
		originalQuality = PlayerPrefs.GetString ("DetailLevel", "Details Low");

		// Maps the three saved level strings to slider stops at 0, 0.5 and 1. Any other stored
		// string leaves the slider where it was.
		switch (originalQuality) {
			case "Details Low": SldQuality.value = 0; break;
			case "Details Medium": SldQuality.value = .5f; break;
			case "Details Full": SldQuality.value = 1; break;
		}
		// Same default as the slider, so with no saved level the label shows the level in force.
		LblQuality.text = PlayerPrefs.GetString ("DetailLevel", "Details Low");
		Title.text = String.Format("{0} {1}",Master.ProductName,DynamicBuildCode.VersionCode);
		UpdateStatsLabels();
	}

	/// <summary>
	/// Builds two parallel columns: LabelResult holds one value per line, in the same order as the
	/// row names in LabelResultNames.
	/// </summary>
	public void UpdateStatsLabels()
	{
		String statsMissions = string.Empty;

		var allMissions = MissionSummary.getAllMissions();
		int allMissionCount = allMissions.Count();
		// Missions are shown as successes over total, e.g. "3/12".
		int successMissionCount = MissionSummary.getAllMissions().Where (a => a.success).Count();
		statsMissions = string.Format ("{0}/{1}", successMissionCount, allMissionCount);

		var allChallengers = ChallengerBase.getAllChallengers();
		int allChallengerFullCount = allChallengers.Count();

		var allChallengerTries =  ChallengerBase.getAllChallengers().Where(a => a.triedAtLeastOnce);
		int allChallengerTriesCount = allChallengerTries.Count();

		var goldenChallenger =  ChallengerBase.getAllChallengers().Where(a => a.hasGold());
		int goldenChallengerCount = goldenChallenger.Count();

		int sumStars = ChallengerBase.getSumOfStarsOf(ChallengerBase.getAllChallengers());
		statsMissions += string.Format ("\n{0}/{1}", allChallengerTriesCount,allChallengerFullCount );
		statsMissions += string.Format ("\n{0}/{1}", goldenChallengerCount ,allChallengerFullCount);
		// Each challenger can earn up to three stars, so 10 challengers give a maximum of 30.
		statsMissions += string.Format ("\n{0}/{1}", sumStars ,allChallengerFullCount*3);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.HighPoint);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FastSpeed);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.SoftLand);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Planing);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.ShorterLand);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FastLand);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FastTimeTakeOff);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Airport2Airport);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.StopHere);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Wheeling);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Slalom);
		statsMissions += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.CloseCall);
		statsMissions += "\n\n" + FastLand.getFormattedBestPoint();



		LabelResultNames.text = Localization.Get("stat_result") + "\n" + Localization.Get("airport2airport_stat") + "\n" + 
			Localization.Get("stophere_stat") + "\n" +
			Localization.Get("Wheeling_stat") + "\n" +
			Localization.Get("Slalom_stat") + "\n" +
			Localization.Get("CloseCall_stat") + "\n" +
			"\n" +
			Localization.Get("FASTLAND");
		LabelResult.text = statsMissions;
	}

	
	/// <summary>
	/// Strips newlines, carriage returns and tabs, so the pilot name stays on one line when stored
	/// in Master.Username.
	/// </summary>
	public void PilotNameChange ()
	{
		string newValue = InpPilot.value;
		newValue = newValue.Replace ("\n", string.Empty);
		newValue = newValue.Replace ("\r", string.Empty);
		newValue = newValue.Replace ("\t", string.Empty);
		InpPilot.value = newValue;
	}
	
	
	/// <summary>
	/// Applies the settings and leaves the menu. The audio sliders and sensitivity are written back
	/// first. Analytics fire only for values that differ from the InitView snapshot, using
	/// Mathf.Approximately to allow for float noise.
	/// </summary>
	public void Home ()
	{
		SaveAudioSettings();
		Master.Sensitivity = SldSensitivity.value;
		if (!Master.Username.Equals(InpPilot.value))
		{
			RAnalytics.DesignEvents("SETTINGS","Profile","EditName");
		}
		Master.Username = InpPilot.value;
		
		if (!Mathf.Approximately(master,SldMaster.value))
		{
			RAnalytics.DesignEvents("SETTINGS","Audio","MasterVolume");
		}		
		
		if (!Mathf.Approximately(radio,SldRadio.value))
		{
			RAnalytics.DesignEvents("SETTINGS","Audio","Radio");
		}		
		
		if (!Mathf.Approximately(music,SldMusic.value))
		{
			RAnalytics.DesignEvents("SETTINGS","Audio","Music");
		}		
		
		if (!Mathf.Approximately(musicVolume,SldMusicVolume.value))
		{
			RAnalytics.DesignEvents("SETTINGS","Audio","MusicVolume");
		}		
		
		if (!Mathf.Approximately(sensitivity,SldSensitivity.value))
		{
			RAnalytics.DesignEvents("SETTINGS","Controls","Sensitivity");
		}


		// QualityChanged already stored the new level, so this only re-applies quality settings
		// when the level changed during this visit.
		if (originalQuality != PlayerPrefs.GetString ("DetailLevel", "Details Low")) {
			QualitySet.Init();
		}

		String newImmersiveMode = (SldImmersiveMode.value == 1f) ? "1" : "0";
		
		// Immersive mode is only touched when the toggle differs from the stored flag. The new
		// flag is stored before the main menu level is reloaded.
		if (!PlayerPrefs.GetString("ImmersiveMode","0").Equals(newImmersiveMode))
		{
			
			if (SldImmersiveMode.value == 1f) {
				ImmersiveMode.AddCurrentActivity();
			} else {
				ImmersiveMode.Clear();
			}
			PlayerPrefs.SetString("ImmersiveMode",newImmersiveMode);
			Application.LoadLevel (Master.MainMenuLevelName);
		}
		// Flushes all PlayerPrefs written here and by QualityChanged and CrossFadeMiddle.
		PlayerPrefs.Save();
		
		MenuMaster.instance.LoadView ("Home");
	}

	public void JoyBinding(){
		Debug.Log("Run joymapping");
		MenuMaster.instance.LoadView("Joymapping");
	}


	public void QualityChanged (){
		// Snaps the slider to the nearest of three levels. For example, 0.3 gives 0.6, which
		// rounds to 1 (Medium), and 0.2 gives 0.4, which rounds to 0 (Low).
		switch (Mathf.RoundToInt(SldQuality.value * 2)) {
		case 0:	PlayerPrefs.SetString("DetailLevel","Details Low");break;
		case 1:	PlayerPrefs.SetString("DetailLevel","Details Medium");break;
		case 2:	PlayerPrefs.SetString("DetailLevel","Details Full");break;
		}
		// The label is read back from PlayerPrefs, so it always shows the stored level.
		LblQuality.text = PlayerPrefs.GetString ("DetailLevel", "Details Low");
	}

	/// <summary>
	/// The first call only sets started; the resolution is applied from the second call on, and
	/// only in full screen. The popup value is expected as "WIDTHxHEIGHT", e.g. "1280x720" gives
	/// 1280 and 720. int.Parse throws on any other form.
	/// </summary>
	public void ChangeResolution(){
		if (Screen.fullScreen && started) {
			Debug.LogFormat("Request change resolution:{0}",resolutionList.value);
			string[] _r = resolutionList.value.Split(new Char[] {'x'}, 2);
			Screen.SetResolution(int.Parse(_r[0]),int.Parse(_r[1]),true);
		}
		started = true;
	}

	private bool started;

	public void QualityChangedMetro(){
		// Maps the slider to an integer level from 0 to 5. The 0.09 offset keeps values just under
		// a step from truncating down: 0.6*5 = 3.0 gives 3, while 0.58*5 = 2.9 becomes 2.99 and
		// gives 2.
		int newQuality = (int) (metroQuality.value * 5f + 0.09f);
		PlayerPrefs.SetInt("MetroQuality", newQuality);
	}

	public void ChangeFullScreen(){
		Debug.Log("ChangeFullScreen");
	}

	int metroOriginalQuality;
	
	/// <summary>
	/// Like the other panel buttons, this only picks the target panel and starts the fade. The
	/// visible panel changes in CrossFadeMiddle.
	/// </summary>
	public void System (){
		nextPanel = Panels.First (a => a.name == "System");
		
		CrossFade.CrossFade ();
	}
	
	public void Profile		(){
		nextPanel = Panels.First (a => a.name == "Profile");
		CrossFade.CrossFade ();
	}

	public void Achievements(){
		RAnalytics.DesignEvents("SETTINGS","Profile","Trophies");
		// If the player is not signed in, this only starts authentication with no callback, so the
		// player has to press again to see the UI.
		if (Social.localUser.authenticated){
			Social.ShowAchievementsUI ();
		} else {
			Social.localUser.Authenticate (null);
		}
	}
	
	public void Leaderboards(){
		RAnalytics.DesignEvents("SETTINGS","Profile","Leaderboards");
		Debug.Log ("Leaderboards()");
		if (Social.localUser.authenticated){
			Debug.Log ("autenticated");
			Social.ShowLeaderboardUI ();
		} else {
			Debug.Log ("not autenticated");
			Social.localUser.Authenticate (null);
		}
	}
	
	public void Controls		(){
		nextPanel = Panels.First (a => a.name == "Controls");
		CrossFade.CrossFade ();
	}
	
	public void Audio		(){
		nextPanel = Panels.First (a => a.name == "Audio");
		CrossFade.CrossFade ();
	}
	
	public void Info		(){
		nextPanel = Panels.First (a => a.name == "Info");
		CrossFade.CrossFade ();
	}
	
	
	/// <summary>
	/// Needs nextPanel to have been set by a panel button first. If it is null, ActivePanel becomes
	/// null and SetActive throws.
	/// </summary>
	void CrossFadeMiddle(){
		
		if (ActivePanel != null) {
			ActivePanel.SetActive(false);
		}
		ActivePanel = nextPanel;
		ActivePanel.SetActive(true);
		PlayerPrefs.SetString("LastSettings",ActivePanel.name);
		RAnalytics.DesignEvents("SETTINGS",ActivePanel.name,"View");
	}
	
	
	/// <summary>
	/// Toggles count as on only at exactly 1. The music volume is passed through as the raw slider
	/// value.
	/// </summary>
	public void SaveAudioSettings ()
	{
		BackgroundMusicManager.SoundOn = SldMaster.value == 1f;	
		BackgroundMusicManager.MusicEnabled = SldMusic.value == 1f;		
		BackgroundMusicManager.MusicVolume = SldMusicVolume.value;	
		BackgroundMusicManager.AudioRadioEnabled = SldRadio.value == 1f;	
	}
	
	
	/// <summary>
	/// The reset slider works as a slide-to-confirm: only a full slide to 1 opens the Reset view.
	/// </summary>
	public void Reset ()
	{
		if (SldReset.value == 1f) {
			RAnalytics.DesignEvents("SETTINGS","System","ResetUser");
			MenuMaster.instance.LoadView ("Reset");
		}
	}

	public void Restore ()
	{
		// Also slide-to-confirm. It starts the store restore and opens the ShopAndMore view on its
		// first panel.
		if (SldRestore.value == 1f) {
			RAnalytics.DesignEvents("SETTINGS","System","RestorePurchase");
			StoreManager.instance.Restore();
			MenuViewShopAndMore.TargetPanel = 0;
			MenuMaster.instance.LoadView ("ShopAndMore");
		}
	}

	void resetRestoreSlider()
	{
		SldRestore.value = 0f;
	}
	
	public void FullScreen ()
	{
	}
	
	public void SetupKeys(){
		// Opens the key setup view only when the slider is pushed fully to 1.
		if (SldKeys.value == 1f) {
			MenuMaster.instance.LoadView("Keys");
		}
	}
	
	
	//Info
	public void Rate		(){
		RAnalytics.DesignEvents("SETTINGS","Info","Rate");
		// Every Info button logs an analytics event before opening its page in the platform
		// browser.
		Application.OpenURL (Master.MarketUrl);
	}
	
	public void Web			(){
		RAnalytics.DesignEvents("SETTINGS","Info","Web");
		Application.OpenURL ("http://www.gamestudio.example");
	}
	
	public void Video		(){
		RAnalytics.DesignEvents("SETTINGS","Info","Video");
		Application.OpenURL ("http://www.youtube.com/user/GameStudio/videos");
	}
	
	public void Facebook	(){
		RAnalytics.DesignEvents("SETTINGS","Info","Fb");
		Application.OpenURL ("http://www.facebook.com/GameStudio");
	}

	public GameObject controlsButton;
	
	public void HackZone	(){
		Debug.Log("HZ");
	}
}
