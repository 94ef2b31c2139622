/// <summary>
/// Bot kinds by movement: ground, bird or fish.
/// </summary>
public enum BotType

{

    Ground, Bird, Fish

}
