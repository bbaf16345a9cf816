/// <summary>
/// What the one-cut tutorials of the lobby's screens do on entering their cut: the screen has been
/// explained once it is shown, so the category counts as cleared from then on, even if the game is
/// left before the cut is closed.
/// </summary>
public static class TutorialReciever
{
    public static void Survival()
    {
        SetCleared(Tutorial.Category.Survival);
    }

    public static void Daily()
    {
        SetCleared(Tutorial.Category.Daily);
    }

    public static void Character()
    {
        SetCleared(Tutorial.Category.Character);
    }

    static void SetCleared(Tutorial.Category a_eCategory)
    {
        if (!Tutorial.Instance.IsCompleted(a_eCategory))
            PlayerInfo.Instance.SetTutorialProperty((int)a_eCategory, Tutorial.PropertyClear);
    }
}
