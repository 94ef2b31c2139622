/*
 * Drives one equipment slot button in the armory screen: it shows the worn item's icon and a
 * durability fill, and on click unequips the item back into the inventory. The sprite cached in
 * Awake is the empty-slot look, restored whenever the slot falls back to Fists. UpdateSprites
 * first checks Type against the cloth controller's worn map, then draws the bar.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ArmoryItemSprite : MonoBehaviour
{
    public Sprite TempSprite;
    public Image SlotImage;
    public Image DurabilityBar;
    public ItemType Type;

    public Slot slot;

    void OnEnable()
    {
        UpdateSprites();
    }
    void Awake()
    {
        SlotImage = GetComponent<Image>();
        // Captures the editor-assigned sprite as the empty-slot image that unequipping and the
        // worn-map check restore.
        TempSprite = SlotImage.sprite;
    }
    public void UpdateSprites()
    {

        // If the cloth controller no longer lists this slot as worn, Type is reset so the bar
        // below never reads clothes data for an item that is not worn.
        if (Type != ItemType.Fists && !GameController.Instance.clothController.weared.ContainsKey(slot))
        {
            print(Type.ToString()+" "+slot.ToString() +" not found. Remove");
            Type = ItemType.Fists;
            SlotImage.sprite = TempSprite;
        }


        if (Type!=ItemType.Fists)
        {
            DurabilityBar.gameObject.SetActive(true);
            // Fill is current over max durability, e.g. 30 of 60 gives 0.5.
            DurabilityBar.fillAmount = GameController.Instance.clothController.clothes[Type].Durability / GameController.Instance.clothController.clothes[Type].Stats.DurabilityMax;
        }else
        {
            DurabilityBar.gameObject.SetActive(false);
        }
        
    }

    public void Onclick()
    {
       
      
            
        
        ClothesStats cl = ItemsSetup.Instance.itemsDictionary[Type] as ClothesStats;
        
        // Bag items are refused: only a log message is printed and nothing changes.
        if(Type != ItemType.Fists && cl.slot == Slot.bag)
        {
            print ("рюкзак снять нельзя");
            return;
        }




        // Unequipping needs a free inventory slot, so a full inventory makes the click do nothing;
        // the steps restore the sprite, remove the cloth, add one item to inventory, subtract its
        // bonuses from max stats and redraw.
        if (Type != ItemType.Fists && GameController.Instance.playerData.InventorySize < GameController.Instance.playerData.InventoryMaxSize)
        {
            print("unwear by interface " + Type.ToString());
            SlotImage.sprite = TempSprite;
            GameController.Instance.clothController.RemoveCloth(cl);
            GameController.Instance.LootTheItem(Type, 1,true);
            GameController.Instance.playerData.ChangeMaxStats(-cl.AddHealth, -cl.AddEnergy, -cl.AddWarm, -cl.WarmCoaf, -cl.BagSlotAdd);
            Type = ItemType.Fists;
            UpdateSprites();
        }
        
    }
    
}
