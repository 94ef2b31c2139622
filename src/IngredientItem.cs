/*
 * Represents one row in the recipe details panel: either a consumed ingredient with a required
 * count or a tool item that only has to be owned. The Set overloads fill the icon and name from
 * ItemsSetup, then count the player's stock in InventoryBackpack and paint the background green or
 * red. The verdict is stored in isEnough for RecipeDetails to read. The child icon, background
 * image and label are looked up on first access.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class IngredientItem : MonoBehaviour
{
    private Image _icon;
    private Image _bgrImage;
    private Text _text;

    public Color greenColor = Color.green;
    public Color redColor = Color.red;
    /// <summary>
    /// Result of the last count check; RecipeDetails reads this flag instead of recounting.
    /// </summary>
    public bool isEnough;

    public CraftingIngredient ingredient;
    public ItemType Type;

    /// <summary>
    /// Display name cached by Set so that SetCount and SetCountNeed can put it in the label.
    /// </summary>
    string Recname;

    public Image icon
    {
        get
        {
            if (_icon == null)
            {
                _icon = transform.FindChild("Image").GetComponent<Image>();
            }

            return _icon;
        }
    }
    public Image bgrImage
    {
        get
        {
            if (_bgrImage == null)
            {
                _bgrImage = GetComponent<Image>();
            }

            return _bgrImage;
        }
    }
    public Text text
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponentInChildren<Text>();
            }

            return _text;
        }
    }

    public Image lineImage;

    /// <summary>
    /// Set the Icon of ingredient by it's tupe
    /// </summary>
    /// <param name="type"> Ingredient type </param>
    public void SetIcon(ItemType type)
    {
        SetIcon(ItemsSetup.Instance.GetItemSprite(type));
    }

    public void SetIcon(Sprite sprite)
    {
        icon.sprite = sprite;
    }


    public string  SetName(ItemType type)
    {
        ItemStats s = ItemsSetup.Instance.itemsDictionary[type];

        return s.itemName;
    }

    /// <summary>
    /// Sets the amount of items in ingredient
    /// </summary>
    /// <param name="count"> Number of items the player has</param>
    public void SetCount(int count)
    {
        // E.g. needing 3 Wood with 2 owned shows the name and 2/3 on red; owning 3 or more turns
        // it green.
        text.text = String.Format("{0} {1}/{2}", Recname, count, ingredient.count);
        if (count < ingredient.count)
        {
            bgrImage.color = redColor;
            isEnough = false;
        }
        else
        {
            bgrImage.color = greenColor;
            isEnough = true;
        }
    }

    public void SetCountNeed(int count)
    {

        text.text =  Recname  ;
        // Any non-zero count counts as owned, because a tool is either present or not.
        if (count == 0)
        {
            bgrImage.color = redColor;
            isEnough = false;
        }
        else
        {
            bgrImage.color = greenColor;
            isEnough = true;
        }
    }
    
    /// <summary>
    /// Updates the amount how many items player currently has
    /// </summary>
    public void UpdateCount()
    {
        int c;
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(ingredient.type))
        {
            c = InventoryBackpack.Instance.itemsDictionary[ingredient.type].count;
        }
        else
        {
            c = 0;
        }
        SetCount(c);
    }

    public void UpdateContains()
    {
        int c;
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(Type))
        {
            c = InventoryBackpack.Instance.itemsDictionary[Type].count;
        }
        else
        {
            // A tool missing from the backpack still counts as owned if the player controller
            // returns an index of 0 or more for it.
            if (GameController.Instance.playerController.GetCraftingObject(Type)>=0)
            {
                c = 1;
            }
            else
            {
                c = 0;
            }
        }
        SetCountNeed(c);
    }

    public void SetIngredient(CraftingIngredient ingr)
    {
        ingredient = ingr;
    }

    public void Set(CraftingIngredient ingr)
    {
        SetIngredient(ingr);
        SetIcon(ingr.type);
        // The name must be cached before UpdateCount, because SetCount writes it into the label.
        Recname = SetName(ingr.type);
       
        UpdateCount();
        lineImage.enabled = false;
    }

    public void Set(ItemType ingr)
    {
        Type = ingr;
        SetIcon(ingr);
        Recname = SetName(ingr);
        // The line image is shown on tool rows and hidden on ingredient rows.
        lineImage.enabled = (true);
        UpdateContains();
    }

    /// <summary>
    /// This overload does not set Recname, so the label uses whatever name was cached earlier.
    /// </summary>
    public void Set(CraftingIngredient ingr,int count)
    {
        SetIngredient(ingr);
        SetIcon(ingr.type);
        SetCount(count);
    }
}
