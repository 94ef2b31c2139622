/*
 * A floor slot listing the meshes that make Creator show it.
 */
using UnityEngine;

public class CreatorMeshPlace : MonoBehaviour {

    public Mesh[] meshes;

    MeshFilter meshFilter;
    MeshRenderer meshRenderer;
    
}
