/*
 * Cycles a Text component through the texts array, moving to the next entry every delta seconds
 * and wrapping back to the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnim : MonoBehaviour {

	public float delta = 0.5f;
	public string[] texts;
	float nextTime;
	int i;
	Text txt;

	void Awake() {
		txt = GetComponent<Text> ();
		txt.text = texts [i];
		nextTime = Time.unscaledTime + delta;
	}
	
	void Update () {
		// Unscaled time keeps the caption changing even while Time.timeScale is zero.
		if (nextTime < Time.unscaledTime) {
			i = (i + 1) % texts.Length;
			txt.text = texts [i];
			nextTime = Time.unscaledTime + delta;
		}
	}
}
