/// <summary>
/// App build variants, each pairing a store with a free or full iOS edition.
/// </summary>
public enum AppType
{
    GooglePlay_iOsFree,
    Amazon_iOsFull
}
