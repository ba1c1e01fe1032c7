/*
 * Base of the menu views; InitView runs each time LoadView shows one.
 */
using UnityEngine;

public class MenuView : MonoBehaviour
{
    public virtual void InitView()
    {
    }
}
