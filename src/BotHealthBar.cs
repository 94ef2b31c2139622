/*
 * Shows a bot's health as a two-part bar that faces the camera. Start fills any unassigned
 * references from the parent BotController, the main camera and a child Renderer. Update rescales
 * both parts and copies the camera's rotation, but only while the bar is visible.
 */
using UnityEngine;

public class BotHealthBar : MonoBehaviour {
	public BotController bot;
	public Transform cameraTransform;
	public Renderer barRenderer;
	public Transform barIndicatorTransform;
	public Transform barBackTransform;
	public float percent;

	void Start () {
		if(bot == null) {
			bot = GetComponentInParent<BotController>();
		}
		if(cameraTransform == null) {
			cameraTransform = Camera.main.transform;
		}
		if(barRenderer == null) {
			barRenderer = GetComponentInChildren<Renderer>();
		}
	}
	
	void Update () {
		if(barRenderer.isVisible) {
			// With 30 of 120 health, percent is 0.25, so the indicator gets x scale 0.25 and the
			// back part 0.75.
			percent = bot.HealthCurrent/bot.HealthMax;
			barIndicatorTransform.localScale = new Vector3(percent, barIndicatorTransform.localScale.y, barIndicatorTransform.localScale.z);
			barBackTransform.localScale = new Vector3(1f - percent, barBackTransform.localScale.y, barBackTransform.localScale.z);
			transform.rotation = cameraTransform.rotation;
		}
	}
}
