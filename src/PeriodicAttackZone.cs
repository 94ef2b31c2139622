/*
 * Hurts the player inside this trigger: the first hit comes half a period after entering, then one
 * every period, and leaving cancels the pending hit.
 */
using UnityEngine;

public class PeriodicAttackZone : MonoBehaviour {
	
	public float damage = 2f;
	public float period = 0.5f;
	private float attackTime = 0f;
	void Update () {
		// Zero or less means idle.
		if (attackTime > 0)
		{
			attackTime -= Time.deltaTime;
			if (attackTime <= 0)
			{
				GameController.Instance.playerData.ChangeHealth(-damage, true, true, "area");
				attackTime = period;
			}
		}
		
	}
    private void OnTriggerEnter(Collider coll)
    {
        if(coll.tag=="Player")
        {
			attackTime = period / 2f;
        }
    }
	
	private void OnTriggerExit(Collider coll)
    {
        if(coll.tag=="Player")
        {
			attackTime = -1;// Повезло, вышел - урон отменяем
        }
    }
}
