/*
 * Shows the player's level from GameController in this Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLevel : MonoBehaviour {
	private Text txt;
	
	void Awake () {
		txt = GetComponent<Text>();	
	}
	
	void Update () {
		txt.text = GameController.Instance.playerLVL.ToString();
	}
}
