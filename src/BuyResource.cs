/*
 * A shop entry that fills its labels from ItemsSetup on Awake and, in BuyR, trades cost points
 * from gc.scores for count units of itemt.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyResource : MonoBehaviour
{
	[Header("References")]
	public GameController gc;
	public Image imgRes;
	public Text txtRes;
	public Text txtCount;
	public Text txtCost;
	[Header("Stats")]
	public ItemType itemt;
	public int count;
	public int cost;
	
		
	void Awake(){
		ItemStats stats = ItemsSetup.Instance.itemsDictionary[itemt];
		if(stats.inventoryItemSprite)
			imgRes.sprite = stats.inventoryItemSprite;
		txtRes.text = ItemsSetup.Instance.GetName(itemt);
		txtCost.text = cost.ToString();
		txtCount.text = "x"+count.ToString();
	}
	
	/// <summary>
	/// Does nothing while scores are below cost. Otherwise the purchase goes ahead if the inventory
	/// has a free slot or already holds itemt, because an existing stack needs no new slot; if
	/// neither holds, the journal shows that the inventory is full.
	/// </summary>
	public void BuyR(){
		if(gc.scores >= cost){
			bool x = false;
			if(GameController.Instance.playerData.InventorySize < GameController.Instance.playerData.InventoryMaxSize){
				x=true;
			} else if(InventoryBackpack.Instance.HaveItem(itemt)){
				x=true;
			}
			if(x){
				gc.LootTheItem(itemt, count, false);
				gc.scores -= cost;
				LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", itemt.ToString());
				GBNHZshow.Instance.Show("buyitem");
			} else {
				LootJournal.Instance.AddText("Your inventory is full");
			}
		}
	}
	
}
