/// <summary>
/// A bot's current activity: idle, walking, running, dead or attacking.
/// </summary>
public enum BotState

{

    Idle, Walk, Run, Death, Attack

}
