using UnityEngine;

public class WeaponTrigger : MonoBehaviour {
	private WeaponController weaponController;

	void Start () {
		weaponController = GameController.Instance.weaponController;
	}

	public void OnTriggerEnter(Collider other){
		Weapon weapon = weaponController.GetCurrentWeapon();
		if (other.tag == "Animal"){
			
			weaponController.meleeTrigger.enabled = false;
			BotController BC = other.GetComponent<BotController>();
			WeaponsStrenght.Instance.Breaking(weapon.DurabilityOnUse);
			if (BC!=null){
				float damage = Random.Range(weapon.damage/2f, weapon.damage);
	            BC.GetHit(damage);
			}
            weaponController.meleeTrigger.enabled = false;
            weapon.swingDone = true;
		}
		else if (other.tag == "Tree"){
			TreeController VC = other.GetComponentInParent<TreeController>();
			WeaponsStrenght.Instance.Breaking(weapon.DurabilityOnUse);
			float demage = 0;
			if (!VC.isWater){
				float weW = weapon.baseDamage * weapon.ResourcesCoafW;
				float weS = weapon.baseDamage * weapon.ResourcesCoafS;
				demage = VC.ArmorClassW * weW + VC.ArmorClassS * weS;
			}
			VC.ChangeHealth(-demage);
			weaponController.meleeTrigger.enabled = false;
            weapon.swingDone = true;
		}
	}
}
