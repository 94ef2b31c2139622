/*
 * Spawns one resource prefab at each point, picked from WorldController's table by the matching
 * index in resources, which needs at least as many entries as points.
 */
using UnityEngine;

public class Island : MonoBehaviour
{
    public Transform[] points;


    [HideInInspector]
    public int[] resources;
    [HideInInspector]
    public int islandIdent;

    public void SpawnResources()
    {
        for (int i = 0; i < points.Length; i++)
        {
            GameObject go = Instantiate(WorldController.Instance.resources[resources[i]].prefab);
            go.transform.SetParent(points[i]);

            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(new Vector3(0f, Random.Range(0, 360), 0));
        }
    }
}
