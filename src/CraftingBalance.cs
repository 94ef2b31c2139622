/*
 * Serializable recipe data. Each recipe lists ingredient types and counts, further required items,
 * the result type and the minimum level.
 */
using UnityEngine;

[System.Serializable]
public class CraftingIngredient {
    public ItemType type;
    public int count;    
}

[System.Serializable]
public class CraftingRecipe {
    public string name;
    public RecipeList recList;
    public ItemType result;    
    public CraftingIngredient[] ingredients;    
    public ItemType[] needItems;    
    public int LvlNeed = 0;
}
