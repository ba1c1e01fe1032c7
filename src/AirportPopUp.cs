using UnityEngine;

/// <summary>The world map's popup of the selected airport, whose buttons add it to the route or remove it.</summary>
public class AirportPopUp : MonoBehaviour
{
    public MapPin pin;
    public UILabel LblAirport;

    public void ShowAirport(MapPin pin)
    {
        this.pin = pin;
        LblAirport.text = pin.Label + " " + pin.Description;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
