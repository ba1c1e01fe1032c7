using UnityEngine;

/// <summary>Writes a text into its label; the animation only changes how it appears.</summary>
public class UILabelWriter : MonoBehaviour
{
    public UILabel Label;

    public void setText(string text, bool animated)
    {
        Label.text = text;
    }
}
