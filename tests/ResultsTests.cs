/*
 * Drives a play to its result screen and checks what the Win view shows for challenges, missions
 * and fast landings, and where the pause, next and restart inputs lead from there. Land plays the
 * given mode, starts the level, then writes its preference pairs before Game.View returns the Win
 * view, so each result reflects those values. Several tests call Land more than once, so saved
 * values from an earlier landing are still present for the next one.
 */
using UnityEngine;
using Xunit;

public class ResultsTests
{
    /// <summary>
    /// prefs alternate key and value; an odd count would read past the end at prefs[i + 1].
    /// </summary>
    static MenuViewWin Land(string play, params string[] prefs)
    {
        Player.Do("play " + play);
        Player.Do("call StartLevel");
        for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        return Game.View<MenuViewWin>("Win");
    }

    [Fact]
    public void StartScreenBlursOnceThenReusesTheBackdrop()
    {
        Game.Start();
        // Clearing the cached texture makes the first Start view create one; Assert.Same then
        // requires the second Start view to show that exact object rather than a new one.
        Master.LoadingTexture = null;
        Player.Do("play mission M1");
        var start = (MenuViewStart)Player.View;
        Assert.Equal("Start", start.name);
        Assert.NotNull(start.Background.mainTexture);
        Assert.Same(start.Background.mainTexture, Master.LoadingTexture);

        Player.Do("play mission M2");
        Assert.Same(Master.LoadingTexture, ((MenuViewStart)Player.View).Background.mainTexture);
        Player.Do("call StartLevel");
        // With no saved progress, starting a level records the stat title Student Pilot.
        Assert.Equal("Student Pilot", Master.LastUserStat.title);
    }

    [Fact]
    public void ChallengeResultShowsMedalsRecordAndStars()
    {
        // The saved C2 record adds to the star count, giving 4 of 36 stars after the C1 silver.
        Game.Start("record_C2", "310");
        // No prevrecord_C1 key is set, so the silver counts as earned at the first try.
        var win = Land("challenge C1", "last_C1", "650", "record_C1", "650");
        Assert.True(win.ChallengeResult.activeSelf && !win.MissionResult.activeSelf);
        Assert.Equal("Level 1 - 1", win.challengerTitle.Label.text);
        Assert.Equal("650 m\nSILVER", win.challengerResult.Label.text);
        Assert.Equal("You won silver at the first try!", win.challengerResultDesc.Label.text);
        Assert.Equal("4/36", win.totalStars.Label.text);
        Assert.Contains("Stars 2/3", win.challengerResultManager.LblTargets.text);
        Assert.True(win.nextButton.isEnabled);

        // A prevrecord of 650 beaten by 950 gives gold plus the new record line.
        win = Land("challenge C1", "last_C1", "950", "record_C1", "950", "prevrecord_C1", "650");
        Assert.Equal("950 m\nGOLD - NEW RECORD", win.challengerResult.Label.text);
        Assert.Equal("Gold and a new record!", win.challengerResultDesc.Label.text);

        // A last play of 100 against a previous 950 earns no medal, and the text says gold is
        // already held.
        win = Land("challenge C1", "last_C1", "100", "prevrecord_C1", "950");
        Assert.Equal("100 m\nNO MEDAL", win.challengerResult.Label.text);
        Assert.Equal("You hold the gold medal.", win.challengerResultDesc.Label.text);
    }

    [Fact]
    public void MissionResultTellsANewRank()
    {
        Game.Start("weathertime", "night", "weatherclouds", "0.3", "weatherwind", "0.5");
        // The first five missions of campaign 0 each get a time of 70 before M6 is won, so
        // finishing M6 announces a new rank.
        for (int i = 0; i < 5; i++) PlayerPrefs.SetFloat("time_" + MissionSummary.getMissions(0)[i].ID, 70);
        var win = Land("mission M6", "time_M6", "95");
        Assert.True(win.MissionResult.activeSelf && !win.ChallengeResult.activeSelf);
        Assert.Equal("FirstFlight: LIRF Roma Fiumicino", win.menuMissionMapManager.LblAirport.text);
        // Cloud 0.3 and wind 0.5 show as 30% and 50%; fog has no saved key and shows 0%.
        Assert.Equal("night, clouds 30%, fog 0%, wind 50%", win.missionWeatherManager.LblWeather.text);
        Assert.Equal("Mission completed!\nNew rank: Private Pilot", win.missionTitle.text);

        // Landing M6 again, after it is already won, leaves out the rank line.
        win = Land("mission M6");
        Assert.Equal("Mission completed!", win.missionTitle.text);
    }

    [Fact]
    public void FastLandResultHasNoNextPlay()
    {
        Game.Start();
        var win = Land("fastland LIPZ", "fastland_points", "420");
        Assert.True(win.FastLandResult.activeSelf);
        Assert.Equal("Landed! Points: 420", win.fastLandResultManager.LblPoints.text);
        Assert.Equal("LIPZ: LIPZ Venezia Tessera", win.menuFastLandMapManager.LblAirport.text);
        // A fast landing disables Next; the pause key keeps the Win view, and Replay leaves it.
        Assert.False(win.nextButton.isEnabled);
        Player.Do("key KeyPause");
        Assert.Equal("Win", Player.View.name);
        Player.Do("call Replay");
        Assert.Equal("Replay", Player.View.name);
    }

    [Fact]
    public void NextAtTheEndOfACampaignOpensTheNextOne()
    {
        Game.Start();
        // M6 ends the first campaign, so the pause key loads the menu level, opens Campaign on
        // Coastline and saves tab 0 under Coastline_tabSelected.
        Land("mission M6", "time_M6", "95");
        Player.Do("key KeyPause");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal("Campaign", Player.View.name);
        Assert.Equal("Coastline", Master.CampaignScenario);
        Assert.Equal(0, PlayerPrefs.GetInt("Coastline_tabSelected", -1));

        Land("mission M1");
        // Next from an M1 result opens NextLevel, and the restart key goes back to Start.
        Player.Do("call Next");
        Assert.Equal("NextLevel", Player.View.name);
        Land("mission M1");
        Player.Do("key KeyRestart");
        Assert.Equal("Start", Player.View.name);
    }
}
