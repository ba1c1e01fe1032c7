/*
 * Describes a campaign mission and reads its saved progress from PlayerPrefs, where a positive
 * "time_ID" marks it as done. Missions come from the campaign informations: getMissions picks a
 * campaign by its position, and getAllMissions flattens them in campaign order. ResetAll deletes
 * both keys of every mission.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A campaign mission; its best time is saved as "time_ID", its lock as "locked_ID".</summary>
public class MissionSummary
{
    public string ID;
    public string airport;
    public int campaign;
    public int index;

    public MissionSummary(string id, string airport, int campaign, int index)
    {
        ID = id;
        this.airport = airport;
        this.campaign = campaign;
        this.index = index;
    }

    public bool success
    {
        // A missing key reads as 0, so an unplayed mission is not a success.
        get { return PlayerPrefs.GetFloat("time_" + ID, 0) > 0; }
    }

    public static MissionSummary[] getMissions(int campaign)
    {
        return ProductScenarioInformations.getCampaignInformations()[campaign].Missions;
    }

    public static IEnumerable<MissionSummary> getAllMissions()
    {
        return ProductScenarioInformations.getCampaignInformations().SelectMany(c => c.Missions);
    }

    public static void ResetAll()
    {
        foreach (MissionSummary m in getAllMissions())
        {
            PlayerPrefs.DeleteKey("time_" + m.ID);
            PlayerPrefs.DeleteKey("locked_" + m.ID);
        }
    }
}
