// Stand-in for the mini-map kit's item: the icon that marks an object on the mini map.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject icon;

    /// <summary>Removes the item's icon from the mini map.</summary>
    public void DestroyItem()
    {
        if (icon != null)
            Destroy(icon);
    }
}
