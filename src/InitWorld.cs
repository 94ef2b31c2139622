/*
 * Instantiates every object in prefabs once, in array order, during Awake.
 */
using UnityEngine;

public class InitWorld : MonoBehaviour {
	public Object[] prefabs;

	void Awake(){
		foreach(var go in prefabs){
			Instantiate(go);
		}
	}
}
