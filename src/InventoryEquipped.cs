/*
 * Panel of equipped tools that only accepts Equip-type items dragged from the backpack and holds
 * one item per item class. A new item replaces any equipped item of the same class. A drop also
 * asks the weapon controller to switch to the dragged item's type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class InventoryEquipped : InventoryPanel
{
    static InventoryEquipped _instance;
    /// <summary>
    /// Lazily cached lookup of the first InventoryEquipped found in the scene.
    /// </summary>
    public static InventoryEquipped Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryEquipped>();
            }
            return _instance;
        }
    }


    public override void OnDrop(PointerEventData eventData)
    {
        // The base OnDrop runs AddItem first. The weapon switch below runs for any dragged item,
        // whether or not AddItem accepted it.
        base.OnDrop(eventData);
        if (InventoryItem.itemBeingDragged != null)
        {
            GameController.Instance.weaponController.ChangeWeaponTo(InventoryItem.itemBeingDragged.type);
        }
    }


    public override bool HaveItem(ItemType type)
    {
        return itemsDictionary.ContainsKey(type);
    }

    public override void AddItem(InventoryItem incomingItem)
    {
        if (incomingItem.usingType == ItemUsingType.Equip)
        {
            if (incomingItem.parentInventory is InventoryBackpack)
            {
                // Any existing tool of the same class is removed and destroyed first, so each
                // class has at most one slot.
                if (itemsDictionary.Values.Any(i => i.itemStats.itemClass == incomingItem.itemStats.itemClass))
                {

                    var tool = itemsDictionary.Values.First(i => i.itemStats.itemClass == incomingItem.itemStats.itemClass);
                    RemoveItem(tool);

                }

                // Equipped items hide their stack count.
                incomingItem.showCount = false;
                AddItemButton(incomingItem);
            }
        }


    }

    public override void RemoveItem(InventoryItem item)
    {
        // Ignores items owned by another panel, so a drag clone cannot delete a slot here.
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
            // The entry leaves the dictionary before its GameObject is destroyed, so later lookups
            // do not see it.
            Destroy(item.gameObject);
        }
    }
}
