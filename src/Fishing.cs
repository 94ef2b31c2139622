/*
 * Reacts to where the fishing rod tip lands. Touching the Water layer disables the tip and starts
 * the rod's fish timer at its full fishTime. Touching anything outside the Water and Player layers
 * disables the tip and hides the loot button.
 */
using UnityEngine;

public class Fishing : MonoBehaviour
{
    public Weapon fishingRodWeapon;
    public Collider tipCollider;
    public string waterLayerName = "Water";

    private void Start()
    {
        if(tipCollider == null)
        {
            tipCollider = GetComponent<Collider>();
        }
        // The tip starts disabled, so it reports no contacts until something enables it.
        tipCollider.enabled = false;
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Fishing tip triggers with " + other.name);
        // Contacts on the Player layer match neither branch, so the tip stays enabled.
        if (other.gameObject.layer == LayerMask.NameToLayer(waterLayerName))
        {
            tipCollider.enabled = false;
            fishingRodWeapon.fishTimer = fishingRodWeapon.fishTime;
        } else if (other.gameObject.layer != LayerMask.NameToLayer("Player")) {
            // Prevents endless bubbles after fishing
            tipCollider.enabled = false;
            GameController.Instance.btnLoot.SetActive(false);
        }
    }
}
