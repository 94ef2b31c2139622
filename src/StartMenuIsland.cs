/*
 * Spawns one random island prefab at this object with a random yaw. It then gives the island three
 * resource indices from WorldController's weighted pick and spawns them.
 */
using UnityEngine;

public class StartMenuIsland : MonoBehaviour {
	void Start () {
        GameObject islandObj = Instantiate(WorldController.Instance.islands[Random.Range(0, WorldController.Instance.islands.Length)]);
        islandObj.transform.SetParent(transform);
        islandObj.transform.localPosition = Vector3.zero;
        islandObj.transform.localRotation = Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0));
        Island island = islandObj.GetComponent<Island>();
        // Exactly three entries are set here, while WorldPart sizes the array to the island's
        // points.
        island.resources = new int[] {
            WorldController.Instance.GetRandomItem(),
            WorldController.Instance.GetRandomItem(),
            WorldController.Instance.GetRandomItem()
        };
        island.SpawnResources();
    }
}
