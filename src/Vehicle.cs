/*
 * Base class for rideable vehicles. Enter hands the player's controls over to the vehicle and
 * shows the exit button, and Exit reverses this. While the player is inside, Update reads movement
 * input and places the player each frame. Subclasses turn movement into physics and can override
 * placement. Start must run before Enter or Exit, since they use the player it fetches.
 */
using UnityEngine;

public class Vehicle : MonoBehaviour 
{
	/// <summary>
	/// Multiplied by Time.time to give the Lerp factor, which Quaternion.Lerp clamps to 1, so after
	/// 400 seconds of play the player takes the vehicle's rotation at once.
	/// </summary>
	public const float LERP_SPEED = 0.0025f;  

    [HeaderAttribute("References")]
	public GameObject enterButton;
    public GameObject exitButton;
	public Transform inVehiclePosition;
    [Tooltip("position on exit")]
	public Transform outVehiclePosition;

    [HeaderAttribute("Stats")]
	public bool inVehicle;
	public float speed = 8f;
	public float speedRot = 14f;


	protected Rigidbody rbVehicle;
	protected Transform player; 
	protected Vector2 movement;


	public virtual void Enter() 
	{
		// Enter turns off gravity and both character controllers and turns on a box collider; Exit
		// sets each back.
		inVehicle = true;
		player.GetComponent<Rigidbody>().useGravity = false;
		player.GetComponent<CharacterController>().enabled = false;
		player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = false;
		player.GetComponent<BoxCollider>().enabled = true;

		enterButton.SetActive(false);
		exitButton.SetActive(true);
	}
	
	public virtual void Exit() 
	{
		enterButton.SetActive(true);
		exitButton.SetActive(false);
		inVehicle = false;
		player.GetComponent<Rigidbody>().useGravity = true;
		player.GetComponent<CharacterController>().enabled = true;
		player.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().enabled = true;
		player.GetComponent<BoxCollider>().enabled = false;
	}

	public virtual void SetPlayerTransform() 
	{
		player.rotation = Quaternion.Lerp(player.rotation, this.transform.rotation, Time.time * LERP_SPEED);
		// Position is set outright, while rotation eases toward the vehicle's.
		player.position = inVehiclePosition.position;
	}

	void Start () {
		player = GameController.Instance.pltr;
		rbVehicle = GetComponent<Rigidbody>();
	}

	void Update () {
		if(inVehicle) 
		{
			// Keyboard and touch axes are added together, so each component of movement can reach
			// -2 to 2 when both are used.
			float ver = Input.GetAxis("Vertical") + UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
			float hor = Input.GetAxis("Horizontal") + UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
			movement = new Vector2(hor, ver);

			SetPlayerTransform();
		}			
	}
}
