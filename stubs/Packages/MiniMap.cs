// Stand-in for the outside minimap package: the target it follows and the marks it hides. Nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool isHidden;

    public void HideItem() { isHidden = true; }
}
