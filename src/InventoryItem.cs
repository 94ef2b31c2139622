/*
 * One inventory slot in the UI, holding its item type, a count label, a durability bar and a
 * crystal marker for enchanted weapons. Dragging makes a clone under a shared floating parent on
 * the canvas and stores it in the static itemBeingDragged. Panels read that clone in their OnDrop
 * and take it over by reparenting it; a clone still floating when the drag ends is destroyed. A
 * click dispatches on usingType to eating, using, equipping, wearing, enchanting, or moving items
 * between the backpack and a box.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventoryItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    InventoryPanel _parentInventory;
    /// <summary>
    /// Resolved from the nearest InventoryPanel ancestor on first read. Drag clones and
    /// AddItemButton set it explicitly.
    /// </summary>
    public InventoryPanel parentInventory
    {
        get
        {
            if (_parentInventory == null)
            {
                _parentInventory = GetComponentInParent<InventoryPanel>();
            }
            return _parentInventory;
        }
        set { _parentInventory = value; }
    }
    public ItemType type;
    /// <summary>
    /// NotSet marks "not looked up yet". The first read fetches the usingType from ItemsSetup for
    /// this type, and the setter can override it.
    /// </summary>
    ItemUsingType _usingType = ItemUsingType.NotSet;
    public ItemUsingType usingType
    {
        get
        {
            if (_usingType == ItemUsingType.NotSet)
            {
                _usingType = ItemsSetup.Instance.itemsDictionary[type].usingType;
            }
            return _usingType;
        }
        set { _usingType = value; }
    }
    int _count;
    public int count
    {
        get
        {
            return _count;
        }
        // Writing the count also updates the label, so a child named "Count" must exist before the
        // first assignment.
        set
        {
            countText.text = value.ToString();
            _count = value;
        }
    }
    public bool showCountOnStart = true;
    bool _showCount;
    public bool showCount
    {
        get { return _showCount; }
        set
        {
            countText.enabled = value;
            _showCount = value;
        }
    }
    UnityEngine.UI.Text _countText;
    public UnityEngine.UI.Text countText
    {
        get
        {
            if (_countText == null)
            {
                // Expects a child named "Count" carrying a Text component.
                _countText = transform.Find("Count").GetComponent<UnityEngine.UI.Text>();
            }
            return _countText;
        }
    }
    UnityEngine.UI.Image _durabilityBar;
    public UnityEngine.UI.Image durabilityBar
    {
        get
        {
            if (_durabilityBar == null)
            {
                // Expects a child named "Bar" carrying an Image, used as a fill bar.
                _durabilityBar = transform.Find("Bar").GetComponent<UnityEngine.UI.Image>();
            }
            return _durabilityBar;
        }
    }


    /// <summary>
    /// Shared by every item, so only one drag is tracked at a time. It is set in OnBeginDrag, read
    /// by panels in OnDrop and cleared in OnEndDrag.
    /// </summary>
    public static InventoryItem itemBeingDragged;
    public Vector3 startPosition;
    public Transform startParent;

    public GameObject crystalSprite;
    CanvasGroup _canvasGroup;
    public CanvasGroup canvasGroup
    {
        get
        {
            if (_canvasGroup == null)
            {
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }
    static Transform _floatingParent;
    /// <summary>
    /// Created once, under the first Canvas found, with worldPositionStays false, and reused by all
    /// drags.
    /// </summary>
    public static Transform floatingParent
    {
        get
        {
            if (_floatingParent == null)
            {
                var canvas = FindObjectOfType<Canvas>();
                var go = new GameObject("floatingParent");
                go.transform.SetParent(canvas.transform, false);
                _floatingParent = go.transform;
            }
            return _floatingParent;
        }
    }

    public static bool canDrag;

    public ItemStats itemStats;

    /// <summary>
    /// Runs each time the slot is activated, so toggling the GameObject off and on refreshes its
    /// durability bar and crystal marker.
    /// </summary>
    private void OnEnable()
    {
        if (itemStats.itemClass == ItemClass.Weapon)
        {
            var weaponNumber = GameController.Instance.weaponController.GetNumber(itemStats.type);
            // A negative weapon number means the controller has no such weapon, and the bar is
            // hidden.
            if (weaponNumber >= 0)
            {
                this.durabilityBar.gameObject.SetActive(true);
                var weapon = WeaponController.Instance.GetWeapon(weaponNumber);
                this.durabilityBar.fillAmount = weapon.Durability / weapon.DurabilityMax;
            }
            else
            {
                this.durabilityBar.gameObject.SetActive(false);
            }
        }
        else if (itemStats.itemClass == ItemClass.Clothes)
        {
            this.durabilityBar.gameObject.SetActive(true);
            // Clothes are looked up in the cloth controller by item type, and the bar shows
            // current durability over the maximum from their stats.
            this.durabilityBar.fillAmount = GameController.Instance.clothController.clothes[itemStats.type].Durability / GameController.Instance.clothController.clothes[itemStats.type].Stats.DurabilityMax;
        }
        else
        {
            this.durabilityBar.gameObject.SetActive(false);
        }

        CheckCrystal();
    }

    private void Start()
    {
        // Sets the starting count visibility. InventoryEquipped later sets showCount to false on
        // items it takes.
        showCount = showCountOnStart;
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        // The clone is created under floatingParent rather than a panel, so its source panel is
        // copied over. AddItem checks that source to learn where a drop came from.
        itemBeingDragged = Instantiate(this, transform.position, transform.rotation, floatingParent);
        itemBeingDragged.parentInventory = parentInventory;
        // The coroutine runs on the original item and prepares the clone at the end of the frame.
        StartCoroutine(PrepareToDrag());
    }

    IEnumerator PrepareToDrag()
    {
        yield return new WaitForEndOfFrame();
        itemBeingDragged.MakeItemFloating();
    }

    public void MakeItemFloating()
    {
        startPosition = transform.position;
        startParent = transform.parent;
        // Turning off raycast blocking on the clone lets the pointer reach the panel beneath it,
        // so that panel receives OnDrop.
        canvasGroup.blocksRaycasts = false;
        Debug.Log("PrepareToDrag : " + gameObject.name);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The clone follows the pointer's screen position.
        itemBeingDragged.transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A panel that accepted the drop has already reparented the clone in OnDrop. A clone still
        // under floatingParent was refused and is discarded.
        if (itemBeingDragged.transform.parent == floatingParent)
        {
            Destroy(itemBeingDragged.gameObject);
        }
        itemBeingDragged = null;
    }

    public void ItemClick()
    {
        // NotSet and any unlisted type fall to default and do nothing, as does PlayPhrase, whose
        // body is empty.
        switch (usingType)
        {
            case ItemUsingType.Eat:
                Eat();
                break;
            case ItemUsingType.Use:
                Use();
                break;
            case ItemUsingType.Equip:
                Equip();
                break;
            case ItemUsingType.PlayPhrase:
                PlayPhrase();
                break;
            case ItemUsingType.Loot:
                Loot();
                break;
            case ItemUsingType.Poot:
                Poot();
                break;
            case ItemUsingType.Wear:
                Wear();
                break;
            case ItemUsingType.Enchant:
                Enchant();
                break;

            default:
                break;
        }
    }

    public void Eat()
    {
        GameController.Instance.Eat(this.type);
    }
    public void Use()
    {
        GameController.Instance.CreateItem(this.type);
    }

    public void Equip()
    {
        // Sends a "Use Item" event with the type name through LANRIDORFlurry before equipping.
        LANRIDORFlurry.Instance.pSetEventKeyVal("Use Item", type.ToString());
        GameController.Instance.Equip(this.type);
    }
    public void PlayPhrase()
    {

    }
    public void Loot()
    {
        // The count is pushed to the backpack box first. The item leaves BoxPack only when
        // GameController allows looting.
        InventoryBackpackBox.Instance.UpdateItemCount(this.type, count);
        if (GameController.Instance.canloot)
        {
            BoxPack.Instance.RemoveItem(this.type, true);
        }
    }

    public void Poot()
    {
        // The mirror of Loot: the count goes to BoxPack first, and the item is removed from the
        // backpack and the backpack box only when BoxPack.CanPoot is true.
        BoxPack.Instance.UpdateItemCount(this.type, count);
        if (BoxPack.Instance.CanPoot)
        {
            InventoryBackpack.Instance.RemoveItemFull(type);
            InventoryBackpackBox.Instance.RemoveItem(this.type, true);
        }
    }

    public void Wear()
    {
        GameController.Instance.Wear(this.type);
    }

    public void Enchant()
    {
        // Reads the first equipped entry. Bare fists are skipped; for anything else, a
        // confirmation window opens with TakeEnchant as the accept action and no denial action.
        var tool = InventoryEquipped.Instance.itemsDictionary.ElementAt(0);
        if (tool.Key != ItemType.Fists)
        {
            ModalWindow.Instance.ShowWindow("This tool in your hands become magical. Are your sure that you want to do it ?", TakeEnchant, null);
        }
    }

    private void TakeEnchant()
    {
        SoundManager.Instance.PlaySound("MagicCrystalEnchant",true);
        // Acts on the weapon controller's current weapon, refilling its durability and marking it
        // enchanted before the crystal is consumed.
        var weapon = GameController.Instance.weaponController.weapons[GameController.Instance.weaponController.currentWeaponId];
        weapon.Durability = weapon.DurabilityMax;
        weapon.isEnchanted = true;
        GameController.Instance.ConsumeItem(ItemType.MagicCrystal);
        var prevItem = InventoryEquipped.Instance.itemsDictionary.ElementAt(0);
        // The same first equipped item is switched off and then on, which re-runs its OnEnable and
        // redraws its durability bar and crystal marker.
        prevItem.Value.gameObject.SetActive(false);
        InventoryEquipped.Instance.itemsDictionary.ElementAt(0).Value.gameObject.SetActive(true);
        InventoryBackpack.Instance.CheckAllCrystals();
        LANRIDORFlurry.Instance.pSetEventKeyVal("Use Item", type.ToString());
        GameController.Instance.Equip(weapon.itemType);
        print("cast spell on " + weapon.weaponName);
    }

    /// <summary>
    /// Only weapon items get a marker. It is created once, parented to the slot at a local offset
    /// of (21, -21), while a matching weapon is enchanted, and destroyed when that weapon is no
    /// longer enchanted.
    /// </summary>
    public void CheckCrystal()
    {
        if (itemStats.itemClass == ItemClass.Weapon)
        {
            foreach (var item in GameController.Instance.weaponController.weapons)
            {
                if (item.itemType == type)
                {
                    if (item.isEnchanted)
                    {
                        if (crystalSprite == null)
                        {
                            crystalSprite = Instantiate(GameController.Instance.crystalSpritePrefab, Vector3.zero, Quaternion.identity);
                            crystalSprite.transform.SetParent(transform);
                            crystalSprite.transform.localPosition = new Vector3(21, -21, 0);
                        }
                    }
                    else
                    {
                        if (crystalSprite != null)
                        {
                            Destroy(crystalSprite);
                            crystalSprite = null;
                        }
                    }
                }
            }
        }
    }
}
