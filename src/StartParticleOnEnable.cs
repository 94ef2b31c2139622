/*
 * Plays the required particle system whenever the object is enabled and stops it whenever the
 * object is disabled.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class StartParticleOnEnable : MonoBehaviour {
	
	void OnEnable()
	{
		GetComponent<ParticleSystem> ().Play ();
	}
	void OnDisable()
	{
		GetComponent<ParticleSystem>().Stop();
	}
}
