/*
 * Tags a crafting object with the item type it stands for.
 */
using UnityEngine;

public class CraftingObject : MonoBehaviour {
    public ItemType currentType;
}
