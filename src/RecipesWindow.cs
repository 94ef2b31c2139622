/*
 * Builds the recipe list by instantiating one RecipeItem per recipe in the chosen list, selecting
 * the first to fill RecipeDetails and greying out buttons whose recipes cannot be made. OnEnable
 * builds from the player's current list and changeReclist from a list name; both clear the grid
 * first. Start sets isStarted and calls OnEnable again, because Unity's first OnEnable comes
 * before Start and builds nothing then.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class RecipesWindow : MonoBehaviour
{
    private static RecipesWindow _instance;

    public GameObject recipeItemPrefab;
    public Transform recipesGridTrf;
    public List<RecipeItem> recipeItems;

    public Color activeColor = Color.white;
    public Color inactiveColor = Color.gray;

    public Sprite ActiveSprite;
    public Sprite inActiveSprite;

    /// <summary>
    /// Holds off building until Start has run; isInitialized stays false in this class, so the list
    /// is rebuilt on every enable or list change.
    /// </summary>
    private bool isStarted = false;
    private bool isInitialized = false;

    public PlayerData pdata;

    public static RecipesWindow Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RecipesWindow>();
            }

            return _instance;
        }
    }

    void Start()
    {
        isStarted = true;
        OnEnable();
    }

    public void DeleteChildrens(Transform tr)
    {
        // Only children with a RecipeItem are removed; Destroy takes effect at frame end, so old
        // rows still exist while new ones are added.
        foreach (RecipeItem item in tr.GetComponentsInChildren<RecipeItem>())
        {
            Destroy(item.gameObject);
        }
    }



    /// <summary>
    /// Initializes crafting recipes.
    /// </summary>
    void OnEnable()
    {



    DeleteChildrens(recipesGridTrf);

        if (!isInitialized && isStarted)
        {
            recipeItems = new List<RecipeItem>();
            foreach (CraftingRecipe recipe in ItemsSetup.Instance.recipes)
            {

                // Only recipes in the player's current list get a button.
                if (recipe.recList == GameController.Instance.playerData.recList)
                {
                    GameObject o = Instantiate(recipeItemPrefab);
                    RecipeItem item = o.GetComponent<RecipeItem>();
                    item.craftingRecipe = recipe;
                    // Passing false keeps the prefab's local layout values instead of its world
                    // position.
                    o.transform.SetParent(recipesGridTrf, false);
                    item.text.text = ItemsSetup.Instance.itemsDictionary[recipe.result].itemName;
                    // The item name is put in front of the clone name, so rows can be told apart
                    // in the hierarchy.
                    o.name = item.text.text + o.name;

                    recipeItems.Add(item);
                }
            }
        }
        // Selecting the first recipe keeps the details panel from showing a recipe from another
        // list.
        if (recipeItems != null && recipeItems.Count > 0)
            recipeItems.First().ItemClick();
        UpdateAvailability();

    }

    /// <summary>
    /// recipe type chaging
    /// </summary>
    /// <param name="recipetype"></param>
    public void changeReclist(string recipetype)
    {
        DeleteChildrens(recipesGridTrf);

        if (!isInitialized && isStarted)
        {
            recipeItems = new List<RecipeItem>();
            foreach (CraftingRecipe recipe in ItemsSetup.Instance.recipes)
            {

                // Matches the enum member's name, so the string from the UI event must spell a
                // RecipeList member exactly, e.g. Cook.
                if (recipe.recList.ToString() == recipetype)
                {
                    GameObject o = Instantiate(recipeItemPrefab);
                    RecipeItem item = o.GetComponent<RecipeItem>();
                    item.craftingRecipe = recipe;
                    o.transform.SetParent(recipesGridTrf, false);
                    item.text.text = ItemsSetup.Instance.itemsDictionary[recipe.result].itemName;
                    o.name = item.text.text + o.name;

                    recipeItems.Add(item);
                }
            }
           
        }
        if (recipeItems != null && recipeItems.Count>0)
        recipeItems.First().ItemClick();
        UpdateAvailability();
    }



    public void UpdateAvailability()
    {
       
            
       
            // A recipe is available when each ingredient has enough backpack count and each tool
            // is in the backpack or known to the player controller.
            foreach (RecipeItem item in this.recipeItems)
            {
                bool res = true;

                foreach (CraftingIngredient ingr in item.craftingRecipe.ingredients)
                {
                    // E.g. needing 3 with 2 in the backpack marks the recipe inactive.
                    if (!InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingr.type) || ingr.count > InventoryBackpack.Instance.itemsDictionary[ingr.type].count)
                    {
                        res = false;
                        break;
                    }
                }
                if (res)
                {
                    foreach (ItemType ite in item.craftingRecipe.needItems)
                    {
                        if (!InventoryBackpack.Instance.itemsDictionary.ContainsKey(ite) && (GameController.Instance.playerController.GetCraftingObject(ite) == -1))
                        {
                            res = false;
                            break;
                        }
                    }
                }

                ColorBlock cb = item.button.colors;

               Image i =  item.GetComponent<Image>();
                Sprite s = i.sprite;
                if (!res)
                {
                    cb.normalColor = inactiveColor;
                }
                else
                {
                    cb.normalColor = activeColor;
                }
                // Highlight is set to the normal colour, so hovering does not show a different
                // state.
                cb.highlightedColor = cb.normalColor;
                item.button.colors = cb;
            }
        }

    }
