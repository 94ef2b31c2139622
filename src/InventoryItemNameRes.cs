/*
 * Sets its own Text label, once at Start, to a display name for the linked item's type. Fists get
 * an empty label. Carrot, leather, rope, cloth and the clothing types, along with any type without
 * a case, keep whatever text the label already had. Several labels differ from their enum names:
 * Bottle reads "Water", Club reads "Stone Axe", and the B-prefixed building pieces read as
 * furniture or structure names.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemNameRes : MonoBehaviour
{
    Text txt;

    public InventoryItem inv;
    private void Start()
    {
        // A Text component must be on the same GameObject, and inv must be assigned, or the switch
        // below fails.
        txt = GetComponent<Text>();

        // Runs only once, so a later change to inv.type does not update the label.
        switch (inv.type)
        {

        case ItemType.Fists: txt.text = string.Empty; break;
        case ItemType.PickAxe: txt.text = "Pick Axe"; break;
        case ItemType.Knife: txt.text = "Knife"; break;
        case ItemType.Axe: txt.text = "Axe"; break;
        // Club is shown as "Stone Axe".
        case ItemType.Club: txt.text = "Stone Axe"; break;
        case ItemType.Sword: txt.text = "Sword"; break;
        case ItemType.Bow: txt.text = "Bow"; break;
        case ItemType.Arrow: txt.text = "Arrow"; break;
        case ItemType.FishingPole: txt.text = "Fishing Pole"; break;
        case ItemType.Wood: txt.text = "Wood"; break;
        case ItemType.Stone: txt.text = "Stone"; break;
        case ItemType.Iron: txt.text = "Iron"; break;
        case ItemType.Flower: txt.text = "Flower"; break;
        // Bottle is shown as "Water".
        case ItemType.Bottle: txt.text = "Water"; break;
        case ItemType.Campfire: txt.text = "Campfire"; break;
        case ItemType.Flint: txt.text = "Flint"; break;
        case ItemType.Charcoal: txt.text = "Charcoal"; break;
        case ItemType.Fiber: txt.text = "Fiber"; break;
        case ItemType.Fish: txt.text = "Fish"; break;
        case ItemType.Meat: txt.text = "Meat"; break;
        case ItemType.FriedMeat: txt.text = "Fried Meat"; break;
        case ItemType.HealPotion: txt.text = "Heal Potion"; break;

        case ItemType.FirstAidAdd: txt.text = "First AID"; break;

        // Seed types are labelled with the plant name alone.
        case ItemType.SunflowerSeed: txt.text = "Sunflower"; break;
        case ItemType.CornSeed: txt.text = "Corn"; break;
        case ItemType.CarrotSeed: txt.text = "Carrot"; break;
        // A bare break assigns nothing, so the label keeps its existing text.
        case ItemType.Carrot: break;
        case ItemType.Oil: txt.text = "Oil"; break;

        case ItemType.AnimalSkin: txt.text = "Animal Skin"; break;
        case ItemType.Leather: break;
        case ItemType.Rope: break;
        case ItemType.Cloth: break;

        case ItemType.BFloor: txt.text = "Floor"; break;
        case ItemType.BRoof: txt.text = "Roof"; break;
        case ItemType.BWall: txt.text = "Wall"; break;
        // WD and WW wall variants are shown as Door and Window.
        case ItemType.BWallWD: txt.text = "Door"; break;
        case ItemType.BWallWW: txt.text = "Window"; break;
        case ItemType.BTable: txt.text = "Big Table"; break;
        case ItemType.BTableM: txt.text = "Table"; break;
        case ItemType.BTableS: txt.text = "Small Table"; break;
        case ItemType.BStair: txt.text = "Stair"; break;
        case ItemType.BBed: txt.text = "Bed"; break;
        case ItemType.BBox: txt.text = "Box"; break;
        // These three workbench labels, and MetalTrap, have no spaces between words.
        case ItemType.BTableA: txt.text = "ChemistryTable"; break;
        case ItemType.BTableW: txt.text = "WeaponTable"; break;
        case ItemType.BTableB: txt.text = "WorkShop"; break;
        case ItemType.BTorch: txt.text = "Torch"; break;
        case ItemType.BMetalTrap: txt.text = "MetalTrap"; break;

        // Clothing types keep their existing label text.
        case ItemType.ClothShirt: break;

        case ItemType.ClothPlants: break;

        case ItemType.ClothBoots: break;
        }
    }
}
