public class MenuViewShopAndMore : MenuView
{
    /// <summary>The panel that the shop opens on.</summary>
    public static int TargetPanel;
}
