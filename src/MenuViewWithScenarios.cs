/*
 * Menu view listing scenario menus. InitView refreshes each one's purchase state before the base
 * view initializes, and Home returns to the Home view.
 */
using UnityEngine;

public class MenuViewWithScenarios : MenuView
{
    public ScenarioMenu[] scenariosMenus;
    public UIButtonKeysE btnHome;
    public UIButtonKeysE btnNext;
    public UIButtonKeysE btnPrev;


    public void Home()
    {
        MenuMaster.instance.LoadView("Home");
    }

    public override void InitView()
    {
        foreach (ScenarioMenu scenariosMenu in scenariosMenus)
        {
            scenariosMenu.refreshPurchaseState();
        }
        base.InitView();
    }    
}
