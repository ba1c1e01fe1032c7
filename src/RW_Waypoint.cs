/// <summary>A point of the world's navigation data: a navaid or, as RW_Airport, an airport.</summary>
public class RW_Waypoint
{
    public string Ident;
    public string Description;
    public float Latitude;
    public float Longitude;
    public int IconId;

    public virtual bool isAirport
    {
        get { return false; }
    }

    public override string ToString()
    {
        return Ident;
    }
}

public class RW_Airport : RW_Waypoint
{
    public float Orientation;

    public string Name
    {
        get { return Description; }
    }

    public override bool isAirport
    {
        get { return true; }
    }
}

public class RW_City
{
    public string Name;
    public float Latitude;
    public float Longitude;
}
