/*
 * Refreshes a mission tile when it is enabled: it unlocks the tile's button unless PlayerPrefs
 * marks the mission locked, and shows the saved best time or nothing.
 */
using UnityEngine;

public class MissionBox : MonoBehaviour
{
    public UILabel LblTime;
    public UISprite SprLocked;
    public string MissionID;

    void OnEnable()
    {
        // This only unlocks; a stored 1 leaves the lock sprite and the button as they were.
        if (PlayerPrefs.GetInt(string.Format("locked_{0}", MissionID), 0) != 1)
        {           
            SprLocked.enabled = false;
            GetComponentInChildren<UIButton>().isEnabled = true;
        }

        float record = PlayerPrefs.GetFloat(string.Format("time_{0}", MissionID), 0);
        // A missing or zero saved time clears the label.
        if (record > 0)
        {
            LblTime.text = string.Format("TIME: {0}", Master.FormatTime(record));
        }
        else
        {
            LblTime.text = string.Empty;
        }
    }
}
