// Stand-in for the minimap asset: the map follows m_Target; an item on the map can be removed.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool immediate) => Destroy(this);
}
