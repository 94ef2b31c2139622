/*
 * Handles contacts of the melee trigger that Weapon opens for a swing, applying at most one hit
 * per swing to an animal or tree using the current weapon's damage, coefficients and wear cost.
 */
using UnityEngine;

public class WeaponTrigger : MonoBehaviour {
	private WeaponController weaponController;

	void Start () {
		weaponController = GameController.Instance.weaponController;
	}

	public void OnTriggerEnter(Collider other){
		Weapon weapon = weaponController.GetCurrentWeapon();
		if (other.tag == "Animal"){
			
			// Closing the trigger and setting swingDone ends the swing, so one swing cannot hit
			// twice.
			weaponController.meleeTrigger.enabled = false;
			BotController bot = other.GetComponent<BotController>();
			WeaponsStrenght.Instance.Breaking(weapon.DurabilityOnUse);
			if (bot!=null){
				// Animals take a random amount between half and all of damage.
				float damage = Random.Range(weapon.damage/2f, weapon.damage);
	            bot.GetHit(damage);
			}
            weaponController.meleeTrigger.enabled = false;
            weapon.swingDone = true;
		}
		else if (other.tag == "Tree"){
			TreeController tree = other.GetComponentInParent<TreeController>();
			WeaponsStrenght.Instance.Breaking(weapon.DurabilityOnUse);
			float damage = 0;
			if (!tree.isWater){
				float weW = weapon.baseDamage * weapon.ResourcesCoafW;
				float weS = weapon.baseDamage * weapon.ResourcesCoafS;
				// With baseDamage 10, ResourcesCoafW 0.5, ResourcesCoafS 0.2, ArmorClassW 1 and
				// ArmorClassS 0 this is 5; water trees take 0.
				damage = tree.ArmorClassW * weW + tree.ArmorClassS * weS;
			}
			tree.ChangeHealth(-damage);
			weaponController.meleeTrigger.enabled = false;
            weapon.swingDone = true;
		}
	}
}
