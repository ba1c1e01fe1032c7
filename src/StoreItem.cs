/// <summary>
/// A store entry with its content details. Purchased is true when PurchasedItems holds
/// PRODUCT_BASE_STRING followed by the Id, and false when that list is null. It is checked when the
/// entry is built and again on each refresh.
/// </summary>
public class StoreItem
{
    public string Id;
    public string Type;
    public bool IsAssetBundle;
    public string AppVersion;
    public string ResourceName;
    public string[] Aircrafts;
    /// <summary>The items that this bundle sells too.</summary>
    public string[] Includes;
    public bool Purchased;

    public StoreItem(string id, string type, bool isAssetBundle, string appVersion, string resourceName, string[] aircrafts, string[] includes = null)
    {
        Id = id;
        Type = type;
        IsAssetBundle = isAssetBundle;
        AppVersion = appVersion;
        ResourceName = resourceName;
        Aircrafts = aircrafts;
        // A null includes becomes an empty array, so bundle checks such as isProductPurchased can
        // call Any on it without a null test.
        Includes = includes ?? new string[0];
        RefreshDownloadableContentState();
    }

    public void RefreshDownloadableContentState()
    {
        Purchased = Master.PurchasedItems != null && Master.PurchasedItems.Contains(Master.PRODUCT_BASE_STRING + Id);
    }
}
