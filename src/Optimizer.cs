using UnityEngine;

public class Optimizer : MonoBehaviour {
	public float dist;
	public int steps;
	public string hidedTag;


	int x;
	float d;
	float dx, dy;
	GameObject [] gos;

	void Start () {
		gos = GameObject.FindGameObjectsWithTag(hidedTag);
	}
		
	void Update () {
		
		if(gos.Length == 0) return;

	 	for(int i = 0;i<steps;i++){
			x++;
			if(x >= gos.Length){x=0;}
			if(gos[x] != null){	
				if(gos[x].layer == 17 || gos[x].layer == 4) continue;

				dx = transform.position.x-gos[x].transform.position.x;
				dy = transform.position.z-gos[x].transform.position.z; 
				d = dx*dx+dy*dy;
				if (d < dist){
					if( !gos[x].activeSelf) {gos[x].SetActive(true);}
				}else{ 
					if( gos[x].activeSelf){gos[x].SetActive(false);}
				}	
			}
		}
	}
}
