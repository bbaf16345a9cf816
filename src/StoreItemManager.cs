using System;
using System.Collections.Generic;
using GameData;

/// <summary>
/// Start items: booster items (PlayerInfo.m_BoosterItemInventory, the enum values being their
/// instant item ids) that raise the hero's stats for one adventure stage. At the game's start each
/// kind the player holds gives its value (config "startItem" + the kind's name) to the stage's stats,
/// and one of it is used up when the stage's entry is paid.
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
    List<BoosterItemInfo> m_listUsed = new List<BoosterItemInfo>();

    public void CheckStartItem()
    {
        Array.Clear(m_arrValue, 0, m_arrValue.Length);
        m_listUsed.Clear();

        // Only adventure stages take start items (PlayerInfo.SettingCharacterData).
        if (GameManager.Instance.m_eGameMode != eGameMode.Adventure)
            return;

        foreach (eItemType type in Enum.GetValues(typeof(eItemType)))
        {
            BoosterItemInfo item = PlayerInfo.Instance.m_BoosterItemInventory.Find((BoosterItemInfo b) => b.instantItemID == (int)type && b.amount > 0);
            if (item == null)
                continue;

            m_listUsed.Add(item);
            m_arrValue[(int)type] = TableInfoManager.m_ConfigTable.GetConfigData("startItem" + type);
        }
    }

    // The game's entry is paid: the start items that CheckStartItem found are used up.
    public void UseStartItem()
    {
        foreach (BoosterItemInfo item in m_listUsed)
            --item.amount;
        if (m_listUsed.Count > 0)
            PlayerInfo.Instance.Save();
    }

    public float GetItemValue(eItemType a_eType)
    {
        return m_arrValue[(int)a_eType];
    }
}
