/// <summary>
/// Playthrough states: playing, paused, won, lost, or in the tutorial.
/// </summary>
public enum GameState
{
    Play,
    Pause,
    Win,
    Lose,
    Tutorial
}
