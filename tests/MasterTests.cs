/*
 * Checks Master's first start and its start after an update, rank titles and trophies, the pilot
 * name rules, and the preference reset. Each test first puts the game in a known saved state
 * through Game.Start, or runs a separate process through Game.Play.
 */
using UnityEngine;
using Xunit;

public class MasterTests
{
    [Fact]
    public void StartOnFirstRunAndAfterUpdate()
    {
        // A fresh process with an Italian locale and no saved prefs must pick italian and must not
        // take the version update path.
        string first = Game.Play("show\n", "it_IT.UTF-8");
        Assert.DoesNotContain("Update Version", first);
        Assert.Contains("aircraft R340, shown R340, airport LIPX, language italian, version 1.0", first);

        // A saved version of 0.9 must take the update path, and the saved pilot name must be kept,
        // while the Japanese locale ends in english.
        string update = Game.Play("pref Version 0.9\npref ShowedAircraft R340\npref PilotName Ace\npref time_M1 80\nview Settings\nshow\n", "ja_JP.UTF-8");
        Assert.Contains("Update Version from 0.9", update);
        Assert.Contains("(pilot Ace, aircraft R340, shown R380, airport LIPX, language english, version 1.0", update);
        Assert.Contains("LabelResult: 1/30", update);
    }

    [Fact]
    public void RankTitleIsCappedAndTrophyTellsANewTitle()
    {
        Game.Start();
        Player.Do("play mission M1");
        Player.Do("call StartLevel");
        Assert.Equal("Student Pilot", Master.LastUserStat.title);
        Assert.Null(Master.newThrophy());

        // A time of 60 for every mission must complete all 4 scenarios, raise the title to
        // Captain, and yield a new trophy stat.
        foreach (MissionSummary m in MissionSummary.getAllMissions()) PlayerPrefs.SetFloat("time_" + m.ID, 60);
        UserStat stat = Master.newThrophy();
        Assert.Equal(4, stat.scenariosCompleted);
        Assert.Equal("Captain", stat.title);

        // Gold records on the first 30 challengers must add one star, shown as an asterisk after
        // the title.
        foreach (ChallengerBase c in ChallengerBase.getAllChallengers().GetRange(0, 30)) PlayerPrefs.SetFloat("record_" + c.ID, c.targets.gold);
        Assert.Equal(1, Master.getUserStat().starsAcquired);
        Assert.Equal("Captain *", Master.getUserStat().title);
    }

    [Fact]
    public void PilotNameRefusesTheReservedWordAndDefaultsWhenEmpty()
    {
        Game.Start();
        Master.Username = "Ace";
        // The reserved word is the publisher's name, as it stands in the bundle id.
        Master.Username = Master.PRODUCT_BASE_STRING.Split('.')[1] + " fan";
        Assert.Equal("Ace", Master.Username);
        Master.Username = string.Empty;
        Assert.Equal("PILOT1", PlayerPrefs.GetString("PilotName"));
    }

    [Fact]
    public void ResetKeepsLanguageUserAndPurchases()
    {
        // Seeds progress and settings that the reset should remove, alongside the language, the
        // user id and the purchases, which it must keep.
        Game.Start("time_M1", "80", "record_C1", "900", "DetailLevel", "Details Full", "ImmersiveMode", "1", "Key_KeyPause", "X");
        Master.CurrentLanguage = "german";
        PlayerPrefs.SetString("Language", "german");
        string user = Master.userid;
        QualitySet.Init();
        Time.time = 3600f;

        Master.ResetPrefs();
        // Time is static and shared by every test, and the tests run one at a time, so it goes
        // back to zero here.
        Time.time = 0f;
        Assert.False(PlayerPrefs.HasKey("time_M1"));
        Assert.False(ChallengerBase.getAllChallengers()[0].triedAtLeastOnce);
        Assert.Equal("german", PlayerPrefs.GetString("Language"));
        Assert.Equal(user, PlayerPrefs.GetString("USERID"));
        Assert.Equal(1, PlayerPrefs.GetInt("AIRCRAFT_IS_USED_R47"));
        Assert.True(ProductScenarioInformations.isProductPurchased(1));
        // Full detail was applied before the reset, so a level of 0 shows that the reset also
        // lowered the applied quality level.
        Assert.Equal(0, QualitySet.GlobalLevel);
        Assert.Equal("menu", Application.levelToLoad);
    }
}
