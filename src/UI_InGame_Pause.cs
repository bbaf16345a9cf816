using UnityEngine;

/// <summary>
/// In-game pause screen. UIManager pauses time when it shows it and resumes in Continue_Game.
/// </summary>
public class UI_InGame_Pause : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
