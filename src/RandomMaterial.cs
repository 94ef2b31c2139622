/*
 * On start, gives target's skinned mesh renderer one material chosen at random from mats. An empty
 * array leaves the renderer unchanged.
 */
using UnityEngine;

public class RandomMaterial : MonoBehaviour
{
    public Material[] mats;
    // Use this for initialization
    public GameObject target;
    void Start()
    {
        if (mats.Length > 0)
        {
            target.GetComponent<SkinnedMeshRenderer>().material = mats[Random.Range(0, mats.Length)];
        }
    }
}
