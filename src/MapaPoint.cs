/*
 * Marks a scene object for MapPointHolder to show on the map, with a type that picks its icon
 * sprite.
 */
using UnityEngine;

public class MapaPoint : MonoBehaviour
{
    public MapPointHolder.MapPointType type;
}
