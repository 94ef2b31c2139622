/*
 * Serves as a scene-wide item catalog: the inspector arrays of weapon, food, clothing and other
 * stats are merged on first use into one dictionary keyed by item type. The name, sprite and
 * prefab lookups all read that dictionary. The string-to-enum helpers fall back to a default value
 * when no enum name matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemsSetup : MonoBehaviour {

	private static ItemsSetup _instance;
	public ItemStats[] weapons;
	public FoodStats[] foods;
	public ClothesStats[] clothes;
	public ItemStats[] others;

	private Dictionary <ItemType, ItemStats> _itemsDictionary;

	public static ItemsSetup Instance{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<ItemsSetup>();
			}
			return _instance;
		}
	}

	public Dictionary<ItemType, ItemStats> itemsDictionary{
		get{
			// Built only on first access; Add throws if any two entries across the four arrays
			// share a type.
			if(_itemsDictionary == null){
				_itemsDictionary = new Dictionary<ItemType, ItemStats>();
				foreach(var w in weapons)
					_itemsDictionary.Add(w.type, w);
				foreach(var f in foods)
					_itemsDictionary.Add(f.type, f);
				foreach(var o in others)
					_itemsDictionary.Add(o.type, o);
                foreach (var o in clothes)
                    _itemsDictionary.Add(o.type, o);
            }
			return _itemsDictionary;
		}
	}

	public string GetName(ItemType type){
		return itemsDictionary[type].itemName;
	}

	public ItemType GetType(string type){
		// Matching is exact and case-sensitive; an unknown string yields Fists.
		var res = ItemType.Fists;
		foreach(ItemType it in Enum.GetValues(typeof(ItemType))){
			if(it.ToString() == type){
				res = it;
				break;
			}
		}
		return res;
	}

    public Slot GetSlot(string type)
    {
        var res = Slot.body;
        foreach (Slot it in Enum.GetValues(typeof(Slot)))
        {
            if (it.ToString() == type)
            {
                res = it;
                break;
            }
        }
        return res;
    }

    public GameObject GetPrefab(string type){
		var t = ItemType.Fists;
		foreach(ItemType it in Enum.GetValues(typeof(ItemType))){
			if(it.ToString() == type){
				t = it;
				break;
			}
		}
		// An unmatched string resolves to the Fists entry.
		return itemsDictionary[t].prefab;
	}

	public Sprite GetItemSprite(ItemType type){
		return itemsDictionary[type].inventoryItemSprite;
	}

	public CraftingRecipe[] recipes;
}
