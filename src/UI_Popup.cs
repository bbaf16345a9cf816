using System;
using UnityEngine;

/// <summary>
/// Message popup with an OK button, OK and Cancel, or a price (gold) button and Cancel. A tap hides
/// the popup first and then calls back true for OK and false for Cancel, so the callback may open
/// the popup again.
/// </summary>
public class UI_Popup : MonoBehaviour
{
    public UILabel m_TextLabel;
    public GameObject m_OkButton;
    public UILabel m_OkLabel;
    public GameObject m_CancelButton;
    public UILabel m_CancelLabel;
    // Only popups that ask for a price need these two.
    public GameObject m_GoldButton;
    public UILabel m_PriceLabel;

    // Kept for the opener while the popup is up; UIManager.Exit_Game runs and clears it.
    public Action m_fpCloseCallback;

    private Action<bool> m_fpCallback;
    private string m_strDefaultOk;
    private string m_strDefaultCancel;

    void Awake()
    {
        // The button texts set in the scene are restored by the forms that take no texts.
        m_strDefaultOk = m_OkLabel.text;
        m_strDefaultCancel = m_CancelLabel.text;
    }

    public void OpenOneBtnPopup(string a_strText, Action<bool> a_fpCallback)
    {
        Open(a_strText, a_fpCallback, true, false, false);
    }

    public void OpenTwoBtnPopup(string a_strText, Action<bool> a_fpCallback)
    {
        Open(a_strText, a_fpCallback, true, true, false);
    }

    public void OpenTwoBtnPopup(string a_strText, string a_strOk, string a_strCancel, Action<bool> a_fpCallback)
    {
        Open(a_strText, a_fpCallback, true, true, false);
        m_OkLabel.text = a_strOk;
        m_CancelLabel.text = a_strCancel;
    }

    public void OpenGoldBtnPopup(string a_strText, int a_nPrice, Action<bool> a_fpCallback)
    {
        Open(a_strText, a_fpCallback, false, true, true);
        m_PriceLabel.text = a_nPrice.ToString();
    }

    public void OnOk()
    {
        Close(true);
    }

    public void OnCancel()
    {
        Close(false);
    }

    private void Open(string a_strText, Action<bool> a_fpCallback, bool a_bOk, bool a_bCancel, bool a_bGold)
    {
        // Activated first, so Awake has read the scene's button texts before they change.
        gameObject.SetActive(true);

        m_TextLabel.text = a_strText;
        m_OkLabel.text = m_strDefaultOk;
        m_CancelLabel.text = m_strDefaultCancel;
        m_OkButton.SetActive(a_bOk);
        m_CancelButton.SetActive(a_bCancel);
        if (m_GoldButton != null)
            m_GoldButton.SetActive(a_bGold);

        m_fpCallback = a_fpCallback;
    }

    private void Close(bool a_bOk)
    {
        gameObject.SetActive(false);

        Action<bool> fpCallback = m_fpCallback;
        m_fpCallback = null;
        if (fpCallback != null)
            fpCallback(a_bOk);
    }
}
