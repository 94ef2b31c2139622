/*
 * Shows the backpack side of a box exchange as one InventoryItem stack per ItemType, each tagged
 * Poot. The two-argument UpdateItemCount adds units only while the player has room, records the
 * outcome in GameController.Instance.canloot, and then pushes the new total to InventoryBackpack.
 * The three-argument overload copies a count into this panel with no size check and no backpack
 * update. GatherAllitem and UpdateItemsCount fill this panel from the backpack and from
 * playerData.counterGathered.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;

public class InventoryBackpackBox : InventoryPanel
{

	private static InventoryBackpackBox _instance;
	public GameObject itemPrefab;

	public static InventoryBackpackBox Instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<InventoryBackpackBox>();
			}
			return _instance;
		}
	}
		
	public override void OnDrop(PointerEventData eventData)
	{
		
	}

	public override void AddItem(InventoryItem incomingItem)
	{
		
	}

	public override void RemoveItem(InventoryItem item){
		if(item.parentInventory == this){
			RemoveItem(item.type);
		}
	}

	public override bool HaveItem(ItemType type){
		if(itemsDictionary.ContainsKey(type))
				return true;
			else return false;
	}
	
	/// <summary>
	/// Takes off one unit, and at the last unit removes and destroys the stack; unlike
	/// InventoryBackpack, it leaves InventorySize unchanged.
	/// </summary>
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

	/// <summary>
	/// Drops the whole stack whatever its count.
	/// </summary>
	public void RemoveItem(ItemType type, bool a){
		if(itemsDictionary.ContainsKey(type)){
			InventoryItem item = itemsDictionary[type];
			itemsDictionary.Remove(type);
			Destroy(item.gameObject);
		}
	}

	public InventoryItem InstantiateItem(ItemType type){
		InventoryItem result = Instantiate(itemPrefab).GetComponent<InventoryItem>();
		result.type = type;
		ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
		Image im = result.GetComponentInChildren<Image>();
		im.sprite = stats.inventoryItemSprite;
		return result;
	}

	/// <summary>
	/// An existing stack gains count, so 2 held plus 3 gives 5. A new type takes a slot only while
	/// playerData.InventorySize is below InventoryMaxSize, and increments it; otherwise canloot
	/// becomes false and nothing is added.
	/// </summary>
	public void UpdateItemCount(ItemType type, int count){
		InventoryItem item;
		if(itemsDictionary.ContainsKey(type)){
			
			item = itemsDictionary[type];
			if(count<=0){
				itemsDictionary.Remove(type);
				Destroy(item.gameObject);
			}
			item.count +=count;
			GameController.Instance.canloot = true;
		}
		else if(GameController.Instance.playerData.InventorySize<GameController.Instance.playerData.InventoryMaxSize){
			GameController.Instance.playerData.InventorySize+=1;
			item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
			item.type = type;
			ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
			item.count = count;
			item.showCount = stats.showCount;
			item.gameObject.name = stats.itemName + item.gameObject.name;
			Image im = item.GetComponentsInChildren<Image>().First(img=>img.gameObject != item.gameObject);
			im.sprite = stats.inventoryItemSprite;
			item.itemStats = stats;
			AddItemButton(item);
			GameController.Instance.canloot = true;
		} else{
			GameController.Instance.canloot = false;
			item = new InventoryItem();
		}
		// On success the backpack is set to the same total, so with 5 here
		// InventoryBackpack.UpdateItemCount receives 5, not 3.
		if(GameController.Instance.canloot){
			InventoryBackpack.Instance.UpdateItemCount(type, item.count);
			item.usingType = ItemUsingType.Poot;
		}
	}

	/// <summary>
	/// Replaces the count instead of adding to it, creates new types without any slot check, and
	/// leaves canloot and the backpack unchanged.
	/// </summary>
	public void UpdateItemCount(ItemType type, int count, bool a){
			InventoryItem item;
			if(itemsDictionary.ContainsKey(type)){
				
				item = itemsDictionary[type];
				if(count<=0){
					itemsDictionary.Remove(type);
					Destroy(item.gameObject);
				}
				item.count = count;
			}
			else {
				item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
				item.type = type;
				ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
				item.count = count;
				item.showCount = stats.showCount;
				item.gameObject.name = stats.itemName + item.gameObject.name;
				Image im = item.GetComponentsInChildren<Image>().First(img=>img.gameObject != item.gameObject);
				im.sprite = stats.inventoryItemSprite;
				item.itemStats = stats;
				AddItemButton(item);
			}
			
			item.usingType = ItemUsingType.Poot;
	}
	/// <summary>
	/// Copies every backpack stack except None into this panel with the same count.
	/// </summary>
	public void GatherAllitem()
	{
		foreach( ItemType key in InventoryBackpack.Instance.itemsDictionary.Keys)
		{
			if(key!= ItemType.None && InventoryBackpack.Instance.itemsDictionary.ContainsKey(key))
				UpdateItemCount(key,InventoryBackpack.Instance.itemsDictionary[key].count,true);
		}
	}
	
			
	/// <summary>
	/// Same sync as InventoryBackpack.UpdateItemsCount, but it goes through the overload that
	/// replaces counts without a slot check or a backpack update.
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
			UpdateItemCount(t, count, true);
		}
	}
}
