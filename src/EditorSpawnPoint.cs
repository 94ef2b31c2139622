/*
 * In the scene view, draws a coloured four-unit cross at this point while it has no children.
 */
using UnityEngine;

public class EditorSpawnPoint : MonoBehaviour {
	public Color color;
	
	void OnDrawGizmos() {
        if (transform.childCount == 0)
        {
            Vector3 o = transform.position;
            Debug.DrawLine(o - new Vector3(2, 0, 0), o + new Vector3(2, 0, 0), color);
            Debug.DrawLine(o + new Vector3(0, 0, 2), o - new Vector3(0, 0, 2), color);
        }
	}	
}
