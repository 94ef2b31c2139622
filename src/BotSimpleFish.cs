/*
 * Moves a simple fish along its local X axis. About every sixth frame it checks its distance from
 * where it started, and turns it back once each time it passes the range limit.
 */
using UnityEngine;

public class BotSimpleFish : MonoBehaviour
{
    private const int STEPS_DELAY = 5;

    public float maxDistanceFromStartPoint = 40f;
    public float speed = 1f;
    
    private int k = 0;

    private Vector3 startPoint;
    private Vector3 direction;
    private float distanceFromStartPoint;
    private bool isFar;

    // Use this for initialization
    void Start()
    {
        startPoint = transform.position;
        direction = Vector3.forward;
        direction = Vector3.right;
        speed = 1f;
        maxDistanceFromStartPoint = 8f;
    }

    // Update is called once per frame
    void Update()
    {
        k++;
        // k counts to 6 before each distance check, so the check runs on roughly one frame in six.
        if (k > STEPS_DELAY)
        {
            k = 0;

            distanceFromStartPoint = (transform.position - startPoint).magnitude;

            if (distanceFromStartPoint < maxDistanceFromStartPoint)
            {
                isFar = false;
            }
            else
            {
                // isFar makes the turn of 160 to 199 degrees happen once per exit, until the fish
                // comes back within range.
                if (!isFar)
                {
                    transform.Rotate(Vector3.up, Random.Range(160,200));
                    isFar = true;
                }

            }
        }
        // Translate uses local space, so the fish swims along its own rotated right axis.
        transform.Translate(direction * speed * Time.deltaTime);
    }
}
