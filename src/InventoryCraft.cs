/*
 * Holds the items dropped into the crafting area as one stack per ItemType, and does not let a
 * type's count grow beyond what the backpack holds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryCraft : InventoryPanel {
	private static InventoryCraft _instance;

	public static InventoryCraft Instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<InventoryCraft>();
			}
			return _instance;
		}
	}

	public override bool HaveItem(ItemType type){
		if(itemsDictionary.ContainsKey(type))
					return true;
				else return false;
	}
	
	/// <summary>
	/// Drops that come from this panel are ignored. For a type already here, the dragged object is
	/// destroyed and the stack grows by one only while it is below the backpack's count, so the
	/// backpack must hold that type; with 2 here and 2 in the backpack it stays at 2. A new type is
	/// adopted: it is reparented, owned by this panel and made to receive raycasts again.
	/// </summary>
	public override void AddItem(InventoryItem incomingItem){
		if(incomingItem.parentInventory == this){
			return;
		}
		
		if(itemsDictionary.ContainsKey(incomingItem.type)){
			InventoryItem item = itemsDictionary[incomingItem.type];
			InventoryItem backpackItem = InventoryBackpack.Instance.itemsDictionary[incomingItem.type];//текущий предмет. 
			if(item.count<backpackItem.count)
				item.count+=1;
			Destroy(incomingItem.gameObject);
		}else{
			incomingItem.transform.SetParent(transform);
			incomingItem.parentInventory = this;
			incomingItem.canvasGroup.blocksRaycasts = true;
			itemsDictionary.Add(incomingItem.type, incomingItem);
		}
	}
	
	public override void RemoveItem(InventoryItem item){
		if(item.parentInventory == this){
			RemoveItem(item.type);
		}
	}
	
	public override void RemoveItem(ItemType type)
	{
		if(itemsDictionary.ContainsKey(type)){
			InventoryItem item = itemsDictionary[type];
			if(item.count>1){
				item.count -=1;
			}else{
				itemsDictionary.Remove(type);
				Destroy(item.gameObject);
			}
		}
	}
}
