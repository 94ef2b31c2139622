/*
 * Holds shop item prices and values, indexed by name for lookup.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class ShopItemBalance
{
	public string name;
	public int price;
	public float value;
    public override string ToString()
    {
        // Wraps the fields in rich-text colour tags for console output.
        string str = string.Format("<color=green>ShopItem</color> Name:<color=yellow>{0}</color> Price:<color=yellow>{1}</color> Value:<color=yellow>{2}</color>",name, price, value);
        return str;        
    }
}

public class ShopBalance
{
	public Dictionary<string, ShopItemBalance> items;

    public ShopBalance(ShopItemBalance[] itemsList) {
		items = new Dictionary<string, ShopItemBalance>();
		for (int i=0;i<itemsList.Length;i++) {
			AddItem(itemsList[i]);
		}
	}
	
	public void AddItem(ShopItemBalance item) {
		// The first item with a given name wins; later duplicates are ignored instead of throwing.
		if (!items.ContainsKey(item.name)) {
			items.Add(item.name, item);
		}
	}
	
	/// <summary>
	/// Returns null for unknown names, so callers must check the result.
	/// </summary>
	public ShopItemBalance GetItem(string name) {
		if (items.ContainsKey(name)) {
			return items[name];
		} else {
			return null;
		}
	}
}
