/*
 * Drivable car entered by touching its trigger. Entry mutes the player, turns off their gravity
 * and head bob, shows the exit button and turns them to face with the car; SetInCarFalse undoes
 * this and starts a five-second cooldown. While inCar, FixedUpdate drives only when a downward ray
 * from the wheel finds ground within 1 unit, and Update keeps the player at playerPlace.
 */
using UnityEngine;

public class VehicleCar : MonoBehaviour {


	
	/// <summary>
	/// Re-entry cooldown in seconds. Entry needs it to be exactly 0, which Update sets once the
	/// countdown passes zero.
	/// </summary>
	public float timer = 0f;
	
	public bool inCar;
	public bool inAir;
	
	
	// move
	public float speed;
	public float speedRot;
	
	private Vector3 vdown = new Vector3(0,-1,0);
	
	public Transform wheel;

	public Transform playerPlace;
	
	private Rigidbody rb;

	
	private Transform pltr;
	private GameObject btn;
	
	private float lerpSpeed;

	
	// remove
	public void SetInCarFalse() {
		timer = 5f;
		inCar = false;
		
		
		
		pltr.GetComponent<Rigidbody>().useGravity = true;
		
		
		pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = true;
		pltr.GetComponent<AudioSource>().enabled = true;
		
		// Scale 0 hides the exit button found by name; entry scales it back to 1.
		btn.transform.localScale = new Vector3(0f, 0f, 0f);
		
		pltr.rotation = Quaternion.Euler(0f, pltr.rotation.eulerAngles.y, 0f);
		
		
	}

	// Use this for initialization
	void Awake () {
		
		lerpSpeed = 0.0025f;
		
		btn = GameObject.Find("ButtonExitFromVehicle");
		// Relies on scene objects with these exact names.
		pltr = GameObject.Find("FPSController").transform;
		
		rb = GetComponent<Rigidbody>();
		
	}
	
	
	// enter
	void OnTriggerEnter(Collider col) {
		if(col.CompareTag("Player")) {
			if(timer == 0) {
				
				inCar = true;
				
				pltr.GetComponent<AudioSource>().enabled = false;
				pltr.GetComponent<Rigidbody>().useGravity = false;
				
				pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = false;
				
				btn.transform.localScale = new Vector3(1f, 1f, 1f);
				
				// Changes only the yaw to match the car, keeping the player's pitch and roll.
				pltr.rotation = Quaternion.Euler(pltr.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, pltr.rotation.eulerAngles.z);
				
				
			}
		}
	}





	float h;
	float v;
	
	void FixedUpdate () {
		
		h = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
		v = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");

		if(Physics.Raycast(wheel.position, -wheel.up, 1f)) {
			inAir = false;
		}
		else {
			inAir = true;
		}
		
		if(inCar && !inAir) {
			if(Mathf.Abs(v) > 0.1f) {
				if(v < 0) {
					// Reverse gets 70% of the forward force.
					v *= 0.7f;
				}
				rb.AddForce(transform.forward * speed * v);
			}

			if(Mathf.Abs(h) > 0.1f) {
				// Torque is scaled by throttle, so the car barely turns at low throttle and
				// steering flips in reverse: h 1 with v -1 gives speedRot*1*(-0.7).
				rb.AddTorque(transform.up * speedRot * h * v);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {	
		
		if(timer > 0f) {
			timer -= Time.deltaTime;
		}
		else {
			timer = 0f;
		}
		
		if(inCar) {
			// The Lerp factor Time.time*0.0025 is clamped to 1 after 400 seconds of play.
			pltr.rotation = Quaternion.Lerp(pltr.rotation, playerPlace.rotation, Time.time * lerpSpeed);
			pltr.position = playerPlace.position;
		}

	}

}
