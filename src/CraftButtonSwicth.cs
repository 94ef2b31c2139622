/*
 * Marks one craft tab as selected by swapping button sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftButtonSwicth : MonoBehaviour {
	public Image[] buttons_Image;
	public Sprite ActiveImage;
	public Sprite InActiveImage;
	
	
	/// <summary>
	/// The button whose index equals active gets ActiveImage and every other button gets
	/// InActiveImage; a value that matches no index, such as 1.5 or -1, leaves all of them
	/// inactive.
	/// </summary>
	public void OnClick (float active) {
		for (int i = 0; i< buttons_Image.Length; i++) {
			if (active == i) {
				buttons_Image[i].sprite = ActiveImage;
			}else {
				buttons_Image[i].sprite = InActiveImage;
				}
		}
		
	}
}
