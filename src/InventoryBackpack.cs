/*
 * Shows the player's backpack as one InventoryItem stack per ItemType in itemsDictionary, plus
 * placeholder buttons for the free slots up to playerData.InventoryMaxSize. UpdateItemsCount
 * compares the shown stacks with playerData.counterGathered and passes each difference to
 * UpdateItemCount, which creates, updates or removes a stack. Removing the last unit of a type
 * lowers playerData.InventorySize. RemoveItem and the creation of a new stack rebuild the
 * placeholders through UpdateEmptyButtons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;

public class InventoryBackpack : InventoryPanel

{




		private static InventoryBackpack _instance;
		public GameObject itemPrefab;
		public GameObject emptyItemPrefab;
		/// <summary>
		/// Placeholder slot objects made by UpdateEmptyButtons; they are kept apart from
		/// itemsDictionary.
		/// </summary>
		List<GameObject> emptyList = new List<GameObject>(); 

		public static InventoryBackpack Instance{
				get{
						if (_instance == null) {
								_instance = GameObject.FindObjectOfType<InventoryBackpack>();
						}
						return _instance;
				}
		}

		/// <summary>
		/// Destroys every existing placeholder, then creates maxSize minus the number of held
		/// stacks. With a max of 10 and 7 stacks, 3 are made; once the stacks reach or pass the
		/// max, none are.
		/// </summary>
		public void UpdateEmptyButtons(){
			int maxSize = GameController.Instance.playerData.InventoryMaxSize;
			int currentSize = itemsDictionary.Count;
			int emptyButtonsCount = maxSize - currentSize;
			//clear
			for(int i = emptyList.Count,j=0;j<i;j++){
				GameObject g = emptyList[0];
				Destroy(g);
				emptyList.RemoveAt(0);
			}
			for(int i=0; i<emptyButtonsCount;i++){
				GameObject g = Instantiate(emptyItemPrefab);
				g.transform.SetParent(this.transform);
				// Reset after SetParent so the new slot keeps a unit scale under the panel.
				g.transform.localScale = Vector3.one;
				emptyList.Add(g);
			}
			
			
		}
	
	
		public override void OnDrop (PointerEventData eventData)
		{
		}

		public override void AddItem (InventoryItem incomingItem)
		{
		}

		public override bool HaveItem(ItemType type){
		if(itemsDictionary.ContainsKey(type))
					return true;
				else return false;
		}

		public override void RemoveItem(InventoryItem item){
			if(item.parentInventory == this){
				RemoveItem(item.type);
			}
		}

		/// <summary>
		/// Takes one unit off a stack. At its last unit the stack is removed,
		/// playerData.InventorySize drops by one and the placeholders are rebuilt.
		/// </summary>
		public override void RemoveItem (ItemType type)
		{
		if(itemsDictionary.ContainsKey(type)){
			print ("removeItem "+type.ToString());
			InventoryItem item = itemsDictionary[type];
			if(item.count>1){
				item.count -=1;
			}else{	
				itemsDictionary.Remove(type);
				GameController.Instance.playerData.InventorySize-=1;
				Destroy(item.gameObject);
			}
			UpdateEmptyButtons();
		}
	}	
	
	/// <summary>
	/// Removes the whole stack regardless of its count and lowers InventorySize, but leaves the
	/// placeholder slots as they are.
	/// </summary>
	public void RemoveItemFull (ItemType type)
	{
		if(itemsDictionary.ContainsKey(type)){
			InventoryItem item = itemsDictionary[type];
			GameController.Instance.playerData.InventorySize-=1;
			itemsDictionary.Remove(type);
			Destroy(item.gameObject);
		}
	}	

		public InventoryItem InstantiateItem(ItemType type){
			
				print("createItem "+type.ToString());
				InventoryItem result = Instantiate (itemPrefab).GetComponent<InventoryItem> ();
				result.type = type;
				ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
				Image im = result.GetComponentInChildren<Image> ();
				im.sprite = stats.inventoryItemSprite;
				return result;
		}

		/// <summary>
		/// Does nothing for a type not held when count is 0 or less. An existing stack gets its
		/// count replaced and is removed and destroyed at 0 or less. A new type is built from the
		/// prefab, takes its usingType from its ItemStats, and triggers a rebuild of the
		/// placeholders.
		/// </summary>
		public void UpdateItemCount(ItemType type, int count){

			if(count>0 || itemsDictionary.ContainsKey(type)){
				InventoryItem item;
				if(itemsDictionary.ContainsKey(type)){	
					item = itemsDictionary[type];
					if(count<=0){
						itemsDictionary.Remove(type);
						Destroy(item.gameObject);
					}
					item.count = count;
				}else{
					item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
					item.type = type;
					ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
					item.count = count;
					item.showCount = stats.showCount;
					item.usingType = stats.usingType;
					item.gameObject.name = stats.itemName + item.gameObject.name;
					Image im = item.GetComponentsInChildren<Image>().First(img=>img.gameObject != item.gameObject);
					im.sprite = stats.inventoryItemSprite;
					item.itemStats = stats;
					AddItemButton(item);
					UpdateEmptyButtons();
				}
			}
			
		}
		
	/// <summary>
	/// counterGathered is indexed by (int)ItemType. Types with a positive counter but no stack are
	/// created, and held stacks whose count differs are set to the counter or removed when it is 0.
	/// With counters [0,3,0,2] and one stack of type 1 holding 1, type 1 becomes 3 and type 3 is
	/// created holding 2.
	/// </summary>
	public void UpdateItemsCount(){
		int myCount = GameController.Instance.playerData.counterGathered.Length;
		
		List<ItemType> allItems = new List<ItemType>();
		for(int i=0; i<myCount; i++){
			if(GameController.Instance.playerData.counterGathered[i]>0){
				allItems.Add((ItemType)i);
			}
		}
		
		List<ItemType> haveItems = items.Select(ii => ii.type).ToList();
		List<ItemType> noHaveItems = allItems.Except(haveItems).ToList();
		List<ItemType> updateItems = items.Where(ii=>GameController.Instance.playerData.counterGathered[(int)ii.type]!= ii.count).Select(ii => ii.type).ToList();
		updateItems.AddRange(noHaveItems);
		foreach(ItemType t in updateItems){
			int count = GameController.Instance.playerData.counterGathered[(int)t];
			UpdateItemCount(t, count);
		}
	}
		
	public void CheckAllCrystals(){
		// Calls CheckCrystal on every held stack, working over a copied list of the values.
		List<InventoryItem> Lstitems = itemsDictionary.Values.ToList();
		for(int i=0; i<Lstitems.Count; i++){
			Lstitems[i].CheckCrystal();
		}
	}
	
}
