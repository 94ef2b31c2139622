/*
 * Every 360 seconds of accumulated frame time, a lazily found singleton calls
 * GBNHZshow.Instance.Show("interval"), skipping that interval if lastHurt falls within the last 10
 * seconds.
 */
using UnityEngine;

public class AdsCounter : MonoBehaviour {

	private static AdsCounter _instance;
	
	public float lastHurtTimer = 0;
	public float lastHurt = 0;
	
	public static AdsCounter Instance { 
		get { 
			if ((_instance==null)) _instance = GameObject.FindObjectOfType(typeof(AdsCounter)) as AdsCounter;
			return _instance; 
		}
	}

	public void Update () {
		lastHurtTimer+= Time.deltaTime;
		if (lastHurtTimer>360f){
			if (Time.time - lastHurt > 10f)
				GBNHZshow.Instance.Show("interval");
			// Subtracting keeps the overshoot, so 361 accumulated seconds leave 1 second toward
			// the next interval.
			lastHurtTimer-= 360;
		}
	}
	
	public void ADSCounter(string type) {
		int intervalADSBetweenHurts = 0;
		
		if (type == "hurt" && intervalADSBetweenHurts != 0 && intervalADSBetweenHurts%1 == 0) {
			lastHurt = Time.time;
		}
		print("adsCounter: "+type+" "+intervalADSBetweenHurts);
	}
}
