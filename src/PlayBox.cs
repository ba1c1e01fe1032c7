using UnityEngine;

/// <summary>The play in progress: a campaign mission, a challenge, a fast landing or a free flight.</summary>
public class PlayBox
{
    public MissionSummary mission;
    public ChallengerBase challenge;
    public FastLand fastland;
    /// <summary>The campaign's index for a mission, the level for a challenge.</summary>
    public int level;
    /// <summary>The play's index in its campaign or level.</summary>
    public int subLevel;
    public string levelTitle = string.Empty;
    public string PlayID = string.Empty;

    public bool hasNextLevel;
    public bool goToMenu;
    public string nextScenarioID;
    public int nextTabIndex;

    public PlayBox(MissionSummary mission)
    {
        this.mission = mission;
        PlayID = mission.ID;
        level = mission.campaign;
        subLevel = mission.index;
        levelTitle = ProductScenarioInformations.getCampaignInformations()[level].ScenarioID;
    }

    public PlayBox(ChallengerBase challenge)
    {
        this.challenge = challenge;
        PlayID = challenge.ID;
        level = challenge.level;
        subLevel = ChallengerBase.getChallengers(level).IndexOf(challenge);
        levelTitle = "Level " + level;
    }

    public PlayBox(FastLand fastland)
    {
        this.fastland = fastland;
        PlayID = fastland.airport;
        levelTitle = fastland.airport;
    }

    public bool isMission { get { return mission != null; } }
    public bool isChallenge { get { return challenge != null; } }
    public bool isFastLand { get { return fastland != null; } }
    public bool isFlightSimulator { get { return !isMission && !isChallenge && !isFastLand; } }

    public string TitleAndNumber
    {
        get { return string.Format("{0} - {1}", levelTitle, subLevel + 1); }
    }

    /// <summary>
    /// Finds the play after this one: the next mission of the campaign or, at its end, the next
    /// campaign through the menu; the next challenge; none after the last.
    /// </summary>
    public void loadDataForNextPlay()
    {
        hasNextLevel = false;
        goToMenu = false;
        string next = null;
        if (isMission)
        {
            var campaigns = ProductScenarioInformations.getCampaignInformations();
            if (subLevel + 1 < campaigns[level].Missions.Length)
            {
                next = campaigns[level].Missions[subLevel + 1].ID;
                nextScenarioID = campaigns[level].ScenarioID;
                nextTabIndex = subLevel + 1;
            }
            else if (level + 1 < campaigns.Length)
            {
                goToMenu = true;
                next = campaigns[level + 1].Missions[0].ID;
                nextScenarioID = campaigns[level + 1].ScenarioID;
                nextTabIndex = 0;
            }
        }
        else if (isChallenge)
        {
            var all = ChallengerBase.getAllChallengers();
            int i = all.IndexOf(challenge);
            if (i + 1 < all.Count) next = all[i + 1].ID;
        }
        hasNextLevel = next != null;
        Debug.Log("Next play: " + (next ?? "none"));
    }
}
