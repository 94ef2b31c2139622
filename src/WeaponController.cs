/*
 * Owns the weapons array for a player or bot and routes input to the selected entry: SetFire
 * latches isFire, Update calls Fire every frame, and each Weapon's canFire gate sets the actual
 * rate. ChangeWeaponTo(ItemType) finds the slot for an item, refreshes Gun and Bow ammo from the
 * backpack, records the choice in playerData and switches through ChangeWeaponTo(int), which swaps
 * active objects and resizes the shared melee trigger. The controller also closes inventory panels
 * and forwards loot trigger contacts to GameController.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class WeaponController : MonoBehaviour {

	private static WeaponController _instance;

	public GameController gameController;

	public GameObject inventoryPanel;
	public GameObject playingPanel;
	public GameObject BoxPanel;

	public Animator cameraAnimator;

	public bool isAttacking = false;
	public bool isBot = false;

	public Weapon[] weapons;
	public int defaultWeaponId = 0;

	public Transform arm;
	public Transform armRotator;

	public int currentWeaponId = 0;
	public ItemType currentWeaponType = ItemType.Fists;
	public bool isFire = false;

	public GameObject fireFlare = null;

	public Collider meleeTrigger;

	public static WeaponController Instance { 
		get { if ((_instance==null)) _instance = GameObject.FindObjectOfType(typeof(WeaponController)) as WeaponController; return _instance; } 
	}
	
	void Awake () {
		// Player weapon objects start hidden; Start then shows the default one.
		if (!isBot)
		foreach(Weapon w in weapons){
			if (w.weaponObject!=null){
				w.weaponObject.SetActive(false);
			}
		}
	}

	void Start () {
		if (!isBot){
			fireFlare = GameObject.Find("GlobalFire");
			fireFlare.SetActive(false);
			// Whichever weapon sits at index 4 becomes the flare weapon, so array order in the
			// scene matters; GlobalFire must exist in the scene.
			weapons[4].isFlare = true;
			ChangeWeaponTo(defaultWeaponId);
		}
	}

	void Update() {
		if (isFire){
			Fire();
		}
	}

	public Weapon GetCurrentWeapon() {
		return GetWeapon(currentWeaponId);
	}

	public Weapon GetWeapon(int id) {
		return weapons[id];
	}

	public void SetFire(bool on){
		isFire = on;
		// Releasing fire is what shoots a drawn bow or reels in a cast rod.
		if (!on)
			weapons[currentWeaponId].ReleaseBow();
	}

	public void Fire () {
		weapons[currentWeaponId].Fire();
	}

// -------  Arm position

	public void ArtTo(Vector3 target){
		// After LookAt the roll is dropped, so the arm keeps only pitch and yaw.
		arm.LookAt(target);		
		float x,y;
		x = arm.rotation.eulerAngles.x;
		y = arm.rotation.eulerAngles.y;
		arm.rotation = Quaternion.Euler(new Vector3(x,y,0));
	}

	public void SwitchMeleeTrigger(bool on){
		meleeTrigger.enabled = on;
	}

	public void ChangeWeaponTo(ItemType type){
		// The array length marks not-found: if no slot holds this item type, nothing below runs
		// and the current weapon stays.
		int weaponNumber = weapons.Count();


		for (int i= 0; i<weapons.Count(); i++){
			if (weapons[i].itemType == type){
				weaponNumber = i;
				break;
			}
		}


		if (weaponNumber < weapons.Count()){
		ItemStats itemstats = ItemsSetup.Instance.itemsDictionary[type];
		


		// Only Gun and Bow slots carry ammo, so only they refresh the reserve and show the weapon
		// stats panel.
		if (weapons[weaponNumber].weaponType.ToString() == "Gun" || weapons[weaponNumber].weaponType.ToString() == "Bow")
		{ 
				SetBullet(itemstats.bullettype, weaponNumber); 
			GameController.Instance.playerData.WeaponStats.enabled = true;
		}
		else{
			GameController.Instance.playerData.WeaponStats.enabled = false;
		}
		
			Settype(type);
		
		SetNumber(weaponNumber);
		

			ChangeWeaponTo(weaponNumber);
			currentWeaponType = type;
		}
	}

	public void UpdateBullet() {
		for (int i= 0; i<weapons.Count(); i++){
			if (weapons[i].weaponType.ToString() == "Gun" || weapons[i].weaponType.ToString() == "Bow")
			{
				
				ItemStats itemstats = ItemsSetup.Instance.itemsDictionary[weapons[i].itemType];
				SetBullet(itemstats.bullettype, i);
			}
		}
	}


	public int GetNumber(ItemType type){
		for (int i= 0; i<weapons.Count(); i++){
			if (weapons[i].itemType == type)
			{return i;}
		}
		// -1 when no slot matches; GetWeapon indexes the array directly, so callers need a found
		// index.
		return -1;
	}

	public void SetBullet(ItemType type, int i){

		// bulletsMag mirrors the backpack count, 0 when absent; an empty magazine is then refilled
		// at once, so 5 arrows and an empty bow give a full magazine and bulletsMag 4.
		if(InventoryBackpack.Instance.itemsDictionary.ContainsKey(type))
		{ weapons[i].bulletsMag = InventoryBackpack.Instance.itemsDictionary[type].count; }
		else 
			{ weapons[i].bulletsMag = 0; }
		if (weapons[i].bulletsInMag == 0)
		{
			weapons[i].WeaponRechargeNow();
		}
	}

	public void SetNumber(int i){
		GameController.Instance.playerData.numberofweapon = i;
	}

	public void Settype(ItemType type){
		GameController.Instance.playerData.typeofitem = type;
	}

	public void ChangeWeaponTo(int id){
		MagicWeaponParticles.Instance.ChangeWeaponTo(weapons[id]);
		// The old weapon is switched off before the new one on, so reselecting the current id
		// still replays the change animation.
		weapons[currentWeaponId].SetActive(false);
		weapons[id].SetActive(true);
		
		if (weapons[id].weaponType == WeaponType.Melee){
			BoxCollider bc = meleeTrigger as BoxCollider;
			// The box is stretched forward to attackDistance and starts half a unit behind its
			// origin: attackDistance 3 gives depth 3 and centre 1, spanning -0.5 to 2.5.
			Vector3 v = new Vector3(bc.size.x,bc.size.y, weapons[id].attackDistance);
			bc.size = v;
			v.Set(0,0,(weapons[id].attackDistance-1)/2);
			bc.center = v;
			
		}
		
		currentWeaponId = id;

		if (!isBot) CloseInventory();
	}

	// ------------------ Inventory

	public void CloseInventory() {
		// Either open panel is closed and the game unpaused.
		if (inventoryPanel.activeSelf==true){
			playingPanel.SetActive(true);
			inventoryPanel.SetActive(false);
			gameController.SetPause(false);
		}
		if (BoxPanel.activeSelf==true){
			playingPanel.SetActive(true);
			BoxPanel.SetActive(false);
			gameController.SetPause(false);
		}
	}

	public void ChangeWeaponToZERO(){
		for (int i=0; i<weapons.Length; i++){
			weapons[i].SetActive(false);
		}
	}
	
	
	public void OnTriggerEnter (Collider other) {
		if (other.tag == "Animal"){
		}
		else if (other.tag == "Loot"){
			gameController.ProcessLoot(other, true);
		}
		if(other.tag == "Tree")
		{
			// Hitting a tree mutes weapon 0's audio for 0.8 seconds until returnFistSound restores
			// it.
			weapons[0].GetComponent<AudioSource>().volume = 0;
			StartCoroutine (returnFistSound());
		}
	}
	
	public void OnTriggerExit (Collider other) {
		if (other.tag == "Loot"){
			gameController.ProcessLoot(other, false);
		}
	}

	IEnumerator returnFistSound() {
		yield return new WaitForSeconds(0.8f);
		weapons[0].GetComponent<AudioSource>().volume = 1;
	}

}
