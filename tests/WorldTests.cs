/*
 * Covers the world map: building a route with AddToRoute and RemoveFromRoute, the navaids and
 * distance of a flight plan, map clicks that pick an airport depending on zoom, and a line
 * intersection helper. Route lists the visible route pins in Pins order as id:resource pairs.
 * Label finds an airport's label pin, whose Force setting changes while that airport is on the
 * route.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    static string Route()
    {
        return string.Join(" ", MapManager.ActiveMapManager.Pins.Where(p => p.Id.StartsWith("ROUTE") && p.Visible).Select(p => p.Id + ":" + p.ResourceName));
    }

    static MapPin Label(string ident)
    {
        // Single throws unless exactly one pin matches.
        return MapManager.ActiveMapManager.Pins.Single(p => p.Id == ident && p.ResourceName == "AirportLabel");
    }

    [Fact]
    public void RoutePlannerAddsRemovesSavesAndReloads()
    {
        Game.Start();
        var world = Game.View<MenuViewWorld>("World");
        // One pin per airport and per city, plus one more.
        Assert.Equal(RW_Main.Airports.Count + RW_Main.Cities.Count + 1, MapManager.ActiveMapManager.Pins.Count);
        Assert.False(world.confirmButton.activeSelf);

        Player.Do("call AddToRoute LIPZ");
        Player.Do("call AddToRoute LIRF");
        // Adding LIRF a second time adds no point; the route keeps one end at LIRF with two
        // waypoints inserted between the ends.
        Player.Do("call AddToRoute LIRF");
        Assert.Equal("ROUTELIPZ:RoutePointStart ROUTEPOINTCHI1:RoutePointWaypoint ROUTEPOINTPRU2:RoutePointWaypoint ROUTELIRF:RoutePointEnd", Route());
        Assert.Equal(6, world.waypointMap.Shown.Count);
        Assert.Equal(MapPin.ForceType.ForceHide, Label("LIPZ").Force);
        Assert.Equal("224.0 nm", world.LblTotalDistance.text);
        Assert.True(world.confirmButton.activeSelf);

        // Removing the start leaves LIRF as the only point, clears the waypoints and restores the
        // LIPZ label's Force value.
        Player.Do("call RemoveFromRoute LIPZ");
        Assert.Equal("ROUTELIRF:RoutePointStart", Route());
        Assert.Equal(MapPin.ForceType.DontMatchColliding, Label("LIPZ").Force);
        Assert.Empty(world.waypointMap.Shown);
        // Confirm saves the plan as the airport id string and opens FlightSimulator.
        Player.Do("call Confirm");
        Assert.Equal("FlightSimulator", Player.View.name);
        Assert.Equal("LIRF", PlayerPrefs.GetString("UserFlightPlan"));

        Game.View<MenuViewWorld>("World");
        // LIPX is added but Home is used instead of Confirm, so reopening shows only the saved
        // LIRF route.
        Player.Do("call AddToRoute LIPX");
        Player.Do("call Home");
        Game.View<MenuViewWorld>("World");
        Assert.Equal("ROUTELIRF:RoutePointStart", Route());
        Assert.Equal("LIRF", Master.CurrentAirport);
        // Reset empties the targets and shows a distance of 0.0 nm.
        Player.Do("call Reset");
        Assert.Empty(RW_Main.FlightPlan.Targets);
        Assert.Equal("0.0 nm", world.LblTotalDistance.text);
    }

    [Fact]
    public void LegTakesOnlyTheNavaidsNearIt()
    {
        Game.Start();
        var plan = RW_Main.FlightPlan;
        plan.AddTarget(RW_Main.getAirport("LIPX"));
        plan.AddTarget(RW_Main.getAirport("LIPZ"));
        plan.AddTarget(RW_Main.getAirport("LIPX"));
        // VIC is inserted between each pair of airports, and LIPX appears twice because it was
        // added at both ends.
        Assert.Equal("LIPX VIC LIPZ VIC LIPX", string.Join(" ", plan.Points));
        double direct = RW_FlightPlan.Distance(plan.Targets[0], plan.Targets[1]);
        // Going through VIC makes the total exceed twice the direct distance by between 1 and 30.
        Assert.InRange(plan.TotalDistance, 2 * direct + 1, 2 * direct + 30);
        // One call removes both LIPX entries, so a second call returns false and only LIPZ
        // remains, with no VIC.
        Assert.True(plan.RemoveAirport("LIPX"));
        Assert.False(plan.RemoveAirport("LIPX"));
        Assert.Equal("LIPZ", string.Join(" ", plan.Points));
    }

    [Fact]
    public void ClickSelectsTheNearestAirportWithinTheZoomedDistance()
    {
        Game.Start();
        var world = Game.View<MenuViewWorld>("World");
        // A click close to LIPZ opens its popup; points farther away open nothing at this zoom
        // until Zoom brings LIPE within the selection distance.
        Player.Do("map 45.3 12.35");
        Assert.True(world.airportPopup.gameObject.activeSelf);
        Assert.Equal("LIPZ", world.airportPopup.pin.Id);
        Player.Do("map 45.5 12.3");
        Assert.False(world.airportPopup.gameObject.activeSelf);
        Player.Do("map 44.4 12.35");
        Assert.False(world.airportPopup.gameObject.activeSelf);
        MapManager.ActiveMapManager.Zoom(45, 12, 1);
        Player.Do("map 44.4 12.35");
        Assert.Equal("LIPE", world.airportPopup.pin.Id);
    }

    [Fact]
    public void CoplanarLinesMeetWhereverTheyCross()
    {
        Vector3 point;
        // The fourth argument is a direction: (1,-1,0) moving along (0,2,0) reaches y = 0 at x =
        // 1.
        Assert.True(Intersection.LineLineIntersection(out point, new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(1, -1, 0), new Vector3(0, 2, 0)));
        Assert.Equal(1f, point.x, 4);
        // x = 5 lies past (4,0,0) yet still counts, so the lines are treated as unbounded.
        Assert.True(Intersection.LineLineIntersection(out point, new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(5, -1, 0), new Vector3(0, 2, 0)));
        Assert.Equal(5f, point.x, 4);
        // Parallel directions never meet, and a z offset of 1 makes the last pair skew, so both
        // return false.
        Assert.False(Intersection.LineLineIntersection(out point, new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(0, 1, 0), new Vector3(2, 0, 0)));
        Assert.False(Intersection.LineLineIntersection(out point, new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(1, -1, 1), new Vector3(0, 2, 0)));
    }
}
