/*
 * Grid slot that takes the object held by InventoryDragHandler on drop. An empty slot parents the
 * dragged object under itself; an occupied slot calls JoinItems, which only logs the pair. item
 * reports the slot's first child, or null when it has none.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InventorySlot : MonoBehaviour, IDropHandler
{	
	public void OnDrop(PointerEventData eventData)
    {
        if(item == null)
        {
            Debug.Log("itemBeingDragged - " + InventoryDragHandler.itemBeingDragged.name);
            InventoryDragHandler.itemBeingDragged.transform.SetParent(this.transform);
        }
        else
        {
            JoinItems(item, InventoryDragHandler.itemBeingDragged);
        }
    }

    private void JoinItems(GameObject go1, GameObject go2)
    {
        Debug.Log("Do join of " + go1 + " + " + go2);
    }

    public GameObject item
    {
        get
        {

            // Only the first child counts as the slot's content.
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }
}
