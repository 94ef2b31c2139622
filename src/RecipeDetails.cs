/*
 * Fills the right-hand crafting panel for one recipe and performs the craft. Set puts the recipe's
 * ingredients into the first child IngredientItem rows and its tools into the rows after them.
 * UpdateCount then refreshes their isEnough flags, and CheckCanCraft reads those together with
 * level, inventory space and campfire state to colour the button. Craft plays a sound and runs the
 * work animation, whose callback crafts through GameController, wears down an owned tool and calls
 * Set again to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RecipeDetails : MonoBehaviour
{
    private static RecipeDetails _instance;
    public Image icon;
    public Text Recname;
    public AudioSource soundCraft;

    public Image CraftButton;
    public Text CraftButtonText;
    public Text AttText;

    private IngredientItem[] _ingredients;

    public static RecipeDetails Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipeDetails>();
            }

            return _instance;
        }
    }

    public IngredientItem[] ingredients
    {
        get
        {
            if (_ingredients == null)
            {
                // Rows are collected once from the children, so the panel needs at least as many
                // rows as a recipe has ingredients plus tools.
                _ingredients = GetComponentsInChildren<IngredientItem>();
            }

            return _ingredients;
        }
    }

    public CraftingRecipe recipe;

    public void Set(CraftingRecipe rcp)
    {
       recipe = rcp;
       
       icon.sprite = ItemsSetup.Instance.GetItemSprite(rcp.result);
       Recname.text = ItemsSetup.Instance.GetName(rcp.result);
        for (int i = 0; i < ingredients.Length; i++)
        {
            if (i < rcp.ingredients.Length)
            {
                ingredients[i].gameObject.SetActive(true);
                ingredients[i].Set(rcp.ingredients[i]);
            }
            else
            {
                ingredients[i].gameObject.SetActive(false);
            }
        }
        // Tool rows start right after the ingredient rows; every tool after the first (j above 0)
        // is hidden, leaving one visible until UpdateCount picks an owned one.
        for (int i = rcp.ingredients.Length, j = 0; i < ingredients.Length; i++, j++)
        {
            if (j < rcp.needItems.Length)
            {
                ingredients[i].gameObject.SetActive(true);
                ingredients[i].Set(rcp.needItems[j]);
            }
            else
            {
                ingredients[i].gameObject.SetActive(false);
            }


            if (j > 0)
                ingredients[i].gameObject.SetActive(false);
        }
        UpdateCount();

        // On failure AttText keeps whatever CheckCanCraft left; only success hides it.
        if (!CheckCanCraft()) 
            CraftButton.color = Color.red;
        else
        {
            AttText.enabled = false; CraftButton.color = Color.white;
        }
    }


    /// <summary>
    ///Updates count text of the all ingredients.
    /// </summary>
    public void UpdateCount()
    {
        for (int i = 0; i < recipe.ingredients.Length; i ++  )
        {
            ingredients[i].UpdateCount();
        }

        // Tools are checked in order, and the first one owned hides all tool rows and shows only
        // itself, e.g. with Axe then Knife where only Knife is owned, Knife stays visible.
        int start=recipe.ingredients.Length;
    
            for (int i = 0; i < recipe.needItems.Length; i++)
            {

                ingredients[i + start].UpdateContains();
               
                if ( ingredients[i + start].isEnough)
                {
                    for (int j = 0; j < recipe.needItems.Length; j++)
                    {
                        ingredients[j + start].gameObject.SetActive(false);
                    }
                    ingredients[i + start].gameObject.SetActive(true);
                 break;
                }
            }
        
    }

    /// <summary>
    /// Method that crafts the items by the recipe
    /// </summary>
    public void Craft()
    {
        if (CheckCanCraft())
        {
            soundCraft.Play();
            // CraftTheItem runs as the callback after the craft cooldown, not right away.
            StartCoroutine(GameController.Instance.WorkAnimation(CraftTheItem, GameController.Instance.craftCooldown));
        }
    }
    void CraftTheItem()
    {
        
        GameController.Instance.CraftItem(recipe);
        // Tool wear and the analytics event happen only when GameController reports the craft
        // could be looted.
        if (GameController.Instance.canloot) { 
        GameController.Instance.weaponController.UpdateBullet();
        for (int i = 0; i < recipe.needItems.Length; i++)
        {
            
            ItemType t = recipe.needItems[i];
            if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(t))
            {
               

                // A result of -1 means the weapon controller has no number for this item; the loop
                // then ends without wearing anything.
                int n = GameController.Instance.weaponController.GetNumber(t);
                if (n == -1)
                {
                     n = GameController.Instance.playerController.GetCraftingObject(t);
                break;
                }
                Weapon w = WeaponController.Instance.GetWeapon(n);
                // E.g. Durability 10 with DurabilityOnUse 4 leaves 6; reaching 0 or less consumes
                // one item and restores full durability for the next copy.
                w.Durability -= w.DurabilityOnUse;
                if (w.Durability <= 0.0f)
                {

                    w.Durability = w.DurabilityMax;
                    w.isEnchanted = false;
                    GameController.Instance.ConsumeItem(w.itemType);
                    LootJournal.Instance.AddText(w.itemType.ToString() + " is broken", ItemsSetup.Instance.itemsDictionary[w.itemType].inventoryItemSprite);
                    // Falls back to fists only if the broken item was in hand and no copies remain
                    // in the backpack.
                    if (WeaponController.Instance.GetCurrentWeapon().itemType == w.itemType && !InventoryBackpack.Instance.itemsDictionary.ContainsKey(w.itemType))
                        GameController.Instance.Equip(ItemType.Fists);
                }
                break;
            }
        }
        LANRIDORFlurry.Instance.pSetEventKeyVal("Craft Item", recipe.result.ToString());
    }
        // Redraws the panel so counts and button state reflect the consumed items.
        Set(recipe);
    }
    public bool CheckCanCraft()
    {
        bool res = true;

        if (GameController.Instance.playerLVL >= recipe.LvlNeed) { 
		CraftButtonText.text = "Craft";
        // A full inventory still allows crafting when the result already has a backpack entry.
        if (GameController.Instance.playerData.InventorySize < GameController.Instance.playerData.InventoryMaxSize)
        {
            res = true;
        }
        else
        {
            res = false;
            AttText.enabled = true;
            if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(recipe.result))
            {
                res = true;
            }
            else
                CraftButtonText.text = "Inventory    is full";
        }
		if(res)
        for (int i = recipe.ingredients.Length; i < recipe.needItems.Length + recipe.ingredients.Length; i++)
        {
            res = false;
            if (ingredients[i].isEnough)
            {
                res = true;
                break;
            }
            else
            {
                if (GameController.Instance.playerController.GetCraftingObject(ingredients[i].Type) !=-1)
                {
                    res = true;
                    break;
                }
            }
        }
         if(res)
        for (int i = 0; i < recipe.ingredients.Length; i++)
        {
            if (!ingredients[i].isEnough)
            {
                res = false;
                break;
            }

               
        }

        // Cooking recipes also need canCook, and this check overrides the button text set above.
        if (recipe.recList == RecipeList.Cook)
            {
                if (!GameController.Instance.canCook)
                {
                    res = false;
                    CraftButtonText.text = "Campfire is required";
                }
            }
        }
        else
        {
            // Below the required level nothing else is checked and the button names the level
            // needed.
            res = false;          
                    CraftButtonText.text = "Level "+ recipe.LvlNeed.ToString() +" is required";                
        
        }
        return res;
    }
}
