/*
 * Each frame, lays this object flat (x = 90) and turns it by the pointer's yaw minus the main
 * camera's yaw, so it shows the pointer's direction relative to the view. Enabling or disabling
 * this component toggles cameraPointer with it.
 */
using UnityEngine;

public class CameraPointer : MonoBehaviour
{

    public Transform pointer;
    public Transform playerCamera;
    public Transform cameraPointer;
    private Pointer point;
    void OnEnable()
    {
        cameraPointer.gameObject.SetActive(true);
    }
    void OnDisable()
    {
        cameraPointer.gameObject.SetActive(false);
    }
    void Start()
    {
        point = pointer.GetComponent<Pointer>();
        playerCamera = Camera.main.transform;
    }

    void Update()
    {
        Vector3 angles;
        angles = pointer.transform.rotation.eulerAngles;
        angles.y = angles.y - playerCamera.rotation.eulerAngles.y;
        angles.x = 90;
        transform.rotation = Quaternion.Euler(angles);
    }
}
