/*
 * Lowers timer by each frame's delta time and destroys its own object once it falls below zero.
 */
using UnityEngine;

public class DestroyMeAfter : MonoBehaviour
{

    public float timer = 1f;

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer < 0)
            Destroy(gameObject);
    }
}
