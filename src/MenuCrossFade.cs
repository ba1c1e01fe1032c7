using UnityEngine;

public class MenuCrossFade : MonoBehaviour
{
    /// <summary>Fades out and in; at the middle, while nothing shows, the view swaps its panels.</summary>
    public void CrossFade()
    {
        SendMessageUpwards("CrossFadeMiddle");
    }
}
