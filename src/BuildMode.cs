/// <summary>
/// Build placement modes: none, normal, or crafting limited to floors.
/// </summary>
public enum buildMode
{

    None, Normal, OnlyFloorCraft

}
