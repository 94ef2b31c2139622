/// <summary>
/// Bot kinds by movement: ground, bird or fish, or a tamed animal.
/// </summary>
public enum BotType

{

    Ground, Bird, Fish, TamedAnimal

}
