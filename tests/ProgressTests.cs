/*
 * Checks that saved progress, passed to Game.Start as preference key/value pairs, reaches the
 * campaign menu, challenge medals and star totals, and the choice of what plays after each level.
 * Each test starts a fresh game, then opens views through Game or drives them with Player.Do and
 * asserts on widget state or static query results. Purchases and saved records are static state,
 * so later lines call IncludeAllProduct or the ResetAll methods after the checks that need them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void MissionBoxShowsTimeAndLock()
    {
        // Arguments alternate key and value: 83.5 seconds renders as one minute and 23.50 seconds,
        // and M2 gets a lock flag.
        Game.Start("time_M1", "83.5", "locked_M2", "1");
        Game.View<MenuViewWithScenarios>("Campaign");
        Assert.Equal("TIME: 01:23.50", Game.Find<MissionBox>("M1").LblTime.text);
        Assert.False(Game.Find<UIButton>("M2").isEnabled);
        Assert.True(Game.Find<MissionBox>("M2").SprLocked.enabled);
        // M3 has no saved keys, so it stays enabled and its time label is empty.
        Assert.True(Game.Find<UIButton>("M3").isEnabled);
        Assert.Equal(string.Empty, Game.Find<MissionBox>("M3").LblTime.text);
    }

    [Fact]
    public void CampaignLocksWhatNoPurchaseSells()
    {
        Game.Start();
        var campaign = Game.View<MenuViewWithScenarios>("Campaign");
        // With no purchase list assigned, no scenario shows the lock sprite.
        Assert.All(campaign.scenariosMenus, s => Assert.False(s.SprLocked.enabled));

        // Each purchase id is the product base string followed by the item name; the expected
        // pattern below unlocks the first and last scenario and locks the three between them.
        Master.PurchasedItems = new[] { "scenario1", ProductScenarioInformations.PRODUCT6_7_8_9 }.Select(i => Master.PRODUCT_BASE_STRING + i).ToList();
        // The view is opened again before checking, since the new purchase list only shows in the
        // lock sprites after that.
        Player.Do("view Campaign");
        Assert.Equal(new[] { false, true, true, true, false }, campaign.scenariosMenus.Select(s => s.SprLocked.enabled));
        Master.IncludeAllProduct();
        Player.Do("call Home");
        Assert.Equal("Home", Player.View.name);
    }

    [Fact]
    public void MedalsStarsAndRecordsFollowTheType()
    {
        Game.Start("record_C1", "650", "last_C1", "650", "record_C3", "150", "last_C3", "350", "prevrecord_C3", "250", "record_C13", "950", "fastland_best", "420");
        var all = ChallengerBase.getAllChallengers();
        ChallengerBase highPoint = all[0], softLand = all[2];
        // For the same pair, compareValue gives opposite signs for the two challenge types, so a
        // larger value ranks ahead for one and a smaller value for the other.
        Assert.True(highPoint.compareValue(500, 600) < 0);
        Assert.True(softLand.compareValue(500, 600) > 0);
        Assert.True(highPoint.hasSilver() && !highPoint.hasGold());
        Assert.True(softLand.hasSilver() && !softLand.hasGold());
        Assert.Equal(0, softLand.starsAcquiredForLastPlay);
        Assert.Equal(2, highPoint.starsAcquiredForLastPlay);
        // Under the soft landing ordering, the negative sign means lastRecord ranks below the
        // saved record.
        Assert.True(softLand.compareValue(softLand.targets.lastRecord, softLand.targets.userRecord) < 0);
        Assert.Equal(-1, highPoint.targets.lastRecord);
        // Seven stars across all challenges, four of them on level 1; getBestOf formats the best
        // record per type, or returns a dash when that type has none.
        Assert.Equal(2 + 2 + 3, ChallengerBase.getSumOfStarsOf(all));
        Assert.Equal(2 + 2, ChallengerBase.getSumOfStarsOf(ChallengerBase.getChallengers(1)));
        Assert.Equal("950 m", ChallengerBase.getBestOf(ChallengerBase.ChallengerType.HighPoint));
        Assert.Equal("-", ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Slalom));
        Assert.Equal("420 pts", FastLand.getFormattedBestPoint());
        Assert.False(all[1].triedAtLeastOnce);

        // Both resets run before the total is checked again, and it must fall to zero.
        ChallengerBase.ResetAll();
        MissionSummary.ResetAll();
        Assert.Equal(0, ChallengerBase.getSumOfStarsOf(all));
    }

    [Fact]
    public void NextPlayFollowsTheCampaignThenTheMenu()
    {
        Game.Start();
        // The first mission of campaign 0 continues inside the same campaign, on tab 1, without
        // returning to the menu.
        var next = new PlayBox(MissionSummary.getMissions(0)[0]);
        next.loadDataForNextPlay();
        Assert.True(next.hasNextLevel && !next.goToMenu);
        Assert.Equal(1, next.nextTabIndex);

        // Index 5, the sixth mission, sends play back to the menu, opening the Coastline campaign
        // on tab 0.
        var last = new PlayBox(MissionSummary.getMissions(0)[5]);
        last.loadDataForNextPlay();
        Assert.True(last.hasNextLevel && last.goToMenu);
        Assert.Equal("Coastline", last.nextScenarioID);
        Assert.Equal(0, last.nextTabIndex);

        // The very last mission and the last challenge have nothing to play next, while the first
        // challenge moves on directly.
        var end = new PlayBox(MissionSummary.getAllMissions().Last());
        end.loadDataForNextPlay();
        Assert.False(end.hasNextLevel);
        var challenge = new PlayBox(ChallengerBase.getAllChallengers().Last());
        challenge.loadDataForNextPlay();
        Assert.False(challenge.hasNextLevel);
        var second = new PlayBox(ChallengerBase.getAllChallengers()[0]);
        second.loadDataForNextPlay();
        Assert.True(second.hasNextLevel && !second.goToMenu);
    }
}
