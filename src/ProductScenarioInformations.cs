using System.Linq;

/// <summary>A campaign: its scenario, the product that sells it and its missions.</summary>
public class ProductScenarioInformations
{
    public const string PRODUCT6_7_8_9 = "product6_7_8_9";
    static ProductScenarioInformations[] campaigns;

    public string ScenarioID;
    public int Product;
    public MissionSummary[] Missions;

    public static ProductScenarioInformations[] getCampaignInformations()
    {
        if (campaigns == null)
        {
            campaigns = GameData.Rows("campaigns").Select((r, i) => new ProductScenarioInformations
            {
                ScenarioID = r[0],
                Product = int.Parse(r[1]),
                Missions = r.Skip(2).Select((m, n) => new MissionSummary(m.Split(':')[0], m.Split(':')[1], i, n)).ToArray()
            }).ToArray();
        }
        return campaigns;
    }

    /// <summary>Whether a purchased item, itself or through a bundle, sells scenario or product n.</summary>
    public static bool isProductPurchased(int n)
    {
        string[] names = { "scenario" + n, "product" + n };
        return Master.StoreItems.Any(i => Master.PurchasedItems.Contains(Master.PRODUCT_BASE_STRING + i.Id)
            && (names.Contains(i.Id) || i.Includes.Any(names.Contains)));
    }
}
