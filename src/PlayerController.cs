/*
 * Holds the player's runtime state and end-of-game flow: money loaded from saved preferences, hit
 * and jump effects forwarded to playerData, ammo text for weapon slots, and the crafting objects
 * whose triggers currently overlap the player. Death records analytics and the lives threshold,
 * then calls Lose. Both Win and Lose show the lose screen, hide the joystick and freeze time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
using Tayx.Graphy;

public class PlayerController : MonoBehaviour {
	public AudioSource				getHitSound;
	public bool isActive;
	public int money;
    public Text[] wtxt;
	private WeaponController wc;
	public PlayerData		playerData; 


	public float weight;
	public FirstPersonController fps;
	public bool inboat =false;

	public List<CraftingObject> craftingObjects;

	void Start () {
		isActive = true;
		wc = GetComponent<WeaponController>();

		// Falls back to 300 when no saved value exists.
		money =  PlayerPrefs.HasKey("money") ? PlayerPrefs.GetInt(  "money") : 300;

		fps = this.gameObject.GetComponent<FirstPersonController>();

		craftingObjects = new List<CraftingObject>();

		UpdateScore();
	}

	
	public void GetHit(float damage)
	{
		getHitSound.Play ();
		playerData.ChangeHealth(-damage,true,true,"unknown");
	}

	public void OnJump()
	{
		playerData.ChangeEnergy(-6);
	}


	public void UpdMissionGUI()
	{
	}

	public void  UpdateScore (){
	}

	IEnumerator UpdateWGUIALL(){

		yield return new WaitForSeconds(0.25f);

		// Expects at least seven entries in both wtxt and the weapon list. Each label reads
		// loaded/reserve, so 5 in the magazine with 3 magazines of 30 shows 5/90.
		for(var i=0;i<7;i++){
			wtxt[i].text = wc.weapons[i].bulletsInMag.ToString()+"/"+(wc.weapons[i].bulletsMag*wc.weapons[i].bulletsMagSize).ToString();
		}
	}

	public void UpdateWGUI(){
		Weapon w=wc.GetCurrentWeapon ();
        wtxt[wc.currentWeaponId].text = w.bulletsInMag.ToString()+"/"+(w.bulletsMag*w.bulletsMagSize).ToString();
	}

	void Update(){
		// Runs the periodic checks on every twentieth frame only.
		if(Time.frameCount%20 ==0){
			UpdateMissionGUI();
			WaterSlowUpd();
		}
	}

	public void UpdateMissionGUI()
	{
	}

	public void  Death (string reason){
		isActive = false;

		// Rounds scores down to a multiple of 200 and adds 500, so scores of 650 give 500 + 200*3
		// = 1100.
		GameController.Instance.scoresToNewLife = 500 + 200 *  ((int)(GameController.Instance.scores/200f));

		Debug.LogWarning ("YOU DIE!");	

		GameObject.Find("sndDie").GetComponent<AudioSource>().Play();
		LANRIDORFlurry.Instance.pSetEventKeyVal( "Dead", reason);

		GBNHZshow.Instance.Show("lose");

		Analytics.Flurry.Instance.EndLogEvent("timed-event");

		Lose();
	}


	public void HideGameGUI(){
		GameObject.Find("Game").SetActive(false);
	}

	public void Win(){
		isActive = false;

		Debug.LogWarning ("YOU WIN!");

		GBNHZshow.Instance.Show("win");
		GameController.Instance.ScreenLose.SetActive(true);
		GameController.Instance.HideJOY();
		// A time scale of zero stops time-scaled updates until something resets it.
		Time.timeScale  = 0;
	}

	public void Lose(){
		isActive = false;
		Debug.LogWarning ("YOU LOSE!");

		GameController.Instance.ScreenLose.SetActive(true);

		GameController.Instance.HideJOY();

		Time.timeScale  = 0;
	}

	public void StopAll(){
	}

	public void StartAll(){
	}


	public void WaterSlowUpd(){
	}

	public int GetCraftingObject(ItemType type){

		for(int i=0; i< craftingObjects.Count; i++){
			if(craftingObjects[i].currentType == type) return i;
		}
		// Returns -1 when no overlapping crafting object has that type.
		return -1;
    }
    public void OnTriggerEnter(Collider Coll)
    {
		if(Coll.gameObject.GetComponent<CraftingObject>()){
			craftingObjects.Add(Coll.GetComponent<CraftingObject>());
		}

	}

	public void OnTriggerExit(Collider Coll){


		if(Coll.gameObject.GetComponent<CraftingObject>()){
			// Entering the same object twice adds a second entry, and Remove drops only one
			// occurrence per exit.
			craftingObjects.Remove(Coll.GetComponent<CraftingObject>());
		}

	}
}
