/*
 * Each frame checks the next steps objects in a round-robin over the tagged objects found at
 * Start. It activates the ones within range on the horizontal plane and deactivates the rest.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour {
	public float dist;
	public int steps;
	public string hidedTag;


	int index;
	float d;
	float dx, dy;
	GameObject [] gos;

	void Start () {
		gos = GameObject.FindGameObjectsWithTag(hidedTag);
	}
		
	void Update () {
		
		if(gos.Length == 0) return;

	 	for(int i = 0;i<steps;i++){
			index++;
			if(index >= gos.Length){index=0;}
			if(gos[index] != null){	
				if(gos[index].layer == 17 || gos[index].layer == 4) continue;

				dx = transform.position.x-gos[index].transform.position.x;
				dy = transform.position.z-gos[index].transform.position.z; 
				// Squared XZ distance is compared directly with dist, so a dist of 100 means a
				// radius of 10.
				d = dx*dx+dy*dy;
				if (d < dist){
					if( !gos[index].activeSelf) {gos[index].SetActive(true);}
				}else{ 
					if( gos[index].activeSelf){gos[index].SetActive(false);}
				}	
			}
		}
	}
}
