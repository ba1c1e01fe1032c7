using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The route of the flight simulator: the airports to fly to and the points flown, with the navaids
/// near each leg between two of them. The user's plan is kept in PlayerPrefs as "UserFlightPlan".
/// </summary>
public class RW_FlightPlan
{
    /// <summary>How far from a leg, in km, a navaid is flown over.</summary>
    public const float NavaidDistance = 30f;
    const double EarthRadius = 6371;

    public List<RW_Airport> Targets = new List<RW_Airport>();
    public List<RW_Waypoint> Points = new List<RW_Waypoint>();

    public void AddTarget(RW_Airport airport)
    {
        Targets.Add(airport);
        Build();
    }

    public bool RemoveAirport(string ident)
    {
        bool removed = Targets.RemoveAll(a => a.Ident == ident) > 0;
        Build();
        return removed;
    }

    public void Reset()
    {
        Targets.Clear();
        Build();
    }

    /// <summary>The length of the route through all its points, in km.</summary>
    public float TotalDistance
    {
        get
        {
            double total = 0;
            for (int i = 1; i < Points.Count; i++)
            {
                total += Distance(Points[i - 1], Points[i]);
            }
            return (float)total;
        }
    }

    public void SaveData()
    {
        PlayerPrefs.SetString("UserFlightPlan", string.Join(";", Targets.Select(a => a.Ident)));
    }

    public void LoadData()
    {
        Targets = PlayerPrefs.GetString("UserFlightPlan", string.Empty).Split(';').Select(RW_Main.getAirport).Where(a => a != null).ToList();
        Build();
    }

    void Build()
    {
        Points = new List<RW_Waypoint>();
        for (int i = 0; i < Targets.Count; i++)
        {
            if (i > 0)
            {
                RW_Airport from = Targets[i - 1], to = Targets[i];
                // Navaids in order along the leg, measured on a flat map around its start.
                double scale = Math.Cos(from.Latitude * Math.PI / 180);
                double dx = (to.Longitude - from.Longitude) * scale, dy = to.Latitude - from.Latitude;
                double length2 = dx * dx + dy * dy;
                var near = new List<KeyValuePair<double, RW_Waypoint>>();
                foreach (RW_Waypoint w in RW_Main.Navaids)
                {
                    double px = (w.Longitude - from.Longitude) * scale, py = w.Latitude - from.Latitude;
                    double t = length2 > 0 ? (px * dx + py * dy) / length2 : 0;
                    double cross = Math.Abs(px * dy - py * dx) / Math.Sqrt(Math.Max(length2, 1e-12)) * Math.PI / 180 * EarthRadius;
                    if (t > 0 && t < 1 && cross <= NavaidDistance) near.Add(new KeyValuePair<double, RW_Waypoint>(t, w));
                }
                Points.AddRange(near.OrderBy(p => p.Key).Select(p => p.Value));
            }
            Points.Add(Targets[i]);
        }
    }

    /// <summary>The great-circle distance in km.</summary>
    public static double Distance(RW_Waypoint a, RW_Waypoint b)
    {
        double rad = Math.PI / 180;
        double dLat = (b.Latitude - a.Latitude) * rad, dLon = (b.Longitude - a.Longitude) * rad;
        double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(a.Latitude * rad) * Math.Cos(b.Latitude * rad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
        return 2 * EarthRadius * Math.Asin(Math.Sqrt(h));
    }
}
