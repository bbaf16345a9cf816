using UnityEngine;

/// <summary>
/// The lobby's character panel: the mode start buttons and the marks for mail and hero upgrades.
/// </summary>
public class UI_OPMainLobby_Character : MonoBehaviour
{
    public static UI_OPMainLobby_Character Instance;

    public GameObject m_StartBtns;
    public UILabel m_MessageCountLabel;
    public GameObject m_UpgradeMark;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        SendCheckCountInfo(false);
    }

    public void SendCheckCountInfo(bool a_bToLobby)
    {
        // Rewards of a game may have filled the mailbox or made a hero upgradable.
        PlayerInfo info = PlayerInfo.Instance;
        info.CheckToBeAbleToEnchantEquipOrEvolveCharacter();
        m_MessageCountLabel.text = info.LocalMessageList.localMessage.Count.ToString();
        m_UpgradeMark.SetActive(info.m_bCharacterCanUpgrade);

        // Back in the plain lobby the start buttons that the game store hid show again.
        if (a_bToLobby)
            m_StartBtns.SetActive(true);
    }
}
