// Stand-in for the minimap plug-in's item: the arrow that points at Target.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public Transform Target;
}
