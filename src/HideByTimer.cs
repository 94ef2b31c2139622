/*
 * Counts down from timer, then either destroys or deactivates the object, optionally in unscaled
 * time so it keeps running while the game is paused.
 */
using UnityEngine;

public class HideByTimer : MonoBehaviour
{
    private float t;
    public float timer = 1;
    public bool isDestroy = false;
    public bool isUnscaledDeltaTime = false;

    void Awake()
    {
        t = timer;
    }

    // Update is called once per frame
    void Update()
    {
        if (t > 0)
        {
            if (isUnscaledDeltaTime)
            {
                t -= Time.unscaledDeltaTime;
            }
            else
            {
                t -= Time.deltaTime;
            }

            if (t <= 0)
            {
                // Resetting t before deactivating makes the countdown start over from timer when
                // the object is enabled again, since Awake does not run a second time.
                t = timer;
                if (isDestroy)
                {
                    Destroy(gameObject);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
