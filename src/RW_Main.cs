using System.Collections.Generic;
using System.Linq;

/// <summary>The world's data from Resources "world": airports (A), cities (C) and navaids (N), and the flight plan.</summary>
public static class RW_Main
{
    public static List<RW_Airport> Airports;
    public static List<RW_City> Cities;
    public static List<RW_Waypoint> Navaids;
    public static RW_FlightPlan FlightPlan;

    /// <summary>The plan that the player saves and loads; the one being edited.</summary>
    public static RW_FlightPlan UserFlightPlan
    {
        get { return FlightPlan; }
    }

    public static void Init()
    {
        if (Airports != null) return;
        var rows = GameData.Rows("world");
        Airports = rows.Where(r => r[0] == "A").Select(r => new RW_Airport { Ident = r[1], Description = r[2], Latitude = GameData.Number(r[3]), Longitude = GameData.Number(r[4]), Orientation = GameData.Number(r[5]) }).ToList();
        Cities = rows.Where(r => r[0] == "C").Select(r => new RW_City { Name = r[1], Latitude = GameData.Number(r[2]), Longitude = GameData.Number(r[3]) }).ToList();
        Navaids = rows.Where(r => r[0] == "N").Select(r => new RW_Waypoint { Ident = r[1], Description = r[2], Latitude = GameData.Number(r[3]), Longitude = GameData.Number(r[4]), IconId = int.Parse(r[5]) }).ToList();
        FlightPlan = new RW_FlightPlan();
        FlightPlan.LoadData();
    }

    public static RW_Airport getAirport(string ident)
    {
        return Airports.FirstOrDefault(a => a.Ident == ident);
    }
}
