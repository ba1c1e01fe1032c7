using UnityEngine;

/// <summary>The results screen's map: the scenario and the airport of the play.</summary>
public class MenuMapManager : MonoBehaviour
{
    public UILabel LblAirport;

    public void initFromAirport(string scenario, string airport, bool animated)
    {
        RW_Airport a = RW_Main.getAirport(airport);
        LblAirport.text = string.Format("{0}: {1} {2}", scenario, airport, a != null ? a.Name : string.Empty);
    }
}
