/*
 * Places an icon on the map image for every MapaPoint in the scene each time the map is enabled,
 * reusing icons by index across enables. GlobalToMap maps world x and z to map x and y linearly:
 * world x 0 becomes -88, and world x 100 becomes about -142.47.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapPointHolder : MonoBehaviour
{
    public enum MapPointType
    {
        Player,
        Elka,
        Invisible
    }
    /// <summary>
    /// Indexed by MapPointType value, so the order must be Player, Elka, Invisible.
    /// </summary>
    public Sprite[] sprites;
    public GameObject iconPrefab;

    public float cx = -88.0f;
    public float cy = 43.5f;
    public float kx = -0.54473686f;
    public float ky = 0.54210526f;

    List<GameObject> icons;

    private void Awake()
    {
        icons = new List<GameObject>();
    }
    public Vector3 GlobalToMap(Vector3 v)
    {
        return new Vector3((v.x * kx) + cx, (v.z * ky) + cy, 0);
    }

    void OnEnable()
    {
        MapaPoint[] points = FindObjectsOfType<MapaPoint>();
        for (int i = 0; i < points.Length; i++)
        {
            MapaPoint mapP = points[i];
            // The list only grows. A new icon is made when the index reaches the end, and spare
            // icons from earlier enables are left as they were.
            if (icons.Count == i)
            {
                GameObject icon = Instantiate(iconPrefab);
                icon.transform.SetParent(transform);
                icons.Add(icon);
            }
            icons[i].GetComponent<UnityEngine.UI.Image>().sprite = sprites[(int)mapP.type];
            icons[i].transform.localPosition = GlobalToMap(mapP.transform.position);
            if (mapP.type == MapPointType.Player)
            {
                // The player icon turns by the negative of the player's yaw. Other icons get a
                // fixed 180° flip on x.
                icons[i].transform.localEulerAngles = new Vector3(0, 0, -mapP.transform.localEulerAngles.y);
            }
            else
            {
                icons[i].transform.localEulerAngles = new Vector3(180, 0, 0);
            }
        }
    }
}
