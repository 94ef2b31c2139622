/*
 * Sets the player's nearFire flag while the player is inside this trigger and clears it on exit.
 */
using UnityEngine;

public class CampfireZone : MonoBehaviour {
    public float radiationResistance = 10;

    void OnTriggerEnter(Collider coll) {
        if (coll.tag == "Player") {
            GameController.Instance.playerData.nearFire = true;
        }
    }

    void OnTriggerExit(Collider coll) {
        if (coll.tag == "Player") {
            GameController.Instance.playerData.nearFire = false;
        }
    }
}
