using UnityEngine;

/// <summary>
/// The game store shown before a game: what the chosen mode costs to enter, stamina for stages or
/// tickets for survival, with the time to the next refill.
/// </summary>
public class StoreItem : MonoBehaviour
{
    public static StoreItem Instance;

    public UILabel m_CountLabel;
    public UILabel m_TimeLabel;

    void Awake()
    {
        Instance = this;
    }

    // The survival store hid the lobby's start buttons; they show again once it closes.
    void OnDisable()
    {
        UI_OPMainLobby_Character.Instance.m_StartBtns.SetActive(true);
    }

    public void SetStaminaInfo(string a_strTime)
    {
        PlayerInfo info = PlayerInfo.Instance;
        if (UIManager.Instance.m_StoreType == UIManager.eStoreType.Survival)
            m_CountLabel.text = info.m_SurvivalTicket + "/" + info.m_SurvivalTicketMax;
        else
            m_CountLabel.text = info.m_Stamina + "/" + info.m_StaminaMax;
        m_TimeLabel.text = a_strTime;
    }
}
