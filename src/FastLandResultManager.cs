using UnityEngine;

/// <summary>The results screen's points of a fast landing.</summary>
public class FastLandResultManager : MonoBehaviour
{
    public UILabel LblPoints;

    public void InitForSuccessLanding()
    {
        LblPoints.text = Localization.Get("fastland_result_success") + " " + Master.currentPlayBox.fastland.lastPoint;
    }
}
