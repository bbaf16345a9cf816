using UnityEngine;

/// <summary>
/// The lobby's top bar: money, cash, stamina, survival tickets and daily dungeon tickets.
/// </summary>
public class UIMainLobbyBG : MonoBehaviour
{
    public static UIMainLobbyBG Instance;

    public UILabel m_MoneyLabel;
    public UILabel m_CashLabel;
    public UILabel m_StaminaCountLabel;
    public UILabel m_StaminaTimeLabel;
    public UILabel m_SurvivalTicketCountLabel;
    public UILabel m_SurvivalTicketTimeLabel;
    public UILabel m_DailyDungeonCountLabel;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // The bar shows with the lobby: the lobby's music plays again.
        if (BGMManager.Instance != null)
            BGMManager.Instance.SetLobbyBGM();

        // The lobby shows the account's current values whenever it comes back.
        PlayerInfo info = PlayerInfo.Instance;
        UpdateMoney(info.m_Money.ToString());
        UpdateCash(info.m_Cash.ToString());
        UpdateStaminaCount();
        UpdateSurvivalTicketCount();
        UpdateDailyDungeonCount();
    }

    public void UpdateMoney(string a_strMoney)
    {
        m_MoneyLabel.text = a_strMoney;
    }

    public void UpdateCash(string a_strCash)
    {
        m_CashLabel.text = a_strCash;
    }

    public void UpdateStaminaLabel(string a_strTime)
    {
        // The refill time and the count are shown together, so the count follows too.
        m_StaminaTimeLabel.text = a_strTime;
        UpdateStaminaCount();
    }

    public void UpdateStaminaCount()
    {
        PlayerInfo info = PlayerInfo.Instance;
        m_StaminaCountLabel.text = info.m_Stamina + "/" + info.m_StaminaMax;
    }

    public void UpdateSurvivalTicketLabel(string a_strTime)
    {
        m_SurvivalTicketTimeLabel.text = a_strTime;
        UpdateSurvivalTicketCount();
    }

    public void UpdateSurvivalTicketCount()
    {
        PlayerInfo info = PlayerInfo.Instance;
        m_SurvivalTicketCountLabel.text = info.m_SurvivalTicket + "/" + info.m_SurvivalTicketMax;
    }

    public void UpdateDailyDungeonCount()
    {
        m_DailyDungeonCountLabel.text = PlayerInfo.Instance.m_DailyDungeonTicket.ToString();
    }
}
