/*
 * Pins the scrollbar handle size to zero in LateUpdate, after the frame's Update calls have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollSizeChange : MonoBehaviour {
	Scrollbar scroll;
	
	// Use this for initialization
	void Start () {
		scroll = GetComponent<Scrollbar>();
	}
	
	void LateUpdate() {
		scroll.size = 0f;
	}
}
