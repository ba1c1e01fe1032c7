using System.Collections.Generic;
using UnityEngine;

/// <summary>The world map: its pins, the zoom, and clicks that select the nearest airport.</summary>
public class MapManager : MonoBehaviour
{
    /// <summary>Map units for one degree.</summary>
    public const float UnitsPerDegree = 100f;

    public static MapManager ActiveMapManager;
    public List<MapPin> Pins = new List<MapPin>();
    public PinFixedGroupManager pinFixedGroupManager;
    public float baseDistanceForClick;
    public float variabileDistanceForClick;
    public float zoom = 1f;
    public Vector2 center;

    void Awake()
    {
        ActiveMapManager = this;
    }

    public void Zoom(float latitude, float longitude, float zoom)
    {
        center = new Vector2(latitude, longitude);
        this.zoom = zoom;
    }

    public void ClearPins()
    {
        Pins.Clear();
    }

    public void RefreshPin(MapPin pin, Vector2 coordinate)
    {
        pin.Coordinate = coordinate;
        pin.Visible = pin.Force != MapPin.ForceType.ForceHide;
    }

    public void HidePin(MapPin pin)
    {
        pin.Visible = false;
    }

    public Vector3 CalculateRelativePosition(float latitude, float longitude)
    {
        return new Vector3(longitude * UnitsPerDegree, latitude * UnitsPerDegree, 0);
    }

    void RouteChanged()
    {
        foreach (MapPin pin in Pins)
        {
            RefreshPin(pin, pin.Coordinate);
        }
    }

    /// <summary>A click at a position of the map selects the nearest airport within the click distance, which grows with the zoom.</summary>
    public void Click(Vector3 position)
    {
        MapPin nearest = null;
        float distance = baseDistanceForClick + variabileDistanceForClick * zoom;
        foreach (MapPin pin in Pins)
        {
            float d = (CalculateRelativePosition(pin.Coordinate.x, pin.Coordinate.y) - position).magnitude;
            if (pin.Airport != null && d <= distance)
            {
                nearest = pin;
                distance = d;
            }
        }
        if (nearest != null)
        {
            SendMessageUpwards("MapSelectionChanged", nearest);
        }
    }
}
