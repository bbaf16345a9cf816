/*
 * Builds every data table once and keeps them in a list, then on later calls resets them and loads
 * them again. The ready map is filled by the tables themselves as they reset and as their sheets
 * arrive. IsLoaded reads that map, so it turns true only after every registered sheet has
 * reported.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds every table. Load builds the tables the first time and resets them after that, then loads
/// them; IsLoaded is true once every sheet's ready flag is.
/// </summary>
public class TableInfoManager
{
    static TableInfoManager m_Instance;
    public static TableInfoManager Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new TableInfoManager();
            return m_Instance;
        }
    }

    /// <summary>
    /// Keyed by sheet; each table writes its own sheets' entries, false on reset and true on
    /// arrival.
    /// </summary>
    public Dictionary<DataGID.GoogleID, bool> m_DicLoadComplete = new Dictionary<DataGID.GoogleID, bool>();

    public static ConfigTable m_ConfigTable;
    public static LevelInfoTable m_LevelInfoTable;
    public static SkillInfoTable m_SkillInfoTable;
    public static StageInfoTable m_StageInfoTable;
    public static ShopInfoTable m_ShopInfoTable;
    public static AchievementInfoTable m_AchievementInfoTable;
    public static AttendInfoTable m_AttendInfoTable;
    public static CharacterPriceInfoTable m_CharacterPriceInfoTable;
    public static CouponInfoTable m_CouponInfoTable;
    public static DailyMissionInfoTable m_DailyMissionInfoTable;
    public static ItemInfoTable m_ItemInfoTable;
    public static EquipInfoTable m_EquipInfoTable;
    public static RestrictNameTable m_RestrictNameTable;
    /// <summary>
    /// Unlike the other tables, this one is made at static initialisation. Load never adds it to
    /// the list, so Load never resets or loads it.
    /// </summary>
    public static GameEventInfoTable m_GameEventInfoTable = new GameEventInfoTable();

    /// <summary>
    /// The tables that Reset and Load iterate. LocalizationTable and RankingInfoTable are reachable
    /// only through this list.
    /// </summary>
    List<ITable> m_listTable = new List<ITable>();

    public bool IsLoaded
    {
        get
        {
            // An empty map means no sheet has registered yet, and it counts as not loaded.
            if (m_DicLoadComplete.Count == 0)
                return false;
            foreach (bool bLoaded in m_DicLoadComplete.Values)
            {
                if (!bLoaded)
                    return false;
            }
            return true;
        }
    }

    public void Load()
    {
        // An empty list marks the first call. Later calls reuse the same table objects, so the
        // static fields keep pointing at them.
        if (m_listTable.Count == 0)
        {
            m_listTable.Add(m_ConfigTable = new ConfigTable());
            m_listTable.Add(new LocalizationTable());
            m_listTable.Add(m_LevelInfoTable = new LevelInfoTable());
            m_listTable.Add(m_ItemInfoTable = new ItemInfoTable());
            m_listTable.Add(m_EquipInfoTable = new EquipInfoTable());
            m_listTable.Add(m_SkillInfoTable = new SkillInfoTable());
            m_listTable.Add(m_StageInfoTable = new StageInfoTable());
            m_listTable.Add(m_ShopInfoTable = new ShopInfoTable());
            m_listTable.Add(m_AchievementInfoTable = new AchievementInfoTable());
            m_listTable.Add(m_AttendInfoTable = new AttendInfoTable());
            m_listTable.Add(m_CharacterPriceInfoTable = new CharacterPriceInfoTable());
            m_listTable.Add(m_CouponInfoTable = new CouponInfoTable());
            m_listTable.Add(new RankingInfoTable());
            m_listTable.Add(m_DailyMissionInfoTable = new DailyMissionInfoTable());
            // loads itself on construction
            m_RestrictNameTable = new RestrictNameTable();
        }
        else
        {
            foreach (ITable table in m_listTable)
                table.Reset();
            // RestrictNameTable is not in the list, so it is reloaded here by hand. On the first
            // call, its constructor does the loading.
            m_RestrictNameTable.Load();
        }

        foreach (ITable table in m_listTable)
            table.Load();

        // This is true only if every sheet was already ready when Load returned. When the sheets
        // arrive later, the log line is skipped.
        if (IsLoaded)
            Debug.Log("Tables loaded from " + GameDefine.TableFolder);
    }
}
