/*
 * Holds an object at its starting position and rotation on each axis that its Rigidbody freezes,
 * by overwriting the transform every frame. Start records the starting pose and derives the lock
 * flags from the Rigidbody constraints, replacing any inspector values. Update copies the recorded
 * value back into each locked Euler angle and world position component.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class FreezeRigidbodyKostil : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 startRotation;

    public bool lockRotX;
    public bool lockRotY;
    public bool lockRotZ;

    public bool lockPosX;
    public bool lockPosY;
    public bool lockPosZ;

    void Start()
    {
        startRotation = transform.eulerAngles;
        startPosition = transform.position;

        Rigidbody rb = GetComponent<Rigidbody>();

        // A flag is set only when its constraint bit is in the mask; for example, FreezeRotation
        // sets all three rotation flags.
        lockRotX = (rb.constraints & RigidbodyConstraints.FreezeRotationX) == RigidbodyConstraints.FreezeRotationX;
        lockRotY = (rb.constraints & RigidbodyConstraints.FreezeRotationY) == RigidbodyConstraints.FreezeRotationY;
        lockRotZ = (rb.constraints & RigidbodyConstraints.FreezeRotationZ) == RigidbodyConstraints.FreezeRotationZ;

        lockPosX = (rb.constraints & RigidbodyConstraints.FreezePositionX) == RigidbodyConstraints.FreezePositionX;
        lockPosY = (rb.constraints & RigidbodyConstraints.FreezePositionY) == RigidbodyConstraints.FreezePositionY;
        lockPosZ = (rb.constraints & RigidbodyConstraints.FreezePositionZ) == RigidbodyConstraints.FreezePositionZ;
    }

    void Update()
    {
        Vector3 realRotation = transform.eulerAngles;
        if (lockRotX)
        {
            realRotation.x = startRotation.x;
        }
        if (lockRotY)
        {
            realRotation.y = startRotation.y;
        }
        if (lockRotZ)
        {
            realRotation.z = startRotation.z;
        }

        // The whole Euler vector is written back, so unlocked axes are re-set from the values read
        // this frame.
        transform.eulerAngles = realRotation;

        Vector3 realPosition = transform.position;
        if (lockPosX)
        {
            realPosition.x = startPosition.x;
        }
        if (lockPosY)
        {
            realPosition.y = startPosition.y;
        }
        if (lockPosZ)
        {
            realPosition.z = startPosition.z;
        }

        transform.position = realPosition;
    }
}
