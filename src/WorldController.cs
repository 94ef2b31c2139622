/*
 * Keeps a 3×3 ring of WorldPart tiles, GRID_SIZE units apart, around the player's tile. On the
 * first run each tile generates random islands and saves them to PlayerPrefs; later runs load them
 * instead. When the player enters a neighbour tile, PlayerMovedTo shifts every tile's offset.
 * Tiles that fall out of range are moved three cells across and regenerated. After a delay,
 * colliders are enabled on every tile except the centre one. GetRandomItem picks resource indices
 * weighted by each entry's p.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldController : MonoBehaviour {
    private static WorldController _instance;
    /// <summary>
    /// Finds the scene instance on first access and caches it.
    /// </summary>
    public static WorldController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WorldController>();
            }
            return _instance;
        }
    }
    [Header("References")]
    public GameObject water;

    [Header("References/parts")]
    public List<WorldPart> parts;

    [Header("References/prefabs")]
    public GameObject[] islands;
    public Resource[] resources;
    public Resource[] floatingResources;
    public GameObject worldPart;

    private const float GRID_SIZE = 400;
    
    /// <summary>
    /// Cached sum of all resource weights. Zero means not yet computed, so a true total of zero is
    /// recomputed on every read.
    /// </summary>
    private float _resourcePSum;
    private float resourcePSum {
        get
        {            
            if (_resourcePSum == 0)
            {                
                _resourcePSum = 0;
                for (int i = 0; i < resources.Length; i++)
                {
                    _resourcePSum += resources[i].p;
                }
            }
            return _resourcePSum;
        }
    }

    public int GetRandomItem() {
        // With weights 1 and 3, ln lies in [0,4): ln 0.5 picks index 0 because the sum 1 exceeds
        // it, and ln 2 picks index 1 at sum 4. It returns 0 if no running sum exceeds ln.
        float ln = Random.Range(0.0f, resourcePSum);
        float sum = 0;
        for (int i = 0; i < resources.Length; i++)
        {
            sum += resources[i].p;
            if (sum > ln)
            {
                return i;
            }
        }
        return 0;
    }
    
    [System.Serializable]
    public class Resource
    {
        public string name;
        public GameObject prefab;
        public float p;
    }

    public void SaveParts()
    {
        foreach (WorldPart part in parts)
        {
            part.Saving();
        }
    }

    public void PlayerMovedTo(int dx, int dy)
    {
        print(dx + " " + dy);
        Vector3 pos = GameController.Instance.pltr.position;
        pos.y = 0;
        water.transform.position = pos;
        for (int i = 0; i < parts.Count; i++)
        {
            WorldPart part = parts[i];
            // Offsets are relative to the player's tile, so a move of (dx, dy) shifts each part by
            // the opposite amount.
            part.dx -= dx;
            part.dy -= dy;
            // A part two cells away has left the ring. For a move of +1, a part at -1 becomes -2
            // and then +1 after adding three, which places it on the new far edge. Only the axis
            // it left by shifts.
            if (Mathf.Abs(part.dx) >= 2 || Mathf.Abs(part.dy) >= 2)
            {
                part.Clean();
                int sx = Mathf.Abs(part.dx) >= 2 ? dx * 3 : 0, sy = Mathf.Abs(part.dy) >= 2 ? dy * 3 : 0;
                part.transform.position = new Vector3(Mathf.Floor((part.transform.position.x + 25f) / GRID_SIZE + sx) * GRID_SIZE, 0, Mathf.Floor((part.transform.position.z + 25f) / GRID_SIZE + sy) * GRID_SIZE);
                part.dx += sx;
                part.dy += sy;
                part.Generate();
            }
        }
        StartCoroutine(LateColliders());
    }

    private void CreateWorldPart(int dx, int dy)
    {
        GameObject part = Instantiate(worldPart, transform);
        WorldPart sc = part.GetComponent<WorldPart>();
        sc.dx = dx;
        sc.dy = dy;
        Vector3 pos = GameController.Instance.pltr.position;
        // Snaps to the player's grid cell plus the offset. For example, a player at x 450 with dx
        // -1 gives floor(1.125 - 1) = 0, so x is 0.
        part.transform.position = new Vector3(Mathf.Floor(pos.x / GRID_SIZE + dx) * GRID_SIZE, 0, Mathf.Floor(pos.z / GRID_SIZE + dy) * GRID_SIZE);
        parts.Add(sc);
    }

    void Start()
    {
        parts = new List<WorldPart>();
        CreateWorldPart(-1, -1);
        CreateWorldPart(-1, 0);
        CreateWorldPart(-1, 1);
        CreateWorldPart(0, -1);
        CreateWorldPart(0, 0);
        CreateWorldPart(0, 1);
        CreateWorldPart(1, -1);
        CreateWorldPart(1, 0);
        CreateWorldPart(1, 1);
        
        // The initWorld flag chooses between generating and saving a fresh world, or loading the
        // saved tiles.
        if (PlayerPrefs.GetInt("initWorld") == 0)
        {
            PlayerPrefs.SetInt("initWorld", 1);
            foreach (WorldPart part in parts)
            {
                part.Generate();
                part.Saving();
            }
        }
        else
        {
            foreach (WorldPart part in parts)
            {
                part.Loading();
            }
        }
        StartCoroutine(LateColliders());
    }

    IEnumerator LateColliders() {
        yield return new WaitForSeconds(1.5f);
        foreach (WorldPart part in parts)
        {
            // Only neighbour tiles keep their colliders, so entering one fires
            // WorldPart.OnTriggerEnter; the centre tile's collider stays off.
            part.GetComponent<BoxCollider>().enabled = part.dx != 0 || part.dy != 0;
        }        
    }
}
