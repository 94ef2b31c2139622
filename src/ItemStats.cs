using UnityEngine;
[System.Serializable]
public class ItemStats
{
    public string itemName;
    public ItemClass itemClass;
    public ItemType type;
    public itemsGrade Grade;
    public ItemUsingType usingType;

    public bool hasMessageAfterLoot;
    public bool oneTimeMessageAfterLoot;
    public string messageAfterLoot;

    public bool hasMessageAfterUse;
    public bool oneTimeMessageAfterUse;
    public string messageAfterUse;


    //slot in hotpanel
    public int countOnStart = 1;
    public bool showCount = true;

    //complex item setup ,parameters for
    public ItemType bullettype;

    //base type reference
    public GameObject prefab;

    //for buildableitem
    public buildMode buildMode;

    //for setup item in inventory , eat , use button restore
    public Sprite inventoryItemSprite;
}
