using System;
using GameData;

/// <summary>
/// Start items: booster items (PlayerInfo.m_BoosterItemInventory, the enum values being their
/// instant item ids) that raise the hero's stats for one adventure stage. At the game's start each
/// kind the player holds is used up once, and its value (config "startItem" + the kind's name) is
/// what the stage's stats gain.
/// </summary>
public class StoreItemManager
{
    public enum eItemType
    {
        HPUp = 1,
        ArmorUp = 2,
        AtkUP = 3,
    }

    static StoreItemManager _instance;
    public static StoreItemManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new StoreItemManager();
            return _instance;
        }
    }

    // What each kind adds in the game being started; 0 when none was used.
    float[] m_arrValue = new float[Enum.GetValues(typeof(eItemType)).Length + 1];

    public void CheckStartItem()
    {
        Array.Clear(m_arrValue, 0, m_arrValue.Length);

        // Only adventure stages take start items (PlayerInfo.SettingCharacterData).
        if (GameManager.Instance.m_eGameMode != eGameMode.Adventure)
            return;

        PlayerInfo info = PlayerInfo.Instance;
        bool bUsed = false;
        foreach (eItemType type in Enum.GetValues(typeof(eItemType)))
        {
            BoosterItemInfo item = info.m_BoosterItemInventory.Find((BoosterItemInfo b) => b.instantItemID == (int)type && b.amount > 0);
            if (item == null)
                continue;

            --item.amount;
            m_arrValue[(int)type] = TableInfoManager.m_ConfigTable.GetConfigData("startItem" + type);
            bUsed = true;
        }

        if (bUsed)
            info.Save();
    }

    public float GetItemValue(eItemType a_eType)
    {
        return m_arrValue[(int)a_eType];
    }
}
