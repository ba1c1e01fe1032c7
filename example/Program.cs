// The engine's part: builds the scene that Application.LoadLevel names, as the scene editor wired it,
// runs its lifecycle frame by frame and turns typed lines into what a player does (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
    /// <summary>
    /// Root object of the level that is loaded now. Load replaces it, leaving the previous root
    /// inactive, and Frame runs the behaviours found under it.
    /// </summary>
    public static GameObject Scene;

    /// <summary>
    /// Views built under the main menu's root, in this order. When no menu was asked for,
    /// MenuMaster opens the first child, so Home shows first. LevelViews plays the same part for
    /// other levels, which open on Start.
    /// </summary>
    static readonly string[] MenuViews = { "Home", "Settings", "Campaign", "World", "FlightSimulator", "Reset", "Keys", "Joymapping", "ShopAndMore" };
    static readonly string[] LevelViews = { "Start", "Win", "NextLevel", "Replay" };
    static readonly string[] Languages = { "english", "italian", "french", "german", "spanish", "chinese", "russian" };

    public static void Main()
    {
        string line;
        bool started = false;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            // Saved values typed before everything else stand for an earlier run's; then the game starts.
            if (!started && !line.StartsWith("pref "))
            {
                started = true;
                // Loaded once, before the first command that is not a pref, so that command
                // already acts on the main menu.
                Load(Master.MainMenuLevelName);
            }
            try
            {
                Do(line);
            }
            catch (Exception e)
            {
                // Methods run through reflection throw wrapped in TargetInvocationException, so
                // the inner exception's message is printed when there is one.
                Console.WriteLine("ERROR " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static MenuView View
    {
        get { return MenuMaster.instance.ActiveView; }
    }

    public static void Do(string line)
    {
        // Splits into at most three parts, so the last part keeps its spaces: "set Title hello
        // world" gives arg "Title" and rest "hello world".
        string[] words = line.Split(new[] { ' ' }, 3);
        string arg = words.Length > 1 ? words[1] : null;
        string rest = words.Length > 2 ? words[2] : null;
        switch (words[0])
        {
            // Saves the value and returns without running a frame; a missing value is stored as an
            // empty string.
            case "pref": PlayerPrefs.SetString(arg, rest ?? string.Empty); return;
            case "view": MenuMaster.instance.LoadView(arg); break;
            case "call": Call(arg, rest); break;
            case "click": Master.FindGO(View.gameObject, arg).SendMessage("OnClick"); break;
            case "set": Set(arg, rest); break;
            // Runs a frame with the button released; the break then leads to one more frame
            // without it.
            case "key": Frame(arg); break;
            case "show": Show(); break;
            case "play": Play(arg, rest); break;
            case "map":
                MapManager map = MapManager.ActiveMapManager;
                // arg is the latitude and rest the longitude, turned into map units. For example,
                // "map 45.5 9.2" clicks at (920, 4550, 0), and the nearest airport pin within
                // reach is selected.
                map.Click(map.CalculateRelativePosition(GameData.Number(arg), GameData.Number(rest)));
                break;
            default: Console.WriteLine("unknown command " + words[0]); return;
        }
        // Every command except pref and unknown ones ends with a frame, so Start and Update calls
        // run and any level the command asked for gets loaded.
        Frame(null);
    }

    /// <summary>A button bound to the active view's method is clicked; an airport popup's buttons pass its pin.</summary>
    static void Call(string method, string arg)
    {
        MethodInfo m = View.GetType().GetMethod(method);
        if (m == null)
        {
            Console.WriteLine("no button for " + method);
            return;
        }
        object[] args = null;
        // A single parameter gets the string argument, or, when the parameter is a MapPin, the
        // first airport pin with that Id. First throws if no pin matches, and Main prints that as
        // an error.
        if (m.GetParameters().Length == 1)
        {
            args = new object[] { m.GetParameters()[0].ParameterType == typeof(MapPin) ? MapManager.ActiveMapManager.Pins.First(p => p.Id == arg && p.Airport != null) : (object)arg };
        }
        m.Invoke(View, args);
    }

    static void Set(string field, string value)
    {
        // The field is looked up by name on the active view; an unknown name makes GetField return
        // null, and the call then fails.
        object widget = View.GetType().GetField(field).GetValue(View);
        if (widget is UISlider) ((UISlider)widget).value = GameData.Number(value);
        // The typed pairs \t and \n become a real tab and newline, so one command line can fill a
        // multi-line input.
        if (widget is UIInput) ((UIInput)widget).value = value.Replace("\\t", "\t").Replace("\\n", "\n");
        if (widget is UIPopupList) ((UIPopupList)widget).value = value;
    }

    static void Play(string kind, string id)
    {
        // Only a matching kind replaces the current play, but the scene named by
        // Master.SelectedSceneName is asked for either way.
        if (kind == "mission") Master.currentPlayBox = new PlayBox(MissionSummary.getAllMissions().First(m => m.ID == id));
        if (kind == "challenge") Master.currentPlayBox = new PlayBox(ChallengerBase.getAllChallengers().First(c => c.ID == id));
        if (kind == "fastland") Master.currentPlayBox = new PlayBox(new FastLand(id));
        Application.LoadLevel(Master.SelectedSceneName);
    }

    /// <summary>One frame: Start before the first Update of each active behaviour; a released button; then a level asked for is loaded.</summary>
    public static void Frame(string releasedButton)
    {
        Input.releasedButton = releasedButton;
        foreach (MonoBehaviour b in Scene.GetComponentsInChildren<MonoBehaviour>())
        {
            b.RunFrame();
        }
        Input.releasedButton = null;
        // A level asked for during the frame is loaded only after every behaviour has run, so the
        // scene is not swapped in the middle of the loop.
        if (Application.levelToLoad != null)
        {
            Load(Application.levelToLoad);
        }
    }

    public static void Load(string level)
    {
        // Cleared first because the Frame at the end of Load checks it again; if it stayed set,
        // that frame would load the same level endlessly.
        Application.levelToLoad = null;
        if (Scene != null) Scene.SetActive(false);
        Application.loadedLevelName = level;
        Console.WriteLine("LOAD " + level);
        Scene = new GameObject(level);
        // The new root is kept inactive while its views are built and wired, and is activated only
        // once all of them exist, so MenuMaster finds its children on Start.
        Scene.SetActive(false);
        bool menu = level == Master.MainMenuLevelName;
        if (!menu) Scene.AddComponent<Level>();
        Scene.AddComponent<MenuMaster>();
        foreach (string name in menu ? MenuViews : LevelViews)
        {
            BuildView(name);
        }
        Scene.SetActive(true);
        Frame(null);
    }

    static Type ViewType(string name)
    {
        switch (name)
        {
            case "Settings": return typeof(MenuViewSettings);
            case "Campaign": return typeof(MenuViewWithScenarios);
            case "World": return typeof(MenuViewWorld);
            case "ShopAndMore": return typeof(MenuViewShopAndMore);
            case "Start": return typeof(MenuViewStart);
            case "Win": return typeof(MenuViewWin);
            default: return typeof(MenuView);
        }
    }

    static GameObject Child(Component parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void BuildView(string name)
    {
        GameObject go = Child(Scene.transform, name);
        go.SetActive(false);
        var view = (MenuView)go.AddComponent(ViewType(name));
        // Wired before the special cases below, which add children that Wire cannot build and rely
        // on fields that Wire filled, such as the Start view's Background.
        Wire(view);
        var settings = view as MenuViewSettings;
        if (settings != null)
        {
            settings.Panels = new[] { "Profile", "System", "Controls", "Audio", "Info" }.Select(p => Child(view, p)).ToList();
            settings.languages = Languages.Select(l =>
            {
                GameObject button = Child(view, l);
                button.AddComponent<UIButton>();
                button.AddComponent<UISprite>();
                var language = button.AddComponent<Setting_SelectLanguage>();
                language.LanguageTarget = l;
                return language;
            }).ToArray();
        }
        var campaign = view as MenuViewWithScenarios;
        if (campaign != null)
        {
            // Builds one ScenarioMenu per campaign, each holding a disabled MissionBox button for
            // every mission. Each box is wired after its MissionID is set, and the scenario after
            // its boxes exist.
            campaign.scenariosMenus = ProductScenarioInformations.getCampaignInformations().Select(c =>
            {
                var scenario = Child(view, c.ScenarioID).AddComponent<ScenarioMenu>();
                scenario.ScenarioID = c.ScenarioID;
                foreach (MissionSummary m in c.Missions)
                {
                    GameObject box = Child(scenario, m.ID);
                    box.AddComponent<UIButton>().isEnabled = false;
                    var missionBox = box.AddComponent<MissionBox>();
                    missionBox.MissionID = m.ID;
                    Wire(missionBox);
                }
                Wire(scenario);
                return scenario;
            }).ToArray();
        }
        var start = view as MenuViewStart;
        if (start != null)
        {
            // The blur is added, disabled, to the background object that Wire created.
            start.Background.gameObject.AddComponent<ScreenBlurInGame>().enabled = false;
        }
    }

    /// <summary>Each public widget field not set yet gets a child object named after the field.</summary>
    static void Wire(Component c)
    {
        // Example: a view with an unset public UILabel field named LblTitle gets a child LblTitle
        // holding a new UILabel, which is then wired in turn. Fields of other types, such as
        // strings or lists, are left as they are.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields that are already set are kept, and fields declared on MonoBehaviour itself
            // are skipped.
            if (f.GetValue(c) != null || f.DeclaringType == typeof(MonoBehaviour)) continue;
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
            else if (f.FieldType == typeof(Transform)) f.SetValue(c, Child(c, f.Name).transform);
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
            {
                Component widget = Child(c, f.Name).AddComponent(f.FieldType);
                f.SetValue(c, widget);
                Wire(widget);
            }
        }
    }

    /// <summary>The active view: its labels, values and buttons, the map's route, and its active children.</summary>
    static void Show()
    {
        Console.WriteLine("== view {0} (pilot {1}, aircraft {2}, shown {3}, airport {4}, language {5}, version {6}, rank {7})", View.name, Master.Username,
            Master.Aircraft, Master.ShowedAircraft, Master.CurrentAirport, Master.CurrentLanguage, PlayerPrefs.GetString("Version"), Master.getUserStat().title);
        Print(View.transform, string.Empty);
        Console.WriteLine("active: " + string.Join(", ", Enumerable.Range(0, View.transform.childCount).Select(View.transform.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name)));
    }

    static void Print(Transform t, string path)
    {
        // Only active children are printed or descended into, so a hidden panel hides everything
        // it holds.
        foreach (Transform child in Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf))
        {
            string p = path + child.name;
            foreach (Component c in child.gameObject.GetComponents<Component>())
            {
                if (c is UILabel) Console.WriteLine("{0}: {1}", p, ((UILabel)c).text.Replace("\n", " | "));
                if (c is UISlider) Console.WriteLine("{0} = {1}", p, ((UISlider)c).value.ToString(CultureInfo.InvariantCulture));
                if (c is UIInput) Console.WriteLine("{0} = {1}", p, ((UIInput)c).value);
                if (c is UIPopupList) Console.WriteLine("{0} = {1}", p, ((UIPopupList)c).value);
                // A button whose default colour is not white is reported as green.
                if (c is UIButton) Console.WriteLine("{0} [{1}] {2}", p, ((UIButton)c).isEnabled ? "enabled" : "disabled", ((UIButton)c).defaultColor.Equals(Color.white) ? string.Empty : "green");
                // Sprites are listed only when enabled and not on an object with a button, since
                // the button line already covers those.
                if (c is UISprite && ((UISprite)c).enabled && c.GetComponent<UIButton>() == null) Console.WriteLine("{0} shown", p);
                // The route is made of the visible pins whose Id starts with ROUTE, each printed
                // with its resource name.
                if (c is MapManager) Console.WriteLine("{0} route: {1}", p, string.Join(" ", ((MapManager)c).Pins.Where(x => x.Id.StartsWith("ROUTE") && x.Visible).Select(x => x.Id + "(" + x.ResourceName + ")")));
                if (c is RW_WaypointRender) Console.WriteLine("{0} icons: {1}", p, ((RW_WaypointRender)c).Shown.Count);
            }
            Print(child, p + "/");
        }
    }
}
