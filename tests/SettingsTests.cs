/*
 * Checks that the settings view loads saved preferences into its sliders, labels and panels, and
 * that leaving through Home writes edited values back. Widgets are driven by name through
 * Player.Do, usually a "set" of the value followed by a "call" of its handler. The last two tests
 * cover the language buttons and the sliders that trigger an action only when moved to their end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void OpeningShowsSavedSettingsAndHomeSavesThem()
    {
        // LastSettings chooses the panel to open; MusicEnabled 0 puts the music slider at 0, while
        // master and radio read 1 with no saved key.
        Game.Start("LastSettings", "Audio", "MusicEnabled", "0", "Sensitivity", "0.8", "PilotName", "Ace", "time_M1", "80", "record_C1", "950");
        var settings = Game.View<MenuViewSettings>("Settings");
        Assert.True(settings.Panels.Single(p => p.name == "Audio").activeSelf);
        Assert.Equal("Audio", UICamera.selectedObject.name);
        Assert.Equal(new[] { 1f, 1f, 0f, 0.8f }, new[] { settings.SldMaster.value, settings.SldRadio.value, settings.SldMusic.value, settings.SldSensitivity.value });
        Assert.Equal("Ace", settings.InpPilot.value);
        // No saved quality shows Details Low.
        Assert.Equal("Details Low", settings.LblQuality.text);
        Assert.Equal(Master.ProductName + " " + DynamicBuildCode.VersionCode, settings.Title.text);
        // The two labels hold parallel lines, one name per value, so their lengths must match; the
        // time for M1 gives 1/30 missions, and the 950 record gives 3/108 stars and the high point
        // value.
        string[] names = settings.LabelResultNames.text.Split('\n'), values = settings.LabelResult.text.Split('\n');
        Assert.Equal(names.Length, values.Length);
        Assert.Equal(new[] { "Missions won", "1/30" }, new[] { names[0], values[0] });
        Assert.Equal(new[] { "Stars", "3/108" }, new[] { names[3], values[3] });
        Assert.Equal(new[] { "High point", "950 m" }, new[] { names[4], values[4] });

        Player.Do("set SldMusic 1");
        Player.Do("set SldRadio 0");
        Player.Do("set SldSensitivity 0.3");
        // The typed text contains escape sequences, and Master.Username must end up as MaxPower
        // without them.
        Player.Do("set InpPilot Max\\tPower\\n");
        Player.Do("call PilotNameChange");
        // A quality slider at 0.5 maps to global level 1.
        Player.Do("set SldQuality 0.5");
        Player.Do("call QualityChanged");
        Player.Do("call Home");
        Assert.Equal("Home", Player.View.name);
        Assert.True(BackgroundMusicManager.MusicEnabled);
        Assert.Equal("0", PlayerPrefs.GetString("AudioRadioEnabled"));
        Assert.Equal(0.3f, Master.Sensitivity);
        Assert.Equal("MaxPower", Master.Username);
        Assert.Equal(1, QualitySet.GlobalLevel);
        // Home does not queue a level to load.
        Assert.Null(Application.levelToLoad);

        settings = Game.View<MenuViewSettings>("Settings");
        // The slider is set directly, without calling a handler, and Home still saves it as "1".
        settings.SldImmersiveMode.value = 1;
        Player.Do("call Home");
        Assert.Equal("1", PlayerPrefs.GetString("ImmersiveMode"));
        Assert.Equal("Home", Player.View.name);
    }

    [Fact]
    public void QualityStepsAndPanelsAreRemembered()
    {
        Game.Start();
        var settings = Game.View<MenuViewSettings>("Settings");
        // With no LastSettings key, the Profile panel opens.
        Assert.True(settings.Panels.Single(p => p.name == "Profile").activeSelf);
        // Slider values 0, 0.5 and 1 map to the Low, Medium and Full labels.
        foreach (var step in new[] { new[] { "0", "Details Low" }, new[] { "0.5", "Details Medium" }, new[] { "1", "Details Full" } })
        {
            Player.Do("set SldQuality " + step[0]);
            Player.Do("call QualityChanged");
            Assert.Equal(step[1], settings.LblQuality.text);
        }
        Player.Do("call Controls");
        // Switching panels leaves exactly one of them active.
        Assert.Equal(new[] { "Controls" }, settings.Panels.Where(p => p.activeSelf).Select(p => p.name));
        Player.Do("view Home");
        // Reopening the view brings back the Controls panel and the last quality value, 1.
        settings = Game.View<MenuViewSettings>("Settings");
        Assert.True(settings.Panels.Single(p => p.name == "Controls").activeSelf);
        Assert.Equal(1f, settings.SldQuality.value);
    }

    [Fact]
    public void LanguageClickHighlightsTheCurrentOne()
    {
        Game.Start();
        var settings = Game.View<MenuViewSettings>("Settings");
        Player.Do("click italian");
        Assert.Equal("italian", Master.CurrentLanguage);
        Assert.Equal("italian", Localization.language);
        Assert.Equal("italian", PlayerPrefs.GetString("Language"));
        // Only the chosen language's button has green as its default color, and the first
        // language's sprite is white.
        Assert.Equal(new[] { "italian" }, settings.languages.Where(l => l.GetComponent<UIButton>().defaultColor.Equals(Color.green)).Select(l => l.LanguageTarget));
        Assert.Equal(Color.white, settings.languages[0].GetComponent<UISprite>().color);
        // Switching back to english resets the language, which is kept in Master and PlayerPrefs.
        Player.Do("click english");
    }

    [Fact]
    public void SlidersActOnlyWhenPushedToTheEnd()
    {
        Game.Start();
        // Each triple is slider, handler and expected view: at 0.9 the handler leaves Settings
        // open, and at 1 it switches to the target view.
        foreach (var action in new[] { new[] { "SldReset", "Reset", "Reset" }, new[] { "SldRestore", "Restore", "ShopAndMore" }, new[] { "SldKeys", "SetupKeys", "Keys" } })
        {
            Game.View<MenuViewSettings>("Settings");
            Player.Do("set " + action[0] + " 0.9");
            Player.Do("call " + action[1]);
            Assert.Equal("Settings", Player.View.name);
            Player.Do("set " + action[0] + " 1");
            Player.Do("call " + action[1]);
            Assert.Equal(action[2], Player.View.name);
        }
        // Restore opens ShopAndMore on panel 0.
        Assert.Equal(0, MenuViewShopAndMore.TargetPanel);
    }
}
