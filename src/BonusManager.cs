/// <summary>
/// The survival bonus round: the survival mode sets IsActive while it runs, and the music plays the
/// bonus track for it.
/// </summary>
public static class BonusManager
{
    public static bool IsActive;
}
