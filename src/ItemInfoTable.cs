/*
 * Asks for eleven sheets at once, and stores each one's rows in its own array as it arrives. The
 * callback that finds all eleven arrays filled runs Link, which builds the itemID and kind
 * dictionaries and attaches each side sheet's rows to their item. Each sheet's entry in
 * TableInfoManager's ready map is set to false on Reset and to true on arrival. So
 * TableInfoManager.IsLoaded depends on this table. The lookup methods work only after Link has
 * run.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The item database: the Item sheet's rows by itemID, each with the rows of the other item sheets
/// that name it, and the Ability sheet's rows by kind. The sheets are linked once all have
/// arrived; the last ready flag is set after that.
/// </summary>
public class ItemInfoTable : ITable
{
    /// <summary>
    /// Both dictionaries stay null until Link builds them.
    /// </summary>
    Dictionary<int, ItemInfo> m_dicItemInfo;
    Dictionary<int, AbilityInfo> m_dicAbilityInfo;
    public List<int> m_MaterialList = new List<int>();

    /// <summary>
    /// Raw rows per sheet: null until that sheet arrives, and set back to null by Reset.
    /// </summary>
    ItemInfo[] m_Items;
    AbilityInfo[] m_Abilities;
    CharacterSkillInfo[] m_CharacterSkills;
    CharacterEquipInfo[] m_CharacterEquips;
    CharacterStatus[] m_CharacterStatus;
    CharacterGradeUpEffect[] m_GradeUpEffects;
    NormalAttackInfo[] m_NormalAttacks;
    WhatNeedToEnchant[] m_Enchants;
    WhatNeedToEvolve[] m_Evolves;
    WhatNeedToTranscend[] m_Transcends;
    WhatNeedToPromote[] m_Promotes;

    /// <summary>
    /// These are the ready-map keys this table owns. Reset and the callbacks write only these.
    /// </summary>
    static readonly DataGID.GoogleID[] s_Sheets = new DataGID.GoogleID[] {
        DataGID.GoogleID.Item, DataGID.GoogleID.Ability, DataGID.GoogleID.CharacterSkill, DataGID.GoogleID.CharacterEquip,
        DataGID.GoogleID.CharacterStatus, DataGID.GoogleID.CharacterGradeUpEffect, DataGID.GoogleID.NormalAttack,
        DataGID.GoogleID.WhatNeedToEnchant, DataGID.GoogleID.WhatNeedToEvolve, DataGID.GoogleID.WhatNeedToTranscend,
        DataGID.GoogleID.WhatNeedToPromote };

    public ItemInfoTable()
    {
        // Registers every sheet as not ready at once, so IsLoaded cannot report true before these
        // sheets arrive.
        Reset();
    }

    public void Reset()
    {
        foreach (DataGID.GoogleID id in s_Sheets)
            TableInfoManager.Instance.m_DicLoadComplete[id] = false;

        m_dicItemInfo = null;
        m_dicAbilityInfo = null;
        m_MaterialList.Clear();
        m_Items = null;
        m_Abilities = null;
        m_CharacterSkills = null;
        m_CharacterEquips = null;
        m_CharacterStatus = null;
        m_GradeUpEffects = null;
        m_NormalAttacks = null;
        m_Enchants = null;
        m_Evolves = null;
        m_Transcends = null;
        m_Promotes = null;
    }

    /// <summary>
    /// The requests are made in this order, but the callbacks may come back in any order. That is
    /// why Link waits until every array is filled.
    /// </summary>
    public void Load()
    {
        LoadSheet<ItemInfo>(DataGID.GoogleID.Item, delegate(ItemInfo[] rows) { m_Items = rows; });
        LoadSheet<AbilityInfo>(DataGID.GoogleID.Ability, delegate(AbilityInfo[] rows) { m_Abilities = rows; });
        LoadSheet<CharacterSkillInfo>(DataGID.GoogleID.CharacterSkill, delegate(CharacterSkillInfo[] rows) { m_CharacterSkills = rows; });
        LoadSheet<CharacterEquipInfo>(DataGID.GoogleID.CharacterEquip, delegate(CharacterEquipInfo[] rows) { m_CharacterEquips = rows; });
        LoadSheet<CharacterStatus>(DataGID.GoogleID.CharacterStatus, delegate(CharacterStatus[] rows) { m_CharacterStatus = rows; });
        LoadSheet<CharacterGradeUpEffect>(DataGID.GoogleID.CharacterGradeUpEffect, delegate(CharacterGradeUpEffect[] rows) { m_GradeUpEffects = rows; });
        LoadSheet<NormalAttackInfo>(DataGID.GoogleID.NormalAttack, delegate(NormalAttackInfo[] rows) { m_NormalAttacks = rows; });
        LoadSheet<WhatNeedToEnchant>(DataGID.GoogleID.WhatNeedToEnchant, delegate(WhatNeedToEnchant[] rows) { m_Enchants = rows; });
        LoadSheet<WhatNeedToEvolve>(DataGID.GoogleID.WhatNeedToEvolve, delegate(WhatNeedToEvolve[] rows) { m_Evolves = rows; });
        LoadSheet<WhatNeedToTranscend>(DataGID.GoogleID.WhatNeedToTranscend, delegate(WhatNeedToTranscend[] rows) { m_Transcends = rows; });
        LoadSheet<WhatNeedToPromote>(DataGID.GoogleID.WhatNeedToPromote, delegate(WhatNeedToPromote[] rows) { m_Promotes = rows; });
    }

    void LoadSheet<T>(DataGID.GoogleID a_eID, Action<T[]> a_Store)
    {
        WWWData.RequestReadFromGoogleDrive(a_eID, delegate(WWWData www)
        {
            // GameDefine.IsTableEncodedAsJson picks the parser for every sheet alike.
            T[] rows = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<T[]>() : www.GetInstance<T[]>();
            // On a failed parse the sheet's flag stays false, so IsLoaded stays false and Link
            // never runs.
            if (rows == null)
                return;

            a_Store(rows);
            // Only the callback that fills the last empty array passes this check. Link therefore
            // runs before that sheet's flag is set.
            if (m_Items != null && m_Abilities != null && m_CharacterSkills != null && m_CharacterEquips != null
                && m_CharacterStatus != null && m_GradeUpEffects != null && m_NormalAttacks != null && m_Enchants != null
                && m_Evolves != null && m_Transcends != null && m_Promotes != null)
            {
                Link();
            }
            TableInfoManager.Instance.m_DicLoadComplete[a_eID] = true;
        });
    }

    void Link()
    {
        m_dicItemInfo = new Dictionary<int, ItemInfo>();
        foreach (ItemInfo info in m_Items)
        {
            // If two Item rows share an itemID, the later row replaces the earlier one in the
            // dictionary. Both of them are still checked for Material.
            m_dicItemInfo[info.itemID] = info;
            // itemType is a string, compared with the enum member's name.
            if (info.itemType == GameData.eItemType.Material.ToString())
                m_MaterialList.Add(info.itemID);
        }

        m_dicAbilityInfo = new Dictionary<int, AbilityInfo>();
        foreach (AbilityInfo ability in m_Abilities)
            m_dicAbilityInfo[ability.kind] = ability;

        foreach (CharacterSkillInfo row in m_CharacterSkills)
            m_dicItemInfo[row.itemID].ListCharacterSkillInfo.Add(row);
        foreach (CharacterEquipInfo row in m_CharacterEquips)
            m_dicItemInfo[row.itemID].ListCharacterEquipInfo.Add(row);
        foreach (CharacterStatus row in m_CharacterStatus)
            m_dicItemInfo[row.itemID].DicCharacterStatusInfo[row.level] = row;
        foreach (CharacterGradeUpEffect row in m_GradeUpEffects)
            m_dicItemInfo[row.itemID].dicCharacterGradeUpEffect[row.grade] = row;
        foreach (NormalAttackInfo row in m_NormalAttacks)
            m_dicItemInfo[row.itemID].ListNormalAttack.Add(row);
        foreach (WhatNeedToEvolve row in m_Evolves)
            m_dicItemInfo[row.itemID].ListWhatNeedToEvolve.Add(row);
        foreach (WhatNeedToTranscend row in m_Transcends)
            m_dicItemInfo[row.itemID].ListWhatNeedToTranscend.Add(row);

        // enchant and promote costs are shared by every item of a type
        foreach (ItemInfo info in m_Items)
        {
            // Each item gets its own new list of the shared rows. For example, every Character
            // item gets all enchant rows whose itemType is "Character", in sheet order.
            info.ListWhatNeedToEnchant = new List<WhatNeedToEnchant>(Array.FindAll(m_Enchants, delegate(WhatNeedToEnchant row) { return row.itemType == info.itemType; }));
            info.ListWhatNeedToPromote = new List<WhatNeedToPromote>(Array.FindAll(m_Promotes, delegate(WhatNeedToPromote row) { return row.itemType == info.itemType; }));
        }
    }

    public bool TryGetValue(int a_nItemId, out ItemInfo a_Info)
    {
        // This throws if called before Link, because m_dicItemInfo is still null then.
        return m_dicItemInfo.TryGetValue(a_nItemId, out a_Info);
    }

    public bool IsCharacter(int a_nItemId)
    {
        ItemInfo info;
        // An unknown itemID gives false, the same as an item that is not a character.
        return TryGetValue(a_nItemId, out info) && info.itemType == GameData.eItemType.Character.ToString();
    }

    /// <summary>
    /// The ability of a skill effect kind; null for kind 0 (no effect) or a kind the sheet lacks.
    /// </summary>
    public AbilityInfo GetAbilityInfo(int a_nKind)
    {
        AbilityInfo ability;
        // On a miss, TryGetValue leaves ability at null, so null comes back.
        m_dicAbilityInfo.TryGetValue(a_nKind, out ability);
        return ability;
    }
}
