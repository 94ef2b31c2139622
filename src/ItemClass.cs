/// <summary>
/// Broad item categories; Clothes is pinned to 100, the others take 0 to 2.
/// </summary>
public enum ItemClass
{

        Weapon,Food,Others,Clothes = 100

}
