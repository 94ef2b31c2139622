/*
 * Abstract base for inventory panels that act as drop targets. OnDrop passes the dragged clone to
 * the subclass's AddItem, which decides whether to accept it. AddItemButton then reparents the
 * clone and registers it. Items are kept in a dictionary keyed by ItemType, built lazily from the
 * panel's children, plus a separate list cached the same way.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class InventoryPanel : MonoBehaviour, IDropHandler
{
    static InventoryPanel _instance;
    /// <summary>
    /// Returns the first InventoryPanel of any subclass found in the scene, so which panel it
    /// returns is not fixed.
    /// </summary>
    public static InventoryPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InventoryPanel>();
            }
            return _instance;
        }
    }
    Dictionary<ItemType, InventoryItem> _itemsDictionary;
    public Dictionary<ItemType, InventoryItem> itemsDictionary
    {
        get
        {
            if (_itemsDictionary == null)
            {
                // Built from children on first access. Dictionary.Add throws if two children share
                // an ItemType.
                InventoryItem[] items = GetComponentsInChildren<InventoryItem>();
                _itemsDictionary = new Dictionary<ItemType, InventoryItem>();
                foreach (var item in items)
                {
                    _itemsDictionary.Add(item.type, item);
                }
            }
            return _itemsDictionary;
        }
    }

    List<InventoryItem> _items;
    public List<InventoryItem> items
    {
        get
        {
            if (_items == null)
            {
                // A separate snapshot of the children. AddItemButton does not add to it, so it can
                // fall out of step with itemsDictionary.
                _items = GetComponentsInChildren<InventoryItem>().ToList();
            }
            return _items;
        }
    }

    UnityEngine.UI.GridLayoutGroup _gridLayoutGroup;
    public UnityEngine.UI.GridLayoutGroup gridLayoutGroup
    {
        get
        {
            if (_gridLayoutGroup == null)
            {
                _gridLayoutGroup = GetComponent<UnityEngine.UI.GridLayoutGroup>();
            }
            return _gridLayoutGroup;
        }
        set { _gridLayoutGroup = value; }
    }




    public virtual void OnDrop(PointerEventData eventData)
    {
        if (InventoryItem.itemBeingDragged != null)
        {
            AddItem(InventoryItem.itemBeingDragged);
        }
    }

    public virtual void AddItemButton(InventoryItem incomingItem)
    {
        // Moving the clone out of floatingParent is what stops InventoryItem.OnEndDrag from
        // destroying it.
        incomingItem.transform.SetParent(transform, false);
        incomingItem.parentInventory = this;
        // Turns raycasts back on, since MakeItemFloating switched them off for the drag.
        incomingItem.canvasGroup.blocksRaycasts = true;
        // Add throws if this type is already a key, so subclasses must check or remove first.
        itemsDictionary.Add(incomingItem.type, incomingItem);
    }

    public abstract void AddItem(InventoryItem incomingItem);

    public abstract void RemoveItem(InventoryItem item);

    public abstract bool HaveItem(ItemType type);

    public abstract void RemoveItem(ItemType type);
}
