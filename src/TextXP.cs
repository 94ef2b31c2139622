/*
 * Shows the player's experience as "current/next" text and as a bar filled by progress within the
 * current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextXP : MonoBehaviour {
	private Text txt;
	private GameController gc;

	public Image ind;
	
	void Awake () {
		gc = GameController.Instance;
		txt = GetComponent<Text>();	
	}
	
	void Update () {
		// The cast makes the division floating-point: with previous threshold 100, next 200 and XP
		// 150, the bar is (150-100)/(200-100) = 0.5.
		ind.fillAmount = (float) (gc.playerXP - gc.playerXPtogetLVLprev) / (gc.playerXPtogetLVL - gc.playerXPtogetLVLprev);
		txt.text = gc.playerXP.ToString() + "/" + gc.playerXPtogetLVL.ToString();
	}
}
