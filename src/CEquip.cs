/*
 * Models an owned piece of equipment whose stats come from an equipment table row chosen by item
 * id, grade and enchant level. SetEquipTable rebuilds the stat block and the list of skills the
 * equipment grants. It runs whenever the constructor, ApplyServerData, DoEnchant or DoPromote
 * changes one of those keys. CCharacter adds the resulting stStat into its own total.
 */
using UnityEngine;
using System.Collections.Generic;

public class CEquip : Item
{
    Packet.ServerEquipment m_ServerVal;
    CharacterStatus m_Stat = new CharacterStatus();
    GameData.OtherStatus m_OtherStat = new GameData.OtherStatus();
    /// <summary>
    /// Owner object reference, set from outside. Ownership checks use nOwnerCharacterUID from the
    /// server record instead.
    /// </summary>
    CCharacter m_refOwner = null;

    public bool bCanEnchantOrPromote = false;

    /// <summary>
    /// Skills granted by the table row, each built without server data, and rebuilt on every
    /// SetEquipTable call.
    /// </summary>
    List<CSkill> m_liSkill = new List<CSkill>();

    public CEquip(Packet.ServerEquipment a_stData)
    :base(a_stData.nUID, a_stData.nItemId)
    {
        m_ServerVal = a_stData;

        SetEquipTable();
    }

    // temporary method;
    public CEquip ApplyServerData(Packet.ServerEquipment a_stData)
    {
        if(a_stData.nUID != nUID)
        {
            Debug.LogError("value check");
            return null;
        }


        if(m_ServerVal != null)
            m_ServerVal = null;

        m_ServerVal = a_stData;
        if(nItemId != a_stData.nItemId)
        {
            MakeItemTable(a_stData.nItemId);
        }

        SetEquipTable();
        nItemId = a_stData.nItemId;

        return this;
    }

    public override void SetLevelValue(int a_nVal){nLevelCount = a_nVal;}
    public override int GetLevelValue(){return nLevelCount;}
    /// <summary>
    /// Enchant level 10 is the cap that DoEnchant checks through bIsMaxLevel.
    /// </summary>
    public override bool IsMaxLevel(){return nLevelCount == 10;}

    // information methods;
    public int nLevelCount
    {
        get{return m_ServerVal.nEnchantLevel;}
        set{m_ServerVal.nEnchantLevel = value;}
    }
    
    public int nGrade
    {
        get{return m_ServerVal.nGrade;}
        set{m_ServerVal.nGrade = value;}
    }

    public CCharacter refOwner
    {
        get{return m_refOwner;}
        set{m_refOwner = value;}
    }

    public int nOwnerCharacterUID
    {
        get{return m_ServerVal.nOwnerUID;}
    }

    /// <summary>
    /// True once enchanted to 10 with a grade above zero.
    /// </summary>
    public bool isAdvanced
    {
        get{return IsMaxLevel() && nGrade > 0;}
    }

    public CharacterStatus stStat
    {
        get{return m_Stat;}
    }

    public GameData.OtherStatus stOtherStat
    {
        get{return m_OtherStat;}
    }

    public bool bIsMaxGraded
    {
        // Grade 5 together with enchant level 10 blocks DoPromote. Here nLevel resolves to the
        // enchant level.
        get{return (nGrade == 5 && nLevel == 10);}
    }
    // for networking data
    public Packet.ServerEquipment GetServerValue()
    {
        return m_ServerVal;
    }

    // character asset methods;

    void SetEquipTable()
    {
        m_EquipInfo = TableInfoManager.m_EquipInfoTable.GetEquipInfo(m_ServerVal.nItemId, m_ServerVal.nGrade, m_ServerVal.nEnchantLevel);
        if(m_EquipInfo == null)
        {
            Debug.LogError("logic error");
            return;
        }

        m_Stat.Reset();
        m_OtherStat.Reset();
        m_Stat.itemID = m_ServerVal.nItemId;
        m_Stat.level = nLevel;

        m_Stat.atk = m_EquipInfo.Atk;
        m_Stat.def = m_EquipInfo.Def;
        m_Stat.hp = m_EquipInfo.Hp;
        m_Stat.dodge = m_EquipInfo.Dodge;
        m_Stat.criDamage = m_EquipInfo.CriDamage;
        m_Stat.criProbability = m_EquipInfo.CriProbability;
        m_Stat.DmgReduce = m_EquipInfo.DmgReduce;

        m_Stat.atkSpeed = 0;
        m_Stat.atkDistance = 0;
        m_Stat.additionalDamage = 0;
        m_Stat.additionalDamagePer = 0;
        m_Stat.moveDistance = 0;
        m_Stat.moveSpeed = 0;

        // Clearing first keeps repeated calls from stacking the same skills twice.
        m_liSkill.Clear();
        NewSkill skill_temp = null;
        skill_temp = TableInfoManager.m_SkillInfoTable.GetSkillInfo(m_EquipInfo.Skill_ID_1, m_EquipInfo.Skill_LEVEL_1);
        if(skill_temp != null)
            m_liSkill.Add(new CSkill(skill_temp.SkillID, skill_temp.SkillLevel));

        skill_temp = TableInfoManager.m_SkillInfoTable.GetSkillInfo(m_EquipInfo.Skill_ID_2, m_EquipInfo.Skill_LEVEL_2);
        if(skill_temp != null)
            m_liSkill.Add(new CSkill(skill_temp.SkillID, skill_temp.SkillLevel));

        skill_temp = TableInfoManager.m_SkillInfoTable.GetSkillInfo(m_EquipInfo.Skill_ID_3, m_EquipInfo.Skill_LEVEL_3);
        if(skill_temp != null)
            m_liSkill.Add(new CSkill(skill_temp.SkillID, skill_temp.SkillLevel));
        
        skill_temp = TableInfoManager.m_SkillInfoTable.GetSkillInfo(m_EquipInfo.Skill_ID_4, m_EquipInfo.Skill_LEVEL_4);
        if(skill_temp != null)
            m_liSkill.Add(new CSkill(skill_temp.SkillID, skill_temp.SkillLevel));

        skill_temp = TableInfoManager.m_SkillInfoTable.GetSkillInfo(m_EquipInfo.Skill_ID_5, m_EquipInfo.Skill_LEVEL_5);
        if(skill_temp != null)
            m_liSkill.Add(new CSkill(skill_temp.SkillID, skill_temp.SkillLevel));
        
        for(int i = 0; i < m_liSkill.Count; ++i)
        {
            m_liSkill[i].ApplySkillStat(ref m_Stat, ref m_OtherStat);
        }
    }

    public void DoEnchant()
    {
        if(bIsMaxLevel == true)
        {
            Debug.LogError("check");
            return;
        }

        // nLevel writes the enchant level in the record. The table is re-read so the stats follow
        // the new level.
        nLevel++;
        SetEquipTable();
    }

    public void DoPromote()
    {
        if(bIsMaxGraded == true)
        {
            Debug.LogError("check");
            return;
        }

        // Promotion restarts enchanting: the grade goes up by one and the level returns to 0
        // before the row for the new pair is fetched.
        nGrade++;
        nLevel = 0 ; // Init equip level
        SetEquipTable();
    }
}
