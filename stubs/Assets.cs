// Stand-ins for two store assets the game's scripts name: RCC_CarControllerV3 (vehicle physics; the
// boat's speed) and bl_MiniMapItem (minimap marker; nothing of it is called).
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
}

public class bl_MiniMapItem : MonoBehaviour
{
}
