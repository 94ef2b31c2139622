/*
 * Flyable airplane with the same trigger entry, exit cooldown and seat-following as the car, plus
 * flight handling. FixedUpdate checks for ground under the wheel, then either flies or taxis.
 * Flying uses higher drag, direct pitch and roll rotations, and a constant forward push plus
 * thrust. Taxiing uses torque pitch, yaw scaled by speed and forward force from thrust alone.
 * thrust persists between steps and stays within 0 to 5. Entry also turns off the player's
 * CharacterController, which SetInCarFalse turns back on.
 */
using UnityEngine;

public class VehicleAirplane : MonoBehaviour {


	
	public float timer = 0f;
	
	public bool inAirplane;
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
		inAirplane = false;
		
		pltr.GetComponent<Rigidbody>().useGravity = true;
		
		
		pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = true;
		pltr.GetComponent<CharacterController>().enabled = true;
		pltr.GetComponent<AudioSource>().enabled = true;
		
		btn.transform.localScale = new Vector3(0f, 0f, 0f);
		
		// Levels the player on exit, keeping only their yaw.
		pltr.rotation = Quaternion.Euler(0f, pltr.rotation.eulerAngles.y, 0f);
		
		
	}

	// Use this for initialization
	void Awake () {
		
		lerpSpeed = 0.0025f;
		
		btn = GameObject.Find("ButtonExitFromVehicle");
		pltr = GameObject.Find("FPSController").transform;
		
		rb = GetComponent<Rigidbody>();
		
	}
	
	
	// enter
	void OnTriggerEnter(Collider col) {
		if(col.CompareTag("Player")) {
			// Entry needs the cooldown to have fully expired.
			if(timer == 0) {
				
				inAirplane = true;
				
				pltr.GetComponent<CharacterController>().enabled = false;
				
				pltr.GetComponent<AudioSource>().enabled = false;
				pltr.GetComponent<Rigidbody>().useGravity = false;
				
				pltr.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_UseHeadBob = false;
				
				btn.transform.localScale = new Vector3(1f, 1f, 1f);
				
				pltr.rotation = Quaternion.Euler(pltr.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, pltr.rotation.eulerAngles.z);
				
				
			}
		}
	}





	float h;
	float v;
	float acc;
	float acct;
	float thrust;
	float qe;
	
	void FixedUpdate () {
		
		h = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
		v = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
		
		// acc and qe are reset to zero at the start of every physics step.
		acc = 0f;
		qe = 0f;
		
		// Ground means something within 1 unit below the wheel; otherwise the plane counts as
		// airborne.
		if(Physics.Raycast(wheel.position, -wheel.up, 1f)) {
			inAir = false;
		}
		else {
			inAir = true;
		}
		
		if(inAirplane) {
			
			if(inAir) {
				
				// In the air, drag is 3; vertical input pitches at 0.75 times speedRot and
				// horizontal input rolls at -2 times speedRot, both as direct rotations.
				rb.drag = 3f;
				
				if(Mathf.Abs(v) > 0.1f) {
					transform.Rotate(speedRot * v * 0.75f * Time.fixedDeltaTime, 0f, 0f);
				}
				
				if(Mathf.Abs(h) > 0.1f) {
					transform.Rotate(0f, 0f, speedRot * h * -2f * Time.fixedDeltaTime);
				}
				
				if(Mathf.Abs(qe) > 0.1f) {
					transform.Rotate(0f, speedRot * qe * 0.8f * Time.fixedDeltaTime, 0f);
				}
				
				// acc
				if(Mathf.Abs(acc) > 0.1f) {
					// thrust climbs by one unit per second and caps at 5.
					thrust += Time.fixedDeltaTime;
					if(thrust > 5f) {
						thrust = 5f;
					}
					
					
					rb.AddForce(transform.up*thrust /4.5f);
					
					transform.Rotate(speedRot * -0.011f * Time.fixedDeltaTime, 0f, 0f);
					
				}
				else {
					// Without acceleration input, thrust falls by 0.25 per second, so a full 5
					// takes 20 seconds to drain.
					thrust -= Time.fixedDeltaTime * 0.25f;
					if(thrust < 0f) {
						thrust = 0f;
					}
				}
				
				
				rb.AddForce(transform.forward*speed*0.5f);
				// Forward force is always speed*0.5 plus speed*thrust/5, so full thrust gives
				// 1.5*speed.
				rb.AddForce(transform.forward*speed*thrust/5f);
				
			}
			else {
				
				rb.drag = 2.5f;
				
				if(Mathf.Abs(v) > 0.1f) {
					rb.AddTorque(transform.right * speedRot * v * 0.002f);
				}
				
				if(Mathf.Abs(h) > 0.1f) {
					// Ground yaw scales with squared speed, so the plane barely turns when slow:
					// at 2 m/s it turns four times as fast as at 1 m/s.
					transform.Rotate(0f, speedRot * h * 0.04f * rb.velocity.sqrMagnitude * Time.fixedDeltaTime, 0f);
				}
				
				// acc
				if(Mathf.Abs(acc) > 0.1f) {
					thrust += Time.fixedDeltaTime;
					if(thrust > 5f) {
						thrust = 5f;
					}
					
					
					// Lift grows with squared speed and with acc.
					rb.AddForce(transform.up*rb.velocity.sqrMagnitude*0.15f * acc);
					
					rb.AddTorque(transform.right * speedRot * -0.07f);
					
					
				}
				else {
					thrust -= Time.fixedDeltaTime * 0.25f;
					if(thrust < 0f) {
						thrust = 0f;
					}
				}
				
				
				
				// On the ground, forward force comes from thrust alone, reaching speed at thrust
				// 5.
				rb.AddForce(transform.forward*speed*thrust/5f);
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
		
		if(inAirplane) {
			// The Lerp factor Time.time*0.0025 is clamped to 1 after 400 seconds of play.
			pltr.rotation = Quaternion.Lerp(pltr.rotation, playerPlace.rotation, Time.time * lerpSpeed);
			pltr.position = playerPlace.position;
		}

	}
}
