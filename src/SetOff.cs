/*
 * Names an object that Creator hides during placement and shows once built.
 */
using UnityEngine;

public class SetOff : MonoBehaviour {

    public GameObject setObject;
    public bool isActive;
}
