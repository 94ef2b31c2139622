/*
 * Turns this transform toward a target every frame and shows camPointer only while a target is
 * set.
 */
using UnityEngine;

public class Pointer : MonoBehaviour
{
    public GameObject camPointer;
    Transform target;
    bool isActive = false;

    public void Clear()
    {
        SetTarget(null);
    }

    public void SetTarget(Transform tr)
    {
        target = tr;
        // A null target deactivates both the Update logic and camPointer.
        isActive = target != null;
        camPointer.SetActive(isActive);
    }
    void Update()
    {
        if (isActive)
        {
            transform.LookAt(target.transform);
            var rot = transform.localRotation.eulerAngles;
            // Keeps the heading from LookAt but forces the x angle to 90°.
            rot.x = 90;
            transform.localRotation = Quaternion.Euler(rot);
        }
    }
}
