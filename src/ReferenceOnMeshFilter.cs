/*
 * Mesh and offsets that Creator copies onto its preview.
 */
using UnityEngine;

public class ReferenceOnMeshFilter : MonoBehaviour {

    public MeshFilter Mesh;

    public Vector3 offsetPosition;
    public Vector3 offsetRotation;
    public Vector3 offsetScale;
}
