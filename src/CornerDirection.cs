/// <summary>
/// Diagonal direction of a corner tile: none, forward slash or backward slash.
/// </summary>
public enum CornerDirection
{
    None,
    ForwardSlash,
    BackwardSlash
}
