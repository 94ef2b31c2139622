/// <summary>
/// Crafting recipe categories: main, weapons, foods, chemistry, buildings, cooking and clothes.
/// </summary>
public enum RecipeList
{

    Main, Weapons, Foods, Chemistry, Buildings, Cook, Clothes

}
