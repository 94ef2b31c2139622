using UnityEngine;

public class SimpleRotate : MonoBehaviour {
	public float range = 0.035f;
	public float speed = 1f;
	// Update is called once per frame
	void Update () {
		this.transform.Rotate(Mathf.Sin(Time.time*speed)*range*Time.timeScale, 0f, 0f, Space.Self);
	}
}
