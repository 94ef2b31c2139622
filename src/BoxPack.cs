/*
 * Keeps a box's contents as one InventoryItem stack per ItemType in the inherited itemsDictionary,
 * with CurrentSize counting distinct stacks against MaxSize. The UpdateItemCount overloads build a
 * stack from itemPrefab or change an existing one, and tag it as Loot. The RemoveItem overloads
 * take off one unit or drop the whole stack, destroying its GameObject and lowering CurrentSize.
 * CanPoot is set by the single-type UpdateItemCount to record whether that update found room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;



public class BoxPack : InventoryPanel
{
	
	private static BoxPack _instance;
	public int MaxSize;
	public int CurrentSize;
	public bool CanPoot;
	public GameObject itemPrefab;
	public LootItem loot;

	/// <summary>
	/// Found with FindObjectOfType on first access and then cached; it is null while no BoxPack
	/// exists in the scene.
	/// </summary>
	public static BoxPack Instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<BoxPack>();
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

	/// <summary>
	/// Takes off a single unit: a stack of 3 becomes 2, while a stack of 1 is removed and destroyed
	/// and frees one CurrentSize slot. Types not held are ignored.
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
				CurrentSize-=1;
			}
		}
	}

	public override bool HaveItem(ItemType type)
	{
		if(itemsDictionary.ContainsKey(type))
							return true;
						else return false;
	}


	/// <summary>
	/// Removes the whole stack whatever its count, freeing one CurrentSize slot.
	/// </summary>
	public void RemoveItem(ItemType type, bool a){
		if(itemsDictionary.ContainsKey(type)){
			InventoryItem item = itemsDictionary[type];
			itemsDictionary.Remove(type);
			Destroy(item.gameObject);
			CurrentSize-=1;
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
	/// type and count are parallel arrays, so count must be at least as long as type, and None
	/// entries are skipped. An existing stack gets its count replaced, and new types are created
	/// without checking MaxSize.
	/// </summary>
	public void UpdateItemCount(ItemType[] type, int[] count){
		InventoryItem item;
		for(int i=0;i<type.Length;i++){
			if(type[i] != ItemType.None){
				if(itemsDictionary.ContainsKey(type[i])){	
					item = itemsDictionary[type[i]];
					if(count[i]<=0){
						itemsDictionary.Remove(type[i]);
						Destroy(item.gameObject);
						CurrentSize-=1;
					}
					item.count = count[i];
				}else{
					CurrentSize+=1;
					item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
					item.type = type[i];
					ItemStats stats = ItemsSetup.Instance.itemsDictionary[type[i]];
					item.count = count[i];
					item.showCount = stats.showCount;
					item.gameObject.name = stats.itemName + item.gameObject.name;
					// GetComponentsInChildren also returns an Image on the item's own root, so the
					// sprite goes to the first Image that sits on a child object.
					Image im = item.GetComponentsInChildren<Image>().First(img=>img.gameObject != item.gameObject);
					im.sprite = stats.inventoryItemSprite;
					item.itemStats = stats;
					AddItemButton(item);
				}
				item.usingType = ItemUsingType.Loot;
			}
		}
	}

	/// <summary>
	/// Unlike the array overload, this adds to an existing stack: 2 held plus a count of 3 gives 5.
	/// A new type is created only while CurrentSize is below MaxSize; with MaxSize 4 and
	/// CurrentSize 4 nothing is created and CanPoot becomes false.
	/// </summary>
	public void UpdateItemCount(ItemType type, int count){
		InventoryItem item = new InventoryItem();
		if(itemsDictionary.ContainsKey(type)){	
			item = itemsDictionary[type];
			if(count<=0){
				itemsDictionary.Remove(type);
				Destroy(item.gameObject);
				CurrentSize-=1;
			}
			item.count += count;
			CanPoot = true;
		}
		else if(CurrentSize<MaxSize){
			
			CurrentSize+=1;
			CanPoot = true;
			item = Instantiate(itemPrefab).GetComponent<InventoryItem>();
			item.type = type;
			ItemStats stats = ItemsSetup.Instance.itemsDictionary[type];
			item.count = count;
			item.showCount = stats.showCount;
			item.gameObject.name = stats.itemName + item.gameObject.name;
			// Here the sprite goes to the child found by the path "Image".
			Image im = item.transform.Find("Image").GetComponent<Image>();
			im.sprite = stats.inventoryItemSprite;
			item.itemStats = stats;
			AddItemButton(item);
		}
		else CanPoot = false;
		item.usingType = ItemUsingType.Loot;
	}
}
