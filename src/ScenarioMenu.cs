using System.Linq;
using UnityEngine;

/// <summary>A campaign's tab on the campaign screen, locked unless its product is purchased.</summary>
public class ScenarioMenu : MonoBehaviour
{
    public string ScenarioID;
    public UISprite SprLocked;

    public void refreshPurchaseState()
    {
        var campaign = ProductScenarioInformations.getCampaignInformations().First(c => c.ScenarioID == ScenarioID);
        SprLocked.enabled = !ProductScenarioInformations.isProductPurchased(campaign.Product);
    }
}
