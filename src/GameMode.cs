/// <summary>
/// Game modes numbered from 1, Missions 1 and Survival 2, so 0 names no mode.
/// </summary>
public enum GameMode
{
    Missions = 1,
    Survival
}
