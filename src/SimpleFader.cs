/*
 * Fades an Image from a chosen color to transparent. StartFade sets the color, starting alpha and
 * rate, and Update lowers the alpha each frame until it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleFader : MonoBehaviour {

	public Color color = new Color(1f,1f,1f,1f);
	public float timer = 0f;
	public float speed = 1f;

	private Image img;

	void Awake() {
		img = GetComponent<Image>();
	}

	public void StartFade(Color c, float t = 1f, float sp = 2f) {
		color = c;
		timer = t;
		speed = sp;
	}

	// Update is called once per frame
	void Update () 
	{
		if(timer > 0f) {
			// Alpha equals timer, so the default StartFade (t 1, sp 2) fades out in 0.5 seconds.
			timer -= Time.deltaTime * speed;
			color = new Color(color.r, color.g, color.b, timer);
		}
		else {
			timer = 0f;
			// Once finished, the image is held at fully transparent black every frame.
			color = new Color(0f,0f,0f,0f);
		}
		img.color = color;
	}
}
