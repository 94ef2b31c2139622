/*
 * Draws a coloured line from this object to tr in the scene view whenever tr is set.
 */
using UnityEngine;

public class LineTo : MonoBehaviour {
	public Transform tr;
	public Color color;
	
	void OnDrawGizmos() {
		if (tr)
			Debug.DrawLine(transform.position, tr.position, color);
	}	
}
