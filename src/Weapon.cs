/*
 * Drives one equipped weapon of a player or bot. Fire and ReleaseBow start the FireAction
 * coroutine, which branches on weaponType, and Update advances the timers that coroutine leaves
 * behind. Guns raycast with random spread and draw rounds from bulletsInMag, reloading through
 * WeaponRecharge from the bulletsMag reserve; melee swings open the owner's melee trigger for
 * swingTime and spend energy. Bows and fishing rods take two presses: the first starts
 * bowPullTimer, Update sets bowIsPulled when it runs out, and the next release shoots the arrow or
 * reels in the line. The canFire flag keeps these actions from overlapping, and isEnchanted
 * doubles damage, durability costs and resource coefficients.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour {

	[Header("Объект оружия")]
	public GameObject weaponObject;

	public bool isBot = false;
	public bool isActive = false;

	private float swingTimer;
	public Animator animator;

	[Header("Анимация")]
	public float swingTime = 1.0f;
	public bool swingDone = true;
	public AnimationType animationType;

	public bool canFire = true;

	[Header("Другое")]
	public bool isEnchanted = false;

	public string weaponName;

	public ItemType itemType;

	[Header("Статы оружия")]
	public int baseDamage;
	public float Durability;
	public float DurabilityMax;
	public float DamageCoaf;

	[SerializeField]
	private float _DurabilityOnUse = 1.0f;
	[SerializeField]
	private float _DurabilityOnCraft = 5.0f;
	[SerializeField]
	private float _ResourcesCoafW;
	[SerializeField]
	private float _ResourcesCoafS;

 	/// <summary>
 	/// Each of these getters doubles its serialized value while isEnchanted is set, so a use cost
 	/// of 1 reads as 2; the stored field keeps its value.
 	/// </summary>
 	public float DurabilityOnUse { get { float t = _DurabilityOnUse; if (isEnchanted) t*=2; return t;}}
 	public float DurabilityOnCraft { get { float t = _DurabilityOnCraft; if (isEnchanted) t*=2; return t;}}
 	public float ResourcesCoafW { get { float t = _ResourcesCoafW; if (isEnchanted) t*=2; return t;}}
 	public float ResourcesCoafS { get { float t = _ResourcesCoafS; if (isEnchanted) t*=2; return t;}}

	[HideInInspector]
	private float _damage;
	/// <summary>
	/// Start stores baseDamage * DamageCoaf here; with 10 and 1.5 that is 15, read back as 30 while
	/// enchanted.
	/// </summary>
	public float damage { get { float t = _damage; if (isEnchanted) t*=2; return t;} set { _damage = value; } }
	public WeaponType weaponType;
	public int weight = 10;
	public float attackDistance = 100f;

	[Header("Настройки стрельбы")]
	public GameObject bulletPrefab;

	public bool isFlare = false;

	/// <summary>
	/// Frames left before the flare marker hides; set to 10 on each flare hit and counted down in
	/// Update.
	/// </summary>
	private int flareLifeTime = 0;
	public float shootAccuracy;
	public int bulletsInMag;

	public int bulletsMag;
	public int bulletsMagSize;
	public float shootDelay;
	public float rechargeDelay;

	[Header("Звуки")]
	public bool hasSound = false;
	public AudioClip soundFire;
	public AudioClip soundRecharge;
	private AudioSource sound;

	[Header("Удочка")]
	public Fishing fishing = null;
	public float fishTime = 20f;
	public bool fishIsCaught = false;
	public float fishingChance = 0.2f;
	public float fishTimer = 0f;
	/// <summary>
	/// Player position written in the previous frame's LateUpdate, used by Update to detect
	/// movement while fishing.
	/// </summary>
	private Vector3 playerLastPosition;

	[Header("Лук")]
	public Transform arrowPlace;
	public Object arrowPrefab;
	public GameObject arrowObject;
	public Arrow arrow;
	public float bowPullTime = 1.0f;
	/// <summary>
	/// Counts down from bowPullTime after a draw or cast; reaching zero sets bowIsPulled.
	/// </summary>
	private float bowPullTimer = 0;
	public bool bowIsPulled = false;

	/////////Граната
	[Header("Граната")]
	public float weaponGranade_force;
	public float weaponGranade_forceH;
	public float weaponGranade_rotation;

	private Rigidbody playerRbody;
	private WeaponController weaponController;
	private PlayerController playerController;


	private void Start(){

		damage = baseDamage * DamageCoaf;

		sound = GetComponent<AudioSource>();
		weaponController = GetComponentInParent<WeaponController>();
		// Only player weapons look up the PlayerController; FireAction handles bots before its
		// melee branch, which reads it.
		if (!isBot){
			if (weaponController!=null)
				playerController = weaponController.GetComponent<PlayerController>();
			if ((weaponType == WeaponType.Bow) && (arrowPrefab==null))
				arrowPrefab = Resources.Load("Prefabs/ArrowPrefab");
			// This lookup relies on playerController having been found above; Update needs this
			// Rigidbody to cancel fishing when the player moves.
			if ((weaponType == WeaponType.FishingRod) && (playerRbody == null))
				playerRbody = playerController.GetComponent<Rigidbody>();
		}
	}

	public void SetActive(bool on){
		if (on){
			isActive = true;
			if (animator!=null){
				animator.SetTrigger("ChangeWeapon");
				// Pose is the animationType enum as a number, set on both the weapon and camera
				// animators so they match; releases later use this value plus one.
				animator.SetFloat("Pose",(int)animationType);
				weaponController.cameraAnimator.SetTrigger("ChangeWeapon");
				weaponController.cameraAnimator.SetFloat("Pose",(int)animationType);
			}
		}
		else{
			isActive = false;
		}
		if (weaponObject!=null)
			weaponObject.SetActive(on);
	}

	public void Fire() {
		// canFire stays false while a shot, swing, reload or draw is in progress, so the per-frame
		// calls from WeaponController.Update do nothing until it is restored.
		if ((isActive == true) && (canFire == true))
			 StartCoroutine("FireAction");
	}

	IEnumerator FireAction(){
		// Tried in order: a loaded gun, then any bot weapon (which fires without checking ammo),
		// then melee when energy exceeds weight; bow and rod are handled by the separate checks
		// below.
		if(((bulletsInMag > 0) && (weaponType == WeaponType.Gun))) {
			canFire = false;
			if (hasSound){
				sound.clip = soundFire;
				sound.Play();
			}
			
			FireType();
				
			bulletsInMag--; 
				
			yield return new WaitForSeconds(shootDelay);
				
			// An emptied gun reloads through WeaponRecharge, which keeps canFire false until it
			// ends; otherwise it is ready for the next shot.
			if (bulletsInMag == 0) { 
				StartCoroutine("WeaponRecharge");
			}
			else {
				canFire = true;
			}
		}
		else if (isBot){
			canFire = false;
			if (hasSound){
				sound.clip = soundFire;
				sound.Play();
			}
			FireType();
			yield return new WaitForSeconds(shootDelay);
			canFire = true;
		}
		else if((weaponType == WeaponType.Melee) && (playerController.playerData.energyCurrent > weight)) {
			canFire = false;
			if (hasSound){
				sound.clip = soundFire;
				sound.Play();
			}
			FireType();

				// With energy 30 and weight 10 the swing runs and leaves 20; energy of exactly 10
				// is refused because the check is strict.
				playerController.playerData.ChangeEnergy(-weight);
			yield return new WaitForSeconds(shootDelay);
			canFire = true;
		}
		// The first press spawns an arrow and starts the pull; the shot comes on a later call
		// after Update has set bowIsPulled, made by WeaponController.SetFire(false) through
		// ReleaseBow.
		if((weaponType == WeaponType.Bow) && (bulletsInMag > 0)) {
			if (bowIsPulled){
				arrow.Shoot();
				bowIsPulled = false;
				if (hasSound){
					sound.clip = soundFire;
					sound.Play();
				}
				
				if (animator!=null){
					weaponController.cameraAnimator.SetTrigger("Attack");
					weaponController.cameraAnimator.SetFloat("Pose",(int)animationType+1);
					animator.SetTrigger("Attack");
					animator.SetFloat("Pose",(int)animationType+1);
				}
				
				bulletsInMag--; 
				
				yield return new WaitForSeconds(shootDelay);
				
				if (bulletsInMag == 0) { 
					StartCoroutine("WeaponRecharge");
				}
				else {
					canFire = true;
				}
			}
			else{ // Натягиваем лук
				// The arrow is parented to arrowPlace with zeroed local pose so it moves with the
				// bow while drawn.
				arrowObject = Instantiate(arrowPrefab, arrowPlace.transform.position, arrowPlace.transform.rotation) as GameObject; 
				arrowObject.transform.parent = arrowPlace;
				arrowObject.transform.localPosition = Vector3.zero;
				arrowObject.transform.localRotation = Quaternion.identity;
				arrow = arrowObject.GetComponentInChildren<Arrow>();
				// canFire stays false through the draw, so holding fire cannot spawn a second
				// arrow; ReleaseBow starts FireAction without checking canFire.
				canFire = false;
					
				if (hasSound){
					sound.clip = soundFire;
					sound.Play();
				}
				if (animator!=null){
					weaponController.cameraAnimator.SetTrigger("Attack");
					weaponController.cameraAnimator.SetFloat("Pose",(int)animationType);
					animator.SetTrigger("Attack");
					animator.SetFloat("Pose",(int)animationType);
				}
				bowPullTimer = bowPullTime;
			}
		}
		// The rod mirrors the bow: the first press casts and enables the fishing tip collider, and
		// the press after bowIsPulled reels in, giving one fish only if Update marked it caught.
		if(weaponType == WeaponType.FishingRod) {
			if (bowIsPulled){
				if (fishIsCaught){
					GameController.Instance.LootTheItem(ItemType.Fish,1);
					fishIsCaught = false;
				}
				bowIsPulled = false;
				if (hasSound){
					sound.clip = soundFire;
					sound.Play();
				}
				
				if (animator!=null){
					weaponController.cameraAnimator.SetTrigger("Attack");
					weaponController.cameraAnimator.SetFloat("Pose",(int)animationType+1);
					animator.SetTrigger("Attack");
					animator.SetFloat("Pose",(int)animationType+1);
				}
				
				canFire = true;
				fishing.tipCollider.enabled = false;
			}
			else{ // Закидываем удочку
				canFire = false;
				if (hasSound){
					sound.clip = soundFire;
					sound.Play();
				}
				if (animator!=null){
					weaponController.cameraAnimator.SetTrigger("Attack");
					weaponController.cameraAnimator.SetFloat("Pose",(int)animationType);
					animator.SetTrigger("Attack");
					animator.SetFloat("Pose",(int)animationType);
				}
				bowPullTimer = bowPullTime;
				fishing.tipCollider.enabled = true;
			}
		}
	}

	public void ReleaseBow() {
		if (bowIsPulled) {
			StartCoroutine("FireAction");
		}
	}

	public void WeaponFix() {
		// Refills the magazine without spending from bulletsMag, but only while some reserve
		// remains.
		if (bulletsMag > 0) {
			bulletsInMag = bulletsMagSize;
		}
	}

	public void WeaponRechargeNow() {
		// Immediate reload used by SetBullet: takes one from the bulletsMag count and refills,
		// with no animation or delay.
		if (bulletsMag > 0) {
			bulletsMag--;
			canFire = true;
			bulletsInMag = bulletsMagSize;
		}
	}

	IEnumerator WeaponRecharge() {
		canFire = false;
		if (hasSound){
			sound.clip = soundRecharge;
			sound.Play();
		}
		Vector3 pos = transform.localPosition;
		
		// The weapon dips then rises in steps of rechargeDelay/10 up to rechargeDelay/2, each
		// waiting rechargeDelay/20; with rechargeDelay 2 that is about five steps of 0.05 each way
		// over roughly one second, and the saved position is restored afterwards.
		for(float t=0; t < (rechargeDelay/2); t += (rechargeDelay/10)) {
			transform.localPosition += new Vector3(0, -0.05f*rechargeDelay/2, 0);
			yield return new WaitForSeconds(rechargeDelay/20); 
		}
		for(float t=0; t < (rechargeDelay/2); t += (rechargeDelay/10)) {
			transform.localPosition += new Vector3(0, 0.05f*rechargeDelay/2, 0);
			yield return new WaitForSeconds(rechargeDelay/20); 
		}
		transform.localPosition = pos;

		if(bulletsMag > 0) {
			// The reserve is spent in the backpack as well as in bulletsMag; with no reserve
			// canFire stays false until WeaponRechargeNow succeeds.
			InventoryBackpack.Instance.RemoveItem(ItemsSetup.Instance.itemsDictionary[itemType].bullettype);
			bulletsMag--;
			canFire = true;
			bulletsInMag = bulletsMagSize;
		}
	}

	IEnumerator Fishing() {
		yield return new WaitForSeconds(2f);
		fishTimer = fishTime;
	}

	void Update(){
		// Nothing ticks while timeScale is 0 or the weapon is holstered.
		if ((Time.timeScale>0) && (isActive)){
			if (weaponType == WeaponType.Melee){
				if (swingTimer>0){
					swingTimer -= Time.deltaTime;
					// isAttacking is held on during the swing unless swingDone already ended it;
					// when swingTimer runs out the trigger closes and the swing is marked done.
					if ((!weaponController.isAttacking)&&(!swingDone)){
						weaponController.isAttacking = true;
					}
				}
				else{
					if (weaponController.isAttacking){
						weaponController.isAttacking = false;
						swingDone = true;
						weaponController.meleeTrigger.enabled = false;
					}
				}
			}
			if ((weaponType == WeaponType.Bow)&&(bowPullTimer>0)){
				bowPullTimer -= Time.deltaTime;
				if (bowPullTimer<=0)
					bowIsPulled = true;
			}
			if (weaponType == WeaponType.FishingRod){
				// Натяжение
				if (bowPullTimer>0){
					bowPullTimer -= Time.deltaTime;
					if (bowPullTimer<=0)
						bowIsPulled = true;
				}
				// Удочка закинута
				Transform playerTransform = GameController.Instance.playerController.gameObject.transform;
				if (bowIsPulled){
					if (fishTimer<=0){
						Debug.DrawRay(playerTransform.position+playerTransform.forward*3, Vector3.down);
						RaycastHit hit;
						if (Physics.Raycast(playerTransform.position+playerTransform.forward*3+playerTransform.up*3, Vector3.down, out hit, 5)){
							if (hit.collider.gameObject.layer == LayerMask.NameToLayer("Water")){
								fishTimer = fishTime;
							}
							else{
								fishIsCaught=false;
								fishTimer = 0f;
								// ReleaseBow runs FireAction synchronously up to its first yield,
								// and the rod branch has none, so bowIsPulled is already false for
								// the checks later in this frame.
								ReleaseBow();
							}
						}
					}
				}
				// Moving more than about 0.32 units since the last frame (squared distance above
				// 0.1) cancels the cast with nothing caught.
				Vector3 v = playerLastPosition-playerTransform.position;
				if (v.sqrMagnitude>0.1f){
					fishIsCaught=false;
					fishTimer = 0f;
					ReleaseBow();
				}
				// Ловится рыба
				if ((bowIsPulled)&&(fishTimer>0)){
					Debug.Log(playerRbody.velocity);
					if (playerRbody.velocity.sqrMagnitude>0.1f){
						fishIsCaught=false;
						ReleaseBow();
					}
					fishTimer -= Time.deltaTime;
					// When the bite wait ends the fish is kept with probability fishingChance, 20%
					// by default, and reeling in is where it is looted.
					if (fishTimer<=0){
						if ((!fishIsCaught)&&(Random.value<fishingChance))
							fishIsCaught = true;
						ReleaseBow();
					}
				}

			}
		}
		// Runs even when paused or holstered: the flare marker stays for 10 frames after the last
		// flare hit, then hides.
		if (isFlare){
			if (flareLifeTime>0)
				flareLifeTime--;
			else if (weaponController.fireFlare.activeSelf)
				weaponController.fireFlare.SetActive(false);
		}
	}

	void LateUpdate(){
		playerLastPosition = GameController.Instance.playerController.gameObject.transform.position;
	}

	void FireType(){
		if ((weaponType == WeaponType.Gun)){
			// Spread shifts the ray origin, not its direction, by up to shootAccuracy per axis, so
			// shots stay parallel to the barrel.
			float impX = (Random.Range(-1f, 1f) * shootAccuracy);
			float impY = (Random.Range(-1f, 1f) * shootAccuracy);
			float impZ = (Random.Range(-1f, 1f) * shootAccuracy);
			
			Vector3 impVector = new Vector3(impX, impY, impZ);

			Ray ray = new Ray(transform.position+transform.forward*0.25f + impVector, transform.forward);
			RaycastHit hit;

			if(Physics.Raycast(ray, out hit, attackDistance)){
				Debug.DrawLine(ray.origin, hit.point, Color.red,0.1f);

				// Bot guns damage only the Player tag and player guns only the Animal tag, each
				// for 80% to 100% of damage; other hits only move the flare marker on the flare
				// weapon.
				if (isBot){
					if (hit.collider.tag == "Player"){
						hit.transform.GetComponent<PlayerController>().GetHit(Random.Range(damage*0.8f, damage));
					}
					else if (isFlare){
						flareLifeTime = 10;
						if (!weaponController.fireFlare.activeSelf)
							weaponController.fireFlare.SetActive(true);
						weaponController.fireFlare.transform.position = hit.point;
					}
				}
				else if (hit.collider.tag == "Animal"){
					BotController bot = hit.transform.GetComponent<BotController>();
					bot.GetHit(Random.Range(damage*0.8f, damage));
				}
				else if (isFlare){
					flareLifeTime = 10;
					if (!weaponController.fireFlare.activeSelf)
					weaponController.fireFlare.SetActive(true);
					weaponController.fireFlare.transform.position = hit.point;
				}
			}
		}
		else if (weaponType == WeaponType.Melee ){

			if (animator!=null){
				weaponController.cameraAnimator.SetTrigger("Attack");
				weaponController.cameraAnimator.SetFloat("Pose",(int)animationType);
				animator.SetTrigger("Attack");
				animator.SetFloat("Pose",(int)animationType);
			}
			// Opening the trigger lets WeaponTrigger register the hit; Update closes it after
			// swingTime if nothing was struck.
			weaponController.meleeTrigger.enabled = true;

			swingTimer = swingTime;
			swingDone = false;
		}
		
		
		else if (weaponType == WeaponType.Grenade ){
		}

	
	}
}
