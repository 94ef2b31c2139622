/// <summary>
/// How a bot behaves toward others, from fleeing through weak and calm to aggressive.
/// </summary>
public enum BotAggressiveness

{

    Flee, Weak, Calm, Aggressive

}
