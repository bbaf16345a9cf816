/// <summary>
/// Whether the survival bonus game is running, for which the music plays the bonus track. The bonus
/// game itself is not part of these scripts, so nothing here turns it on.
/// </summary>
public static class BonusManager
{
    public static bool IsActive;
}
