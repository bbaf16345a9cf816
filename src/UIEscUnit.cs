using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Put on a screen or popup that Esc closes. Open screens are kept in the order they were opened,
/// so the last entry of ListEscControll is the topmost one. A screen closed under an open one stays
/// listed until the ones above it close, so that UIManager can close several screens in one pass by
/// index; the last entry is always an open one.
/// </summary>
public class UIEscUnit : MonoBehaviour
{
    public static List<UIEscUnit> ListEscControll = new List<UIEscUnit>();

    void OnEnable()
    {
        ListEscControll.Remove(this);
        ListEscControll.Add(this);
    }

    void OnDisable()
    {
        if (ListEscControll.Count == 0 || ListEscControll[ListEscControll.Count - 1] != this)
            return;
        do
            ListEscControll.RemoveAt(ListEscControll.Count - 1);
        while (ListEscControll.Count > 0 && !ListEscControll[ListEscControll.Count - 1].isActiveAndEnabled);
    }

    public void Use()
    {
        if (!isActiveAndEnabled)
            return;
        // A popup closes as if Cancel was tapped, so its callback still runs. The in-game pause
        // closes by resuming the game. Any other screen is just hidden.
        UI_Popup popup = GetComponent<UI_Popup>();
        if (popup != null)
        {
            popup.OnCancel();
            return;
        }

        if (GetComponent<UI_InGame_Pause>() != null)
        {
            UIManager.Instance.Continue_Game();
            return;
        }

        gameObject.SetActive(false);
    }
}
