/// <summary>
/// Android immersive mode: hides the phone's navigation bar over the game.
/// </summary>
public static class DisableSystemUI
{
    public static void DisableNavUI()
    {
        Services.NavigationBar.Hide();
    }
}
