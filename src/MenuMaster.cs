/*
 * Switches among the views that are children of its object, keeping one active at a time. LoadView
 * hides the current view, finds the named one, shows it and calls its InitView. Start opens
 * Master.ActiveMenu once and clears it, or else opens the first child. Awake sets the static
 * instance through which other code reaches it.
 */
using UnityEngine;

public class MenuMaster : MonoBehaviour
{
    public static MenuMaster instance;
    public MenuView ActiveView;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // A menu asked for before the scene was loaded opens first, once.
        if (!string.IsNullOrEmpty(Master.ActiveMenu))
        {
            string menu = Master.ActiveMenu;
            Master.ActiveMenu = string.Empty;
            LoadView(menu);
        }
        else
        {
            LoadView(transform.GetChild(0).name);
        }
    }

    public void LoadView(string name)
    {
        if (ActiveView != null)
        {
            ActiveView.gameObject.SetActive(false);
        }
        ActiveView = Master.FindInChildrens(transform, name).GetComponent<MenuView>();
        ActiveView.gameObject.SetActive(true);
        ActiveView.InitView();
    }

    public static void PlaySceneLevel(string name)
    {
        Application.LoadLevel(name);
    }
}
