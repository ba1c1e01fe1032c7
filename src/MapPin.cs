using UnityEngine;

/// <summary>A pin on the world map: a city, an airport, the selection or a point of the route.</summary>
public class MapPin
{
    public const string CITY_ID_PREFIX = "CITY_";

    public enum ForceType { None, ForceHide, ShowAlways, DontMatchColliding }

    public string Id;
    /// <summary>Latitude and longitude.</summary>
    public Vector2 Coordinate;
    public string Label;
    public string Description;
    public string ResourceName;
    public ForceType Force;
    public RW_Airport Airport;
    public bool Visible;

    public MapPin(string id, float latitude, float longitude, float orientation, float size, int rotation, string label, string description, string resourceName, int layer, ForceType force, int group = 0, RW_Airport airport = null)
    {
        Id = id;
        Coordinate = new Vector2(latitude, longitude);
        Label = label;
        Description = description;
        ResourceName = resourceName;
        Force = force;
        Airport = airport;
        Visible = force != ForceType.ForceHide;
    }
}
