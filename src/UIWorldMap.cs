using UnityEngine;

/// <summary>
/// The stage map, one page per ten stages, with the stamina count and refill time.
/// </summary>
public class UIWorldMap : MonoBehaviour
{
    public static UIWorldMap Instance;

    public GameObject[] m_Pages;
    public UILabel m_StaminaCountLabel;
    public UILabel m_StaminaTimeLabel;

    private int m_nPage = 0;

    void Awake()
    {
        Instance = this;
        ShowPage();
    }

    public void NextPage()
    {
        if (m_nPage < m_Pages.Length - 1)
            m_nPage++;
        ShowPage();
    }

    public void SetStaminaInfo(string a_strTime)
    {
        PlayerInfo info = PlayerInfo.Instance;
        m_StaminaCountLabel.text = info.m_Stamina + "/" + info.m_StaminaMax;
        m_StaminaTimeLabel.text = a_strTime;
    }

    // A stage button: an open stage opens the game store once the stamina is there (else the
    // stamina shop is offered); a locked one opens it with its unlock condition.
    public void OnClickStage(int a_nStage)
    {
        CurrentStage.m_eGameMode = GameData.eGameMode.Adventure;
        PlayerInfo info = PlayerInfo.Instance;
        if (info.IsEnterable(a_nStage) == false)
        {
            UIManager.Instance.OpenShop(true, a_nStage, CurrentStage.m_ClearedStages.Count);
        }
        else if (info.CheckEnterableAndShowStaminaShopIfNeed(a_nStage))
        {
            UIManager.Instance.OpenShop(true, a_nStage, a_nStage);
        }
    }

    private void ShowPage()
    {
        for (int i = 0; i < m_Pages.Length; ++i)
            m_Pages[i].SetActive(i == m_nPage);
    }
}
