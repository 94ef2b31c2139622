/// <summary>
/// Auto-tiling modes for world generation: corner, slope or background tiles.
/// </summary>
public enum AutoTileMode
{
    Corner,
    Slope,
    Background
}
