/*
 * Lets the player build a flight plan on the world map. InitView initializes the route data,
 * centers on the current airport and places the pins. AddToRoute, RemoveFromRoute and Reset edit
 * RW_Main.FlightPlan, and each calls BuildRoute, which reconciles route pins and waypoint icons
 * with the plan and updates the distance label. Confirm saves the plan and Home reloads the stored
 * one, and both return to the FlightSimulator view. All pins live in
 * MapManager.ActiveMapManager.Pins, which this class edits directly.
 */
using Rewired;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MenuViewWorld : MenuView
{
    public Transform Map1;
    public MapManager mapManager;
    public MeshFilter airportMap;    
    public RW_WaypointRender waypointMap;
    public AirportPopUp airportPopup;   
    public GameObject confirmButton;
    public UILabel LblTotalDistance;


    /// <summary>
    /// Single selection marker, created hidden; MapSelectionChanged and Reset switch its Force
    /// between ShowAlways and ForceHide.
    /// </summary>
    MapPin pinSelector;

    public override void InitView()
    {
        base.InitView();

        RW_Main.Init();
        // When a plan already exists, the current airport follows its first target, so the zoom
        // below lands there.
        if (RW_Main.FlightPlan.Targets.Count > 0)
        {
            Master.CurrentAirport = RW_Main.FlightPlan.Targets.First().Ident;            
        }
        RW_Airport targetAirport = RW_Main.getAirport(Master.CurrentAirport);

        LoadDefaultMapPins();

        // One-shot request: the flag is cleared after zooming, so the zoom happens only once per
        // request.
        if (Master.requestAutoSetMap)
        {
            MapManager.ActiveMapManager.Zoom(targetAirport.Latitude, targetAirport.Longitude, 0.2f);
            Master.requestAutoSetMap = false;
        }
        MapManager.ActiveMapManager.baseDistanceForClick = 30f;
        MapManager.ActiveMapManager.variabileDistanceForClick = 300f;
        airportPopup.Hide();
    }

    public void LoadDefaultMapPins()
    {
        confirmButton.SetActive(false);
        MapManager.ActiveMapManager.ClearPins();
        pinSelector = new MapPin("PINSELECTION", 0, 0, 0, 0.04f, 0, string.Empty, string.Empty, "PinSelection", 2, MapPin.ForceType.ForceHide);
        MapManager.ActiveMapManager.Pins.Add(pinSelector);
        foreach (RW_City city in RW_Main.Cities)
        {
            MapManager.ActiveMapManager.Pins.Add(new MapPin(MapPin.CITY_ID_PREFIX + city.Name, city.Latitude, city.Longitude, 0, 2, 0, city.Name, string.Empty, "CityBlack", 0, MapPin.ForceType.None));
        }

        PinFixedGroupManager pinFixedGroupManager = new PinFixedGroupManager(10, 360);
        foreach (RW_Airport ap in RW_Main.Airports)
        {
            MapPin airportPin = new MapPin(ap.Ident, ap.Latitude, ap.Longitude, ap.Orientation, 0.04f, 0, ap.Ident, ap.Name, "AirportLabel", 1, MapPin.ForceType.DontMatchColliding, 0, ap);            
            pinFixedGroupManager.Add(airportPin);
            MapManager.ActiveMapManager.Pins.Add(airportPin);
        }
        MapManager.ActiveMapManager.pinFixedGroupManager = pinFixedGroupManager;

        // BuildRoute runs last because it hides the airport labels that route pins replace.
        BuildRoute();
    }

    public void MapSelectionChanged(MapPin pin)
    {        
        // Selecting the pin whose popup is already open, while the marker shows, acts as a toggle
        // and hides both. Any other selection moves the marker and opens the popup.
        if (pinSelector.Force == MapPin.ForceType.ShowAlways && airportPopup.pin == pin)
        {
            pinSelector.Force = MapPin.ForceType.ForceHide;
            MapManager.ActiveMapManager.RefreshPin(pinSelector, pin.Coordinate);            
            airportPopup.Hide();
        }
        else
        {
            pinSelector.Force = MapPin.ForceType.ShowAlways;
            MapManager.ActiveMapManager.RefreshPin(pinSelector, pin.Coordinate);

            airportPopup.ShowAirport(pin);
        }
    }


    public void AddToRoute(MapPin pin)
    {
        Debug.Log("Add Airport " + pin.Id);
        // CurrentAirport is updated even when the add is ignored below.
        Master.CurrentAirport = pin.Id;
        // Adding the airport that is already the last target is ignored, so no duplicate
        // consecutive target is appended.
        if (RW_Main.FlightPlan.Targets.Count > 0 && RW_Main.FlightPlan.Targets.Last().Ident.Equals(pin.Id))
        {
            return;
        }
        RW_Main.FlightPlan.AddTarget(RW_Main.getAirport(pin.Id));  
        BuildRoute();
        mapManager.SendMessage("RouteChanged");
    }

    public void RemoveFromRoute(MapPin pin)
    {
        Debug.Log("Remove Airport " + pin.Id);
        if (RW_Main.FlightPlan.RemoveAirport(pin.Id))
        {
            BuildRoute();
        }
    }

    private void BuildRoute()
    {
        // Reconciliation step. Every existing pin whose id starts with ROUTE, including the
        // ROUTEPOINT ones, starts as a deletion candidate, and every hidden airport label starts
        // as a label to restore. Each plan point still present removes its pins from these lists,
        // and after the loop the leftovers are deleted or un-hidden.
        List<MapPin> pinToBeDeleted = MapManager.ActiveMapManager.Pins.Where(a => a.Id.StartsWith("ROUTE")).ToList();
        List<MapPin> airportWaypoint = MapManager.ActiveMapManager.Pins.Where(a => a.ResourceName == "AirportLabel" && a.Force == MapPin.ForceType.ForceHide).ToList();        

        waypointMap.Clear();

        int pointCounter = 0;
        int i = 0;
        foreach (RW_Waypoint waypoint in RW_Main.FlightPlan.Points)
        {
            // The role comes from position: the first point is Start, the last is End and the
            // others are Middle. A one-point plan gets Start, because i == 0 is tested first.
            string resName = "RoutePointMiddle";
            if (i == 0)
            {
                resName = "RoutePointStart";
            }
            else if (i == RW_Main.FlightPlan.Points.Count - 1)
            {
                resName = "RoutePointEnd";
            }
            i++;

            if (waypoint.isAirport)
            {
                // A route airport gets its own ShowAlways pin, and the plain AirportLabel pin with
                // the same ident is hidden. First() throws if no such label exists.
                string waypointIdent = "ROUTE" + waypoint.Ident;
                IEnumerable<MapPin> foundWaypoint = MapManager.ActiveMapManager.Pins.Where(a => a.Id == waypointIdent);                
                if (foundWaypoint.Count() == 0)
                {
                    if (i == 1)
                    {
                        Debug.Log("Create Aeroport map:" + resName + waypoint);
                    }
                    MapManager.ActiveMapManager.Pins.Add(new MapPin(waypointIdent, waypoint.Latitude, waypoint.Longitude, 0, 0.04f, 0, waypoint.Ident, waypoint.Description, resName, 2, MapPin.ForceType.ShowAlways));
                    MapManager.ActiveMapManager.Pins.Where(a => a.Id == waypoint.Ident && a.ResourceName == "AirportLabel").First().Force = MapPin.ForceType.ForceHide;
                }
                else
                {
                    Debug.Log("Aeroporto Esiste già");
                    // An existing route pin can change role, for example a former End becoming
                    // Middle after a target is added, so its resource name is rewritten and
                    // HidePin is called on it.
                    foundWaypoint.First().ResourceName = resName;
                    MapManager.ActiveMapManager.HidePin(foundWaypoint.First());
                    pinToBeDeleted.Remove(foundWaypoint.First());
                    airportWaypoint.Remove(MapManager.ActiveMapManager.Pins.Where(a => a.Id == waypoint.Ident && a.ResourceName == "AirportLabel").First());
                }
            }
            else
            {
                float size = 0.025f;
                // Worked value: uvCorrection = 0.025 / 4 * 2.625 = 0.01640625.
                float uvCorrection = size / 4 * 2.625f;
                Vector3 planePosition = Map1.transform.position + mapManager.CalculateRelativePosition(waypoint.Latitude, waypoint.Longitude);
                pointCounter++;
                // Icons are drawn for at most 4999 non-airport points, three quads each, but pins
                // are still created past that cap.
                if(pointCounter < 5000)
                {
                    // Three copies are placed: one at the point and one each 4 units left and
                    // right of it, all pushed 5.5 units back in the waypoint map's local space.
                    waypointMap.AddWayPoint(waypoint.IconId, waypointMap.transform.InverseTransformPoint(planePosition) + Vector3.back *5.5f, uvCorrection, size);                
                    waypointMap.AddWayPoint(waypoint.IconId, waypointMap.transform.InverseTransformPoint(Vector3.right *4f + planePosition) + Vector3.back * 5.5f, uvCorrection, size);
                    waypointMap.AddWayPoint(waypoint.IconId, waypointMap.transform.InverseTransformPoint(Vector3.left *4f + planePosition) + Vector3.back * 5.5f, uvCorrection, size);
                }

                // The plan index in the id keeps repeated idents at different positions apart.
                // IndexOf returns the first match, so the same waypoint object appearing twice
                // shares one id.
                string waypointIdent = "ROUTEPOINT" + waypoint.Ident + RW_Main.FlightPlan.Points.IndexOf(waypoint);                
                IEnumerable<MapPin> foundWaypoint = MapManager.ActiveMapManager.Pins.Where(a => a.Id == waypointIdent);
                if (foundWaypoint.Count() == 0)
                {
                    MapManager.ActiveMapManager.Pins.Add(new MapPin(waypointIdent, waypoint.Latitude, waypoint.Longitude, 0, 0.25f, 0, waypoint.Ident, waypoint.Description, "RoutePointWaypoint", 3, MapPin.ForceType.DontMatchColliding));
                }
                else
                {
                    pinToBeDeleted.Remove(foundWaypoint.First());
                }
            }
        }

        waypointMap.BuildMesh();

        foreach (MapPin pin in pinToBeDeleted)
        {
            MapManager.ActiveMapManager.Pins.Remove(pin);
        }

        foreach (MapPin pin in airportWaypoint)
        {
            pin.Force = MapPin.ForceType.DontMatchColliding;
        }

        confirmButton.SetActive(RW_Main.FlightPlan.Targets.Count() > 0);

        mapManager.SendMessage("RouteChanged");
        // TotalDistance is multiplied by 0.54 and formatted with the app culture; for example,
        // 1234.5 gives 666.63, shown as '666.6 nm'.
        LblTotalDistance.text = string.Format(Master.AppCulture, "{0:#,##0.0} nm", RW_Main.FlightPlan.TotalDistance * 0.54f);
    }

    public void Home()
    {   
        // Reloads the stored user plan before leaving, without saving.
        RW_Main.UserFlightPlan.LoadData();
        MenuMaster.instance.LoadView("FlightSimulator");
    }

    public void Reset()
    {
        pinSelector.Force = MapPin.ForceType.ForceHide;
        MapManager.ActiveMapManager.RefreshPin(pinSelector, pinSelector.Coordinate);        
        airportPopup.Hide();
        RW_Main.FlightPlan.Reset();
        BuildRoute();
    }

    public void Confirm()
    {
        // Targets.First() needs at least one target, and BuildRoute activates the confirm button
        // only when the plan has targets.
        Master.CurrentAirport = RW_Main.FlightPlan.Targets.First().Ident;
        RW_Main.UserFlightPlan.SaveData();
        MenuMaster.instance.LoadView("FlightSimulator");
        
    }
}
