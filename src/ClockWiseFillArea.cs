/*
 * Shows a radial progress fill while the current weapon is a fishing pole with a running fish
 * timer, and hides it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockWiseFillArea : MonoBehaviour {

    public Image fillArea;
    public GameObject parent;
    private WeaponController wc;
    private void Start() {
        wc = GameController.Instance.weaponController;
    }

	void Update () {
        if(wc.currentWeaponType == ItemType.FishingPole) {
            if (wc.weapons[wc.currentWeaponId].fishTimer > 0f) {
                parent.SetActive(true);
                // The fill grows as fishTimer counts down: with fishTime 10 and fishTimer 4 it is
                // (10-4)/10 = 0.6.
                fillArea.fillAmount = (wc.weapons[wc.currentWeaponId].fishTime - wc.weapons[wc.currentWeaponId].fishTimer) / wc.weapons[wc.currentWeaponId].fishTime;
            } else {
                parent.SetActive(false);
            }
        } else {
            parent.SetActive(false);
        }
	}
	
}
