/*
 * Makes this zone's recipe list the player's current one on entry, pausing play and opening the
 * inventory panel. The list goes back to RecipeList.Main on exit.
 */
using UnityEngine;

public class CraftArea : MonoBehaviour {
    public RecipeList recList;

    //set current crafts area and switch
    void OnTriggerEnter(Collider col) {
        if (col.CompareTag("Player")) {
            GameController.Instance.playerData.recList = recList;
            GameController.Instance.SetPause(true);
            GameController.Instance.plaingpanel.SetActive(false);
            GameController.Instance.inventorypanel.SetActive(true);
        }
    }

    void OnTriggerExit(Collider col) {
        if (col.CompareTag("Player")) {
            GameController.Instance.playerData.recList = RecipeList.Main;
        }
    }
}
