/*
 * Each frame, shows every object in btnTree while any non-null entry of menu is active, and hides
 * them all otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowHide : MonoBehaviour
{
	public GameObject[] menu;
	public GameObject btn1;
	public GameObject btn2;
	
	public List<GameObject> btnTree;

	bool anyMenuOpen;
	int i;

	void Update () {
		anyMenuOpen = false;
		foreach(var g in menu){
			if(g != null && g.activeSelf){
				anyMenuOpen = true;
			}
		}
		if(anyMenuOpen){
			foreach(var obj in btnTree){
				// State changes only when it differs, so SetActive isn't called every frame.
				if(!obj.activeSelf){
					obj.SetActive(true);
				}
			}
		} else {
			foreach(var obj in btnTree){
				if(obj.activeSelf){
					obj.SetActive(false);
				}
			}
		}
	}
}
