/*
 * On start, activates one child chosen at random. The other children keep their current active
 * state.
 */
using UnityEngine;

public class RandomObject : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (transform.childCount > 0)
        {
            transform.GetChild(Random.Range(0, transform.childCount)).gameObject.SetActive(true);
        }
    }

}
