/*
 * On start, gives target's mesh filter one mesh chosen at random from the array. An empty array
 * leaves the mesh unchanged.
 */
using UnityEngine;

public class RandomMesh : MonoBehaviour
{
    public Mesh[] array;
    // Use this for initialization
    public GameObject target;
    void Start()
    {
        if (array.Length > 0)
        {
            target.GetComponent<MeshFilter>().mesh = array[Random.Range(0, array.Length)];
        }
    }
}
