// Stand-in for the item of a third-party minimap asset; there is no minimap here, only the
// icon's shown state.
using UnityEngine;

/// <summary>
/// A thing marked on the minimap.
/// </summary>
public class bl_MiniMapItem : MonoBehaviour
{
    public bool iconShown = true;

    public void HideItem()
    {
        iconShown = false;
    }
}
