/*
 * One world tile. Its points hold islands and its resources slots hold floating pickups. Generate
 * fills about half the points with randomly rotated islands and random resource lists. Saving
 * writes each point's island index, rotation and resources to PlayerPrefs under keys prefixed by
 * the tile's offset, and Loading rebuilds them from those keys. Clean destroys everything under
 * the points. Entering the trigger reports the tile's offset to WorldController, and Start
 * scatters 6 to 9 floating resources.
 */
using UnityEngine;

public class WorldPart : MonoBehaviour
{
    [Header("Stats")]
    public int dx;
    public int dy;

    [Header("References")]
    public Transform[] points;
    public Transform[] resources;

	public void Clean () {
        for (int i = 0; i < points.Length; i++)
        {
            for (int j = 0; j < points[i].childCount; j++)
            {
                Destroy(points[i].GetChild(j).gameObject);
            }
        }
    }
    public void Saving() {
        // The key prefix comes from the tile's current offset, for example "-1 0", so data is
        // stored by offset and not by world position.
        string k = dx.ToString() + " " + dy.ToString();
        for (int i = 0; i < points.Length; i++)
        {
            Island island = points[i].GetComponentInChildren<Island>();
            if (island)
            {
                PlayerPrefs.SetInt(k + "_isl" + i, island.islandIdent);
                PlayerPrefs.SetInt(k + "_rot" + i, Mathf.RoundToInt(island.transform.localRotation.eulerAngles.y));
                for (int j = 0; j < island.resources.Length; j++)
                {
                    // Writes one key per resource slot; for example, point 2 slot 3 of tile "0 1"
                    // is "0 1_res23".
                    PlayerPrefs.SetInt(k + "_res" + i + j, island.resources[j]);
                }
            }
            else
            {
                // -1 marks an empty point, and Loading skips any index below zero.
                PlayerPrefs.SetInt(k + "_isl" + i, -1);
            }
        }
    }
    public void Loading() {
        string k = dx.ToString() + " " + dy.ToString();
        for (int i = 0; i < points.Length; i++)
        {
            // A missing key defaults to -1, so an unsaved point stays empty.
            int islandId = PlayerPrefs.GetInt(k + "_isl" + i, -1);
            if (islandId >= 0)
            {
                Island island = CreateIsland(islandId, points[i]);
                island.transform.localRotation = Quaternion.Euler(new Vector3(0, PlayerPrefs.GetInt(k + "_rot" + i, 0), 0));
                // The resource count comes from the island's points, not from what was saved;
                // slots with no saved key read as 0.
                island.resources = new int[island.points.Length];
                for (int j = 0; j < island.resources.Length; j++)
                {
                    island.resources[j] = PlayerPrefs.GetInt(k + "_res" + i + j, 0);
                }
                island.SpawnResources();
            }
        }
    }
    public void Generate() {
        int il = WorldController.Instance.islands.Length;
        for (int i = 0; i < points.Length; i++)
        {
            // Each point gets an island with a one-in-two chance, because the integer Random.Range
            // upper bound is exclusive.
            if (Random.Range(0, 2) == 1)
            {
                int isl = Random.Range(0, il);
                Island island = CreateIsland(isl, points[i]);
                island.transform.localRotation = Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0));
                island.resources = new int[island.points.Length];
                for (int j = 0; j < island.resources.Length; j++)
                {
                    island.resources[j] = WorldController.Instance.GetRandomItem();
                }
                island.SpawnResources();
            }
        }
    }
    private Island CreateIsland(int islandIndex, Transform at)
    {
        GameObject islandObj = Instantiate(WorldController.Instance.islands[islandIndex]);
        islandObj.transform.SetParent(at);
        islandObj.transform.localPosition = Vector3.zero;
        // Stores the prefab index so Saving can write it back.
        islandObj.GetComponent<Island>().islandIdent = islandIndex;
        return islandObj.GetComponent<Island>();
    }

    void OnTriggerEnter(Collider col) {
        if (col.tag == "Player")
        {
            print(col.gameObject.name);
            print(GameController.Instance.pltr.position);
            // Reports which neighbour the player entered, as its offset from the centre tile.
            WorldController.Instance.PlayerMovedTo(dx, dy);
        }
    }

    void Start()
    {        
        int cnt = 0,
            iter = 0,
            max = Random.Range(6, 10),
            res = WorldController.Instance.floatingResources.Length;
        // Stops after max placements or 501 tries, so a tile with fewer empty slots than max still
        // ends.
        while (cnt < max && iter <= 500)
        {
            iter++;
            int i = Random.Range(0, resources.Length);
            // Only empty slots get a resource, so a slot never holds two.
            if (resources[i].childCount == 0)
            {
                cnt++;
                GameObject resObj = Instantiate(WorldController.Instance.floatingResources[Random.Range(0, res)].prefab, resources[i]);
                resObj.transform.localPosition = Vector3.zero;
            }
        }
    }
}
