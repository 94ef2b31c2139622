/*
 * Quick-access panel holding up to maxHotItemsCount items, one per ItemType, accepted only from
 * the backpack and only for Eat, Use or Equip items. Counts can be set one at a time, or all
 * refreshed from the player's gathered counters, and a counter of zero or less removes that slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryHotPanel : InventoryPanel
{

    static InventoryHotPanel _instance;
    public static InventoryHotPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryHotPanel>();
            }
            return _instance;
        }
    }


    /// <summary>
    /// Defaults to 4; the limit is checked against itemsDictionary.Count.
    /// </summary>
    public int maxHotItemsCount = 4;

    public override bool HaveItem(ItemType type)
    {
        return itemsDictionary.ContainsKey(type);
    }

    public override void AddItem(InventoryItem incomingItem)
    {
        if (incomingItem.usingType == ItemUsingType.Eat || incomingItem.usingType == ItemUsingType.Use || incomingItem.usingType == ItemUsingType.Equip)
        {
            // A drop is refused if it did not come from the backpack, if the panel is full, or if
            // a slot of that type already exists.
            if (incomingItem.parentInventory is InventoryBackpack &&
                itemsDictionary.Count < maxHotItemsCount &&
                !itemsDictionary.ContainsKey(incomingItem.type))
            {
                AddItemButton(incomingItem);
            }
        }
    }

    public override void RemoveItem(InventoryItem item)
    {
        if (item.parentInventory == this)
        {
            RemoveItem(item.type);
        }
    }

    public override void RemoveItem(ItemType type)
    {
        if (itemsDictionary.ContainsKey(type))
        {
            var item = itemsDictionary[type];

            itemsDictionary.Remove(type);
            Destroy(item.gameObject);
        }
    }

    public void UpdateItemCount(ItemType type, int count)
    {
        if (itemsDictionary.ContainsKey(type))
        {
            var item = itemsDictionary[type];
            // Both branches assign the same value, so zero or negative counts are shown as they
            // are and the slot is kept.
            if (item != null)
            {
                if (count > 0)
                {
                    item.count = count;
                }
                else
                {
                    item.count = count;
                }
            }
        }
    }

    public void UpdateItemsCount()
    {
        // items is the child list cached on first access; AddItemButton only adds to
        // itemsDictionary, so slots added later are not visited here.
        foreach (var item in items)
        {
            // The gathered counter array is indexed by the ItemType enum value.
            var count = GameController.Instance.playerData.counterGathered[(int)item.type];
            if (count > 0)
            {
                item.count = count;
            }
            else
            {
                // RemoveItem drops the entry from the dictionary, and destroys it, only when the
                // item belongs to this panel. The next line destroys it again either way.
                RemoveItem(item);
                Destroy(item.gameObject);
            }
        }
    }
}
