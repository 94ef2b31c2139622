/// <summary>
/// Ways an item can be used; NotSet is -1, which keeps it apart from None at 0.
/// </summary>
public enum ItemUsingType
{

    NotSet = -1,None = 0, Eat, Use, Equip, PlayPhrase, Loot, Poot, Wear, Enchant

}
