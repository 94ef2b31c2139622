/*
 * Each frame writes "size / max" from playerData into the attached Text, white while space remains
 * and red once InventorySize reaches InventoryMaxSize, as in 12 / 12.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryCount : MonoBehaviour
{
		private float t;
		private Text text;
	
		private bool cantloot;
		public float CoafSize = 1.000005f;
	
		void Start(){
			text = GetComponent<Text>();
		}
	
		void Update(){
			UpdateCount();
		}
	
		public void UpdateCount(){
			if(GameController.Instance.playerData.InventorySize<GameController.Instance.playerData.InventoryMaxSize)
			{
				text.color = Color.white;
			}
			else{
				text.color = Color.red;
				cantloot = true;
				t = 4;
		}		
		text.text = string.Format("{0} / {1}",GameController.Instance.playerData.InventorySize,GameController.Instance.playerData.InventoryMaxSize);
		}
}
