/*
 * Boat variant of Vehicle that parents the player to the hull rather than placing them at a seat,
 * and pushes the rigidbody from movement input in FixedUpdate.
 */
using UnityEngine;

public class VehicleBoat : Vehicle 
{
    public override void Enter() 
    {
        base.Enter();
        player.SetParent(this.transform);
    }
	
    public override void Exit() 
    {
        base.Exit();
        player.SetParent(null);
    }

    /// <summary>
    /// Empty, so the player moves only through the parenting set in Enter.
    /// </summary>
    public override void SetPlayerTransform() 
    {
    }

    void FixedUpdate () 
    {
    	if(inVehicle) 
    	{
			if(Mathf.Abs(movement.y) > 0.3f) 
			{
				// Thrust follows the player's facing rather than the boat's, with a 0.3 dead zone
				// on each axis.
				rbVehicle.AddForce(player.forward*speed*movement.y, ForceMode.Acceleration);
			}
			if(Mathf.Abs(movement.x) > 0.3f) 
			{
				rbVehicle.AddTorque(this.transform.up * speedRot * movement.x, ForceMode.Acceleration);
			}
		}
	}
}
