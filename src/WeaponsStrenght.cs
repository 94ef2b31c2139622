/*
 * Tracks wear of the held weapon and breaks it after a delay. Breaking subtracts a cost from
 * Durability, and reaching zero starts a one-second countdown that Update runs down before
 * BreakWeapon equips fists and consumes the item. Update also redraws the durability readout every
 * frame.
 */
using UnityEngine;

public class WeaponsStrenght : MonoBehaviour {

	private static WeaponsStrenght _instance;
	public WeaponController WC;

	public float strenght = 10, strenghtMax = 10;
	bool isBreaking = false;
	float t = 0.0F;
	ItemType brokenWeaponType;
	public ScreenItem screenItem;


	public static WeaponsStrenght Instance
	{
		get{ if(_instance == null){
				if(_instance == null){
					_instance = GameObject.FindObjectOfType(typeof(WeaponsStrenght)) as WeaponsStrenght;
				}
			}
			return _instance;
		}
	}
	public void Start()
	{
		if(WC==null)
		{
			
			WC = GetComponentInParent<WeaponController>();
		}
	}


	public void Breaking(float damage)
	{
		// While a break is pending, further wear is ignored, so one weapon is only broken once.
		if(!isBreaking)
		{
			if(GameController.Instance.weaponController.currentWeaponType != ItemType.Fists)
			{
				Weapon weapon = WeaponController.Instance.GetCurrentWeapon();
				weapon.Durability -= damage; 
				if(weapon.Durability <= 0)
				{
					weapon.isEnchanted = false;
					brokenWeaponType = GameController.Instance.weaponController.currentWeaponType;
					isBreaking = true;
					t = 1.0f; 
				}
			}
		}
	}

	public void UpdateScreenImage()
	{
		if(GameController.Instance.weaponController.currentWeaponType != ItemType.Fists &&
		   GameController.Instance.weaponController.currentWeaponType != ItemType.Bow && 
		    GameController.Instance.weaponController.currentWeaponType != ItemType.FishingPole)
		{
			Weapon weapon = WeaponController.Instance.GetCurrentWeapon();
			// Durability 7.5 of 10 shows "75%" and fills the bar to 0.75; fists, bows and fishing
			// poles show no text and a full bar.
			screenItem.PercentText.text = (100.0f * (weapon.Durability / weapon.DurabilityMax)).ToString() + "%";
			screenItem.FillArea.fillAmount = (weapon.Durability) / weapon.DurabilityMax;
		}else{
			screenItem.PercentText.text = string.Empty;
			screenItem.FillArea.fillAmount = 1.0f;
		}
	}

	private void BreakWeapon(ItemType it)
	{
		Weapon weapon = WeaponController.Instance.GetWeapon(WeaponController.Instance.GetNumber(it));
		// Durability is reset before the item is consumed, so the slot starts full when the item
		// is equipped again.
		weapon.Durability = weapon.DurabilityMax;
		GameController.Instance.Equip(ItemType.Fists);
		GameController.Instance.ConsumeItem(it);
		LootJournal.Instance.AddText(it.ToString() + " is broken", ItemsSetup.Instance.itemsDictionary[it].inventoryItemSprite);
		isBreaking = false;
	}

	public void Update()
	{   
		UpdateScreenImage();
		if(isBreaking)
		{   
			t -= Time.deltaTime;
			
			if( t < 0 )
			{					
				BreakWeapon(brokenWeaponType);
			}
		}
	}

}
