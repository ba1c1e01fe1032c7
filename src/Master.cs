/*
 * Holds the game's global state in static fields and properties, and the static constructor sets
 * it up once, on first access to any member. It detects a tablet screen, picks a supported
 * language, seeds preferences on a first run or a version change, builds the purchased list and
 * the store catalogue, and then loads saved settings. Several setters write straight to
 * PlayerPrefs, so assigning them persists the value. ResetPrefs wipes PlayerPrefs but keeps the
 * language, the user id and, in the lite build, the purchases, and then reloads the defaults
 * through LoadPrefs. The class also has scene search helpers, rank and achievement reporting, and
 * time formatting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Xml.Serialization;
using System.Globalization;
using System.Text;

public class Master
{
    /// <summary>
    /// Prefix that IncludeAllProduct joins to every id it puts in PurchasedItems.
    /// </summary>
    public const string PRODUCT_BASE_STRING = "it.cyvavan.extremelandings.";
    /// <summary>
    /// LoadPrefs assigns these backing fields directly, so loading bypasses the setters and does
    /// not write the values back to PlayerPrefs.
    /// </summary>
    static string serverip = string.Empty;
    static string username = "PILOT1";
    public static string Product = "EL";
    /// <summary>
    /// In the full build, IncludeAllProduct sets the complete product list in memory. In the lite
    /// build, only the purchases read from PlayerPrefs are kept.
    /// </summary>
    public static bool LiteVersion = false;
    /// <summary>
    /// Cleared when purchased entries are found, in the static constructor and in ResetPrefs.
    /// OriginalAds records its value once startup has finished.
    /// </summary>
    public static bool Ads = false;
    public static bool UnlockAll = false;
    public static eMarket Market = eMarket.GOOGLE;
    public static bool hasAssetBundle = false;
    public static bool MultiCamera = false;
    public static bool EngineStartedAtFlightSimulator = false;
    public static bool Replay = false;
    public static string ActiveMenu = string.Empty;
    public static eGameState GameState = eGameState.MENU;
    public static string SelectedSceneName = "level1";
    public static PlayBox currentPlayBox = null;
    public static bool AutoStartNext = false;
    public static UserStat LastUserStat;
    public static string MainMenuLevelName = "menu";
    public static string CampaignScenario = "FirstFlight";
    public static string FreeFlightScenario = "Flight_Simulator";
    static bool paused;
    static int cameraView;
    static float sensitivity;
    public static GameObject MenuInGame;
    public static GameObject MapInGame;
    public static string SearchPublisher = string.Empty;
    public static string Aircraft = "R340";
    public static string ShowedAircraft = "R340";
    public static string ServerIP
    {
        get
        {
            return serverip;
        }
        set
        {
            // The value is persisted only when it changes, so assigning the same address again
            // does no write.
            if (serverip != value)
            {
                serverip = value;
                PlayerPrefs.SetString("ServerIP", serverip);
            }
        }
    }
    public static string Username
    {
        get
        {
            return username;
        }
        set
        {
            // Every assigned value is logged, including ones that are then ignored.
            Debug.Log(value);
            if (username != value)
            {
                // A null or empty name resets the name to the default and saves it.
                if (string.IsNullOrEmpty(value))
                {
                    username = "PILOT1";
                    PlayerPrefs.SetString("PilotName", username);
                }
                else
                {
                    // A name whose upper-cased text contains the reserved word is dropped
                    // silently. The old name stays and nothing is saved.
                    if (!value.ToUpper().Contains("CYVAVAN"))
                    {
                        username = value;
                        PlayerPrefs.SetString("PilotName", username);
                    }
                }
            }
        }
    }
	/// <summary>
	/// Raised with a null sender, because Paused is static state.
	/// </summary>
	public static event EventHandler PausedChanged;
    public static bool Paused
    {
        get
        {
            return paused;
        }
        set
        {
            // Only a real change logs and raises PausedChanged, so setting the same value twice
            // notifies once.
            if (paused != value)
            {
                Debug.Log("SET PAUSED " + value);
                paused = value;
                OnPausedChanged(new EventArgs());
            }
        }
    }

    static void OnPausedChanged(EventArgs e)
    {
        if (PausedChanged != null)
            PausedChanged(null, e);
    }

    public static int CameraView
    {
        get
        {
            return cameraView;
        }
        set
        {
            if (cameraView != value)
            {
                cameraView = value;
                PlayerPrefs.SetInt("CameraView", cameraView);
                // When no level is active, the new view is only stored in PlayerPrefs. Otherwise
                // it is applied at once and the cockpit is reactivated.
                if (Level.ActiveLevel != null)
                {
                    Level.ActiveLevel.SetView(CameraView);
                    Level.ActiveLevel.ActiveCockpit(true);
                }
            }
        }
    }

    public static float Sensitivity
    {
        get
        {
            return sensitivity;
        }
        set
        {
            // Uses an exact float comparison, so any different value is saved, however small the
            // difference.
            if (sensitivity != value)
            {
                sensitivity = value;
                PlayerPrefs.SetFloat("Sensitivity", sensitivity);
            }
        }
    }
    
    public static string CurrentAirport = "LIPX";
    public static bool requestAutoSetMap = true;
    public static string WeatherEngine = "settings";
    public static int FlightSimulatorFailureProbability
    {
        get
        {
            // Read fresh on each access from a per-aircraft key. With Aircraft set to R340 the key
            // is AircraftSetup_DamageR340, and the default is 0.
            return PlayerPrefs.GetInt("AircraftSetup_Damage" + Aircraft, 0);
        }
    }
	/// <summary>
	/// Replaced in LoadPrefs by the stored USERID. That id is generated through GetUniqueID only
	/// when the key is missing.
	/// </summary>
	public static string userid = "UNKNOW";
	public static StoreManager storeManager;
	
    static Master()
    {
		IsTablet = calculateTablet();
		Debug.Log("is Tablet:" + IsTablet + " - Width:" + Screen.width + " dpi:" + Screen.dpi);
        // Clears Unity's cached asset bundles on every launch.
        Caching.CleanCache();
        // Seeds Unity's random generator from the system tick count, so each launch gets a
        // different sequence.
        UnityEngine.Random.seed = System.Environment.TickCount;
        // System language names are lower-cased, so ChineseSimplified becomes chinesesimplified.
        // That name is mapped to chinese so it matches the supported list.
        CurrentLanguage = Application.systemLanguage.ToString().ToLower();
		if(CurrentLanguage.Equals("chinesesimplified")) CurrentLanguage = "chinese";
		
        Debug.Log("SYSTEM-LANGUAGE:" + CurrentLanguage);
        // Any language outside the seven listed ones falls back to english. For example, japanese
        // becomes english.
        switch (CurrentLanguage)
        {
            case "english":
            case "italian":
            case "french":
            case "german":
            case "spanish":
			case "chinese":
			case "russian":
                break;
            default:
                CurrentLanguage = "english";
                break;
        }
        Localization.language = CurrentLanguage;
        PlayerPrefs.SetString("Language", CurrentLanguage);
        // No Version key means a first run. Every aircraft is flagged as used, and the default
        // aircraft and weather values are stored.
        if (!PlayerPrefs.HasKey("Version"))
        {
            //sblocca tutti gli aeromobili all'inizio
            foreach (var a in AircraftsData.Aircraft)
            {
                PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + a.Key, 1);
            }
			PlayerPrefs.SetString("Aircraft", "R340");
			PlayerPrefs.SetString("ShowedAircraft", "R340");
			PlayerPrefs.SetString("weathertime","day");
			PlayerPrefs.SetFloat("weatherclouds",0.3f);
			PlayerPrefs.SetFloat("weatherfog",0f);
			PlayerPrefs.SetFloat("weatherwind",0f);
        }
        else
        {
            string PrevVersion = PlayerPrefs.GetString("Version", "0.0");
            // When the stored version differs from this build, every aircraft except R47 and R77
            // is flagged as used, Remote_Banner is cleared and ShowedAircraft becomes R380. A
            // relaunch of the same version changes nothing here.
            if (!PrevVersion.Equals(DynamicBuildCode.VersionCode))
            {
                Debug.LogFormat("Update Version from {0}", PrevVersion);
                foreach (var a in AircraftsData.Aircraft)
                {
                    if (!a.Key.Equals("R47") && !a.Key.Equals("R77"))
                        PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + a.Key, 1);
                }
                PlayerPrefs.SetString("Remote_Banner", string.Empty);
                PlayerPrefs.SetString("ShowedAircraft", "R380");
            }
        }
        // Stored after the checks above, so the next launch compares against this build's version.
        PlayerPrefs.SetString("Version", DynamicBuildCode.VersionCode);
		
		// Purchases are stored as one string joined by semicolons, so "a;b" splits into a and b.
		// An empty string splits into one empty entry, which the loop below skips.
		PurchasedItems = PlayerPrefs.GetString("PurchasedItems", string.Empty).Split(';').ToList();
        // The full build replaces the stored list with the complete product set, so the loop that
        // follows clears Ads.
        if (!LiteVersion)
        {
            IncludeAllProduct();
        }
		foreach(string i in PurchasedItems){
			Debug.LogFormat("purchased:{0}", i);
			if (!string.IsNullOrEmpty(i))
			{
				Ads = false;
			}
		}

        initCulture();
        LoadStoreItems();
        // Captured here because the purchase loop above has already settled Ads.
        OriginalAds = Ads;
		LoadPrefs();
        RW_Main.Init();
		InputKeys.Load(true);

        // The flag is the string "1" or "0". LoadPrefs has already seeded "0" when the key was
        // missing.
        if (PlayerPrefs.GetString("ImmersiveMode", "0").Equals("1"))
        {
            ImmersiveMode.AddCurrentActivity();
        }
    }

    public static void IncludeAllProduct()
    {
        // Replaces PurchasedItems with a new list rather than adding to it, and puts in seven ids.
        // The list is not written to PlayerPrefs here.
        PurchasedItems = new List<string>();
		PurchasedItems.Add(PRODUCT_BASE_STRING+"product1_2_3_4_6_7_8_9");
        PurchasedItems.Add(PRODUCT_BASE_STRING+"scenario5");
        PurchasedItems.Add(PRODUCT_BASE_STRING+"product_380");
        PurchasedItems.Add(PRODUCT_BASE_STRING+"product_138");
        PurchasedItems.Add(PRODUCT_BASE_STRING+"product_47");
        PurchasedItems.Add(PRODUCT_BASE_STRING+"product_77");
        PurchasedItems.Add(PRODUCT_BASE_STRING+"product_320");
    }
    public static string ProductName
    {
        get
        {
            if (LiteVersion)
                return "EXTREME LANDINGS";
            return "EXTREME LANDINGS PRO";
        }
    }

    public static bool IsStandalone
    {
        get
        {
            // True only for the MAC and WIN markets.
            return (Market == eMarket.MAC || Market == eMarket.WIN);
        }
    }

    public static string BundleIdentifier
    {
        get
        {
            if (LiteVersion)
                return "it.cyvavan.extremelanding";
            return "it.cyvavan.extremelandingspro";
        }
    }

    public static string MarketUrl
    {
        get
        {
            // Chooses a store page by build flavour and market. Any market without its own case
            // falls back to the default page.
            if (LiteVersion)
            {
                switch (Market)
                {
                    case eMarket.MAC:
                        return "http://itunes.apple.com/app/id920407469";
                    case eMarket.APPLE:
                        return "http://itunes.apple.com/app/id896180361";
                    case eMarket.GOOGLE:
                        return "https://play.google.com/store/apps/details?id=it.cyvavan.extremelandings";
                    case eMarket.AMAZON:
                        return "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.extremelandings";
                    case eMarket.WIN:
                        return "https://www.microsoft.com/store/p/extreme-landings/9nblggh3t3q0";
                    default:
                        return "http://www.cyvavan.com";
                }
            }
            else
            {
                switch (Market)
                {
                    case eMarket.MAC:
                        return "http://itunes.apple.com/app/id917288997";
                    case eMarket.APPLE:
                        return "http://itunes.apple.com/app/id900404152";
                    case eMarket.GOOGLE:
                        return "https://play.google.com/store/apps/details?id=it.cyvavan.extremelandingspro";
                    case eMarket.AMAZON:
                        return "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.extremelandingspro";
                    case eMarket.WIN:
                        return "https://www.microsoft.com/store/p/extreme-landings-pro/9nblggh3t3rx";
                    default:
                        return "http://www.cyvavan.com";
                }
            }
        }
    }

    /// <summary>
    /// The body is empty, so a call only makes sure the static constructor has run.
    /// </summary>
    public static void ensureInit()
    {
    	
    }
    
    public static UserStat getUserStat()
    {
        // A campaign counts as completed when exactly 6 of its missions succeeded. The count is
        // capped at 4.
        int scenariosCompleted = 0;
        int i, n = ProductScenarioInformations.getCampaignInformations().Length;
        for (i = 0; i < n; i++)
        {
            int successfulMissions = MissionSummary.getMissions(i).Where(a => a.success).Count();
            if (successfulMissions == 6) scenariosCompleted++;
        }
        if (scenariosCompleted > 4) scenariosCompleted = 4;
        int starsSum = ChallengerBase.getSumOfStarsOf(ChallengerBase.getAllChallengers());
        // Integer division, so 200 stars gives a star level of 2. The level is capped at 4.
        int stars = starsSum / 90;
        if (stars > 4) stars = 4;

        UserStat u = new UserStat();
        u.scenariosCompleted = scenariosCompleted;
        u.starsAcquired = stars;
        u.starsSum = starsSum;
        // The first title key runs from pilot_title_0 to pilot_title_4. Any nonzero star level
        // replaces it, so with 2 stars the key is pilot_title_star2, whatever the campaign count.
        u.title = Localization.Get("pilot_title_" + UnityEngine.Mathf.Clamp(scenariosCompleted, 0, 4).ToString());
        if (stars > 0)
        {
            u.title = Localization.Get("pilot_title_star" + stars.ToString());
        }
        return u;
    }

    public static UserStat newThrophy()
    {
        // Reports achievement progress, then returns the new stat only when its title differs from
        // LastUserStat's title, otherwise null. This lets callers tell when the rank title
        // changed.
        var stat = getUserStat();
        
        // In this market's branch, reporting waits for the local user to be authenticated. The
        // next branch reports without that check, and other markets report nothing.
        if (Market == eMarket.AMAZON)
        {
            if (Social.localUser.authenticated)
            {
                // Rank achievements are all or nothing: rankN reports 100 once scenariosCompleted
                // reaches N.
                Social.ReportProgress("grp.extremelandings.rank1", (stat.scenariosCompleted > 0 ? 100 : 0), null);
                Social.ReportProgress("grp.extremelandings.rank2", (stat.scenariosCompleted > 1 ? 100 : 0), null);
                Social.ReportProgress("grp.extremelandings.rank3", (stat.scenariosCompleted > 2 ? 100 : 0), null);
                Social.ReportProgress("grp.extremelandings.rank4", (stat.scenariosCompleted > 3 ? 100 : 0), null);
                // Star achievements report percent progress, and star1 to star4 fill at 90, 180,
                // 270 and 360 stars. With starsSum 135, star1 gets 150, clamped to 100, and star4
                // gets 37 (37.5 truncated).
                Social.ReportProgress("grp.extremelandings.star1", (int)Mathf.Clamp(stat.starsSum / 90f * 100, 0, 100), null);
                Social.ReportProgress("grp.extremelandings.star2", (int)Mathf.Clamp(stat.starsSum / 180f * 100, 0, 100), null);
                Social.ReportProgress("grp.extremelandings.star3", (int)Mathf.Clamp(stat.starsSum / 270f * 100, 0, 100), null);
                Social.ReportProgress("grp.extremelandings.star4", (int)Mathf.Clamp(stat.starsSum / 360f * 100, 0, 100), null);
            }
        }
        else if (Market == eMarket.GOOGLE)
        {
            Social.ReportProgress("GOOGLE_ACHIEVEMENT_ID_RANK1", (stat.scenariosCompleted > 0 ? 100 : 0), null);
            Social.ReportProgress("GOOGLE_ACHIEVEMENT_ID_RANK2", (stat.scenariosCompleted > 1 ? 100 : 0), null);
            Social.ReportProgress("GOOGLE_ACHIEVEMENT_ID_RANK3", (stat.scenariosCompleted > 2 ? 100 : 0), null);
            Social.ReportProgress("GOOGLE_ACHIEVEMENT_ID_RANK4", (stat.scenariosCompleted > 3 ? 100 : 0), null);
            Social.ReportProgress("GOOGLE_ACHIEVEMENT_ID_STAR1", (int)Mathf.Clamp(stat.starsSum / 90f * 100, 0, 100), null);
            Social.ReportProgress("GOOGLE_ACHIEVEMENT_ID_STAR2", (int)Mathf.Clamp(stat.starsSum / 180f * 100, 0, 100), null);
            Social.ReportProgress("GOOGLE_ACHIEVEMENT_ID_STAR3", (int)Mathf.Clamp(stat.starsSum / 270f * 100, 0, 100), null);
            Social.ReportProgress("GOOGLE_ACHIEVEMENT_ID_STAR4", (int)Mathf.Clamp(stat.starsSum / 360f * 100, 0, 100), null);
        }
        if (!stat.title.Equals(LastUserStat.title)) return stat;
        return null;
    }
	
	
	/// <summary>
	/// Declared here but set in the static constructor, whose body runs after all field
	/// initializers.
	/// </summary>
	public static bool IsTablet = false;
	
	static bool calculateTablet(){
		// Width over height times 100, truncated. A 4:3 landscape screen gives 133 and a 16:9
		// screen gives 177. A ratio below 177 counts as a tablet, and so does any portrait screen,
		// whose ratio is under 100.
		int aspectRatio = (int)((float)Screen.width / Screen.height * 100);
		Debug.Log(string.Format("ISTABLET:width:{0} dpi:{1} aspectRatio:{2}", Screen.width, Screen.dpi, aspectRatio));
		if (aspectRatio < 177)
            return true;
        // Without a reported dpi, a width of at least 1024 pixels counts as a tablet.
        if (Screen.dpi == 0)
            return Screen.width >= 1024;
        // Width in inches. For example, 2048 pixels at 264 dpi is about 7.8, which counts as a
        // tablet.
        float inch = Screen.width / Screen.dpi;
        return inch >= 5;
	}
	
    public static GameObject FindGO(GameObject Container,string Name){
        // Searches Container itself and its descendants, skipping inactive objects by default, and
        // returns the first match by name or null.
        foreach(Transform piece in Container.GetComponentsInChildren<Transform>())
        {
            if (piece.gameObject.name == Name)
                return piece.gameObject;
        }
        return null;
    }
    
    public static Transform FindGO(Transform Container, string Name)
    {
        foreach (Transform piece in Container.GetComponentsInChildren<Transform>())
        {
            if (piece.name == Name)
                return piece;
        }
        return null;
    }
    
    public static Transform FindInChildrens(Transform parent,string name){
        // Unlike FindGO, this checks direct children only, not the parent or any deeper level.
        for(int i=0;i<parent.childCount;i++){
            Transform ret=parent.GetChild(i);
            if(ret.gameObject.name==name){
                return ret;
            }
        }
        return null;
    }

    public static List<StoreItem> StoreItems;
    public static bool OriginalAds = false;
    public static List<string> PurchasedItems;

    public static void LoadStoreItems()
    {
        // Rebuilds the catalogue and a new StoreManager on each call. Every item gets the same
        // version code, asset-bundle flag and bundle name.
        StoreItems = new List<StoreItem>();
        var AppVersion = DynamicBuildCode.VersionCode;
        // Read once per call, so a later change to hasAssetBundle reaches the items only through
        // another LoadStoreItems call.
        var isAssetBundle = hasAssetBundle;
        StoreItems.Add(new StoreItem("scenario1", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario2", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario3", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario4", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario5", "flight simulator", isAssetBundle, AppVersion, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60" }));
        StoreItems.Add(new StoreItem("scenario6", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "RU145" }));
        StoreItems.Add(new StoreItem("scenario7", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "RN123" }));
        StoreItems.Add(new StoreItem("scenario1_2", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario3_4", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "R340" }));
        // The optional last array names other ids from this list. For example, scenario1_2_3_4
        // lists scenario1 to scenario4.
        StoreItems.Add(new StoreItem("scenario1_2_3_4", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "R340" }, new[] { "scenario1", "scenario2", "scenario3", "scenario4" }));
        StoreItems.Add(new StoreItem("scenario2_3_4", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "R340" }));
        StoreItems.Add(new StoreItem("scenario6_7", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "RU145", "RN123" }));
        StoreItems.Add(new StoreItem("product8", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "RBJ30" }));
        StoreItems.Add(new StoreItem("product9", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "OG60" }));
        StoreItems.Add(new StoreItem("product8_9", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "RBJ30", "OG60" }));
        StoreItems.Add(new StoreItem(ProductScenarioInformations.PRODUCT6_7_8_9, "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60" }, new[] { "scenario6", "scenario7", "product8", "product9" }));
        StoreItems.Add(new StoreItem("product1_2_3_4_6_7_8_9", "scenario", isAssetBundle, AppVersion, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60" }, new[] { "scenario1", "scenario2", "scenario3", "scenario4", "scenario6", "scenario7", "product8", "product9" }));
        StoreItems.Add(new StoreItem("product_380", "flight simulator", isAssetBundle, AppVersion, "scene6resources", new string[] { "R380" }));
        StoreItems.Add(new StoreItem("product_fs_380", "flight simulator", isAssetBundle, AppVersion, "scene6resources", new string[] { "RU145", "RN123", "RBJ30", "OG60", "R380", "R138" }));
        StoreItems.Add(new StoreItem("product_138", "aircraft", isAssetBundle, AppVersion, "scene6resources", new string[] { "R138" }));
        StoreItems.Add(new StoreItem("product_47", "aircraft", isAssetBundle, AppVersion, "scene6resources", new string[] { "R47" }));
        StoreItems.Add(new StoreItem("product_77", "aircraft", isAssetBundle, AppVersion, "scene6resources", new string[] { "R77" }));
        StoreItems.Add(new StoreItem("product_fs", "flight simulator", isAssetBundle, AppVersion, "scene6resources", new string[] { }));
        StoreItems.Add(new StoreItem("product_fs_all8", "flight simulator", isAssetBundle, AppVersion, "scene6resources", new string[] { }, new[] { "product_fs", "product_380", "product_380", "product_138", "product_138", "product_47", "product_47", "product_77", "product_77" }));
        StoreItems.Add(new StoreItem("product_320", "aircraft", isAssetBundle, AppVersion, "scene6resources", new string[] { "R320" }));
								
		storeManager=new StoreManager(StoreItems);
    }
    public static string CurrentLanguage = "english";
	public static CultureInfo SysCulture;
	public static CultureInfo AppCulture;
    public static Texture LoadingTexture = null;
    public static bool IntroMusicPlayed = false;
    public static Texture blurTexture;
    public static bool InputKeyboard = false;
    public static bool IsMobile = false;
	
    static void initCulture()
    {
        SysCulture = new CultureInfo("en-US");
        Debug.Log("SysCulture=" + SysCulture);
        // Matches on the raw lower-cased system language, so chinesesimplified falls to the
        // default here. SysCulture is fixed to en-US and serves english and any unlisted language.
        switch (Application.systemLanguage.ToString().ToLower())
        {
            case "italian":
                AppCulture = new CultureInfo("it-IT");
                break;
            case "french":
                AppCulture = new CultureInfo("fr-FR");
                break;
            case "german":
                AppCulture = new CultureInfo("de-DE");
                break;
            case "spanish":
                AppCulture = new CultureInfo("es-ES");
                break;
			case "chinese":
                AppCulture = new CultureInfo("zh-CN");
                break;
            case "russian":
                AppCulture = new CultureInfo("ru-RU");
                break;
            default:
                AppCulture = SysCulture;
                break;
        }
    }
	
	public static void ResetPrefs() {
        // The language, user id and purchased list are captured before PlayerPrefs.DeleteAll and
        // restored afterwards. A reset therefore keeps identity and purchases, while scores,
        // settings and unlock flags return to their defaults.
        bool immersive = false;
		string language=PlayerPrefs.GetString("Language","English");
		string u=userid;
		System.Collections.Generic.List<string> pur=PurchasedItems;

        // Checked before the wipe, because DeleteAll removes the flag. When it was on,
        // ImmersiveMode.Clear runs now and the main menu is reloaded at the end.
        if (PlayerPrefs.GetString("ImmersiveMode", "0").Equals("1"))
        {
            ImmersiveMode.Clear();
            immersive = true;
        }
        ChallengerBase.ResetAll();
        MissionSummary.ResetAll();
        PlayerPrefs.DeleteAll();
        
		// LoadPrefs reseeds the defaults and, because the USERID key is gone, generates a fresh
		// id. The old id is written back a few lines below.
		LoadPrefs();
        if (LiteVersion)
        {
            // The kept purchases are joined with semicolons again, so a and b become "a;b". Ads is
            // cleared when the list has any entry, even an empty one, and each store item
            // refreshes its download state first.
            PurchasedItems = pur;
            foreach (StoreItem s in StoreItems)
            {
                s.RefreshDownloadableContentState();
            }
            string a = string.Empty;
            foreach (string i in PurchasedItems)
            {
                if (!string.IsNullOrEmpty(a))
                    a += ";";
                a += i;
                Ads = false;
            }
            PlayerPrefs.SetString("PurchasedItems", a);
        }
        else
        {
            // The full build reinstates the complete product set in memory only.
            IncludeAllProduct();
        }
        //sblocca tutti gli aeromobili all'inizio
        foreach (var aa in AircraftsData.Aircraft)
        {
            PlayerPrefs.SetInt("AIRCRAFT_IS_USED_" + aa.Key, 1);
        }
		
		///bug di reset prefs su linguaggio ///
        CurrentLanguage = language;
		PlayerPrefs.SetString("Language", CurrentLanguage);
		userid=u;
		PlayerPrefs.SetString("USERID", userid);
        Localization.localizationHasBeenSet=false;
        Localization.language = CurrentLanguage;
        
        InputKeys.Load();
        
        QualitySet.Init();
        // Only when immersive mode was on: unused assets are released if QualitySet asks for it,
        // and then the main menu scene is reloaded.
        if (immersive)
        {
            if (QualitySet.forceMemoryRelease) Resources.UnloadUnusedAssets();
            Application.LoadLevel(MainMenuLevelName);
        }
    }

	public static void LoadPrefs(){
		// Android and iPhone count as mobile without keyboard input, and every other platform uses
		// keyboard input.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
            IsMobile=true;
            InputKeyboard=false;
        }else{
            IsMobile=false;
            InputKeyboard=true;
        }
        // Defaults are written only for missing keys, so existing settings survive. The stored
        // values are then copied into the static fields.
        if (!PlayerPrefs.HasKey("TutorialOnStart"))
        {
            PlayerPrefs.SetString("TutorialOnStart", "1");
        }
        if (!PlayerPrefs.HasKey("AudioRadioEnabled"))
        {
            PlayerPrefs.SetString("AudioRadioEnabled", "1");
        }
        if (!PlayerPrefs.HasKey("Aircraft"))
        {
            PlayerPrefs.SetString("Aircraft", "R340");
        }
        if (!PlayerPrefs.HasKey("ImmersiveMode"))
        {
            PlayerPrefs.SetString("ImmersiveMode", "0");
        }
        if (!PlayerPrefs.HasKey("ShowedAircraft"))
        {
            PlayerPrefs.SetString("ShowedAircraft", "R340");
        }
        if (!PlayerPrefs.HasKey("FlightSimulatorFailureProbability"))
        {
            PlayerPrefs.SetInt("FlightSimulatorFailureProbability", 0);
        }
        if (!PlayerPrefs.HasKey("SelectedTutorial"))
        {
            PlayerPrefs.SetString("SelectedTutorial", "Tutorial1");
        }
        CurrentAirport = PlayerPrefs.GetString("CurrentAirport", "LIPX");
        Aircraft = PlayerPrefs.GetString("Aircraft", "R340");
        ShowedAircraft = PlayerPrefs.GetString("ShowedAircraft", "R340");
        sensitivity = PlayerPrefs.GetFloat("Sensitivity", 0.5f);
        // Falls back to pilot, not PILOT1, when no name is stored, and skips the Username setter's
        // checks.
        username = PlayerPrefs.GetString("PilotName", "pilot");
        serverip = PlayerPrefs.GetString("ServerIP", string.Empty);
        CampaignScenario = PlayerPrefs.GetString("Scenario", "FirstFlight");
        FreeFlightScenario = PlayerPrefs.GetString("FreeFlightScenario", "Flight_Simulator");
        // Goes through the CameraView setter, so a changed value is written back and applied to
        // any active level.
        CameraView = PlayerPrefs.GetInt("CameraView", 0);
        
		// An id is generated only when none is stored and is then read back, so it stays the same
		// across launches.
		if(!PlayerPrefs.HasKey("USERID"))
        {
			userid=GetUniqueID();
            PlayerPrefs.SetString("USERID", userid);
        }
		userid = PlayerPrefs.GetString("USERID");
	}
	
	public static string GetUniqueID()
    {
        // $senza spazi, i secondi, i microsecondi, un numeretto casale
		System.Random _rd=new System.Random();
		// The reference time is 8:00 UTC, not midnight, so the seconds count is measured from that
		// point.
		DateTime unixRef = new DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
		double _time=(DateTime.UtcNow - unixRef).TotalSeconds;
        // Joins the version code, build code, system language, seconds since unixRef, Time.time in
        // microseconds and a random number below 1000000000, with the last three in hex.
        // Convert.ToInt64 rounds the seconds, and 90061 seconds is written as 15FCD.
        string s= string.Format("{0}-{1}_{2}-{3}-{4}-{5}" ,DynamicBuildCode.VersionCode
                                                    ,DynamicBuildCode.BuildCode
                                                    ,Application.systemLanguage
                                                    ,string.Format("{0:X}",Convert.ToInt64(_time))
                                                    ,string.Format("{0:X}", Convert.ToInt64(Time.time * 1000*1000)) 
                                                    ,string.Format("{0:X}",_rd.Next(1000000000)) );
        
        return s;
    }

    public static string FormatTime(float seconds)
    {
        string time=string.Empty;
        // Zero or negative input gives an empty string.
        if (seconds > 0)
        {
            // Minutes, then seconds with two decimals: 125.5 gives 02:05.50. Minutes are not
            // capped, so 3600 gives 60:00.00.
            int Minutes = Mathf.FloorToInt(seconds / 60F);
            float Seconds = seconds - (Minutes * 60);

            time=string.Format("{0:00}:{1:00.00}", Minutes, Seconds);
        }
        return time;
    }

    public static bool isDetailedMapAvailable()
    {
        // Needs quality level 2 or higher and no ads.
        if (QualitySet.GlobalLevel < 2) return false;
        return !Ads;
    }

    public static bool isRealMeteoAvailable()
    {
        // Available only when product number 5 is purchased.
        return ProductScenarioInformations.isProductPurchased(5);
    }
}
