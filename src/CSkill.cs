/*
 * Models a skill, either owned by a character and backed by a server record, or created from a
 * bare skill id and level for equipment. SetTableData finds the skill row for the current item id
 * and level and turns its five effect slots into abilities. It sums those abilities into stStat
 * and stOtherStat, which CEquip and CCharacter then add to their totals.
 */
using UnityEngine;
using System.Collections.Generic;


public class CSkill : Item
{
    Packet.ServerSkill m_ServerVal;

    List<AttachedAbility> m_liAbility = new List<AttachedAbility>();
    CCharacter m_refOwner = null;

    CharacterStatus m_Stat = new CharacterStatus();
    GameData.OtherStatus m_OtherStat = new GameData.OtherStatus();

    public CSkill(Packet.ServerSkill a_stData, CCharacter a_refOwner = null)
    :base(a_stData.nUID, a_stData.nItemId)
    {
        m_ServerVal = a_stData;
        m_refOwner = a_refOwner;
        SetTableData();
    }

    /// <summary>
    /// Builds a skill with no item table lookup and a UID of zero, so bHasServerData is false and
    /// m_Info stays null. The level is written into the new record before SetTableData uses it.
    /// </summary>
    public CSkill(int a_nSkillId, int a_nSkillLevel)
    :base(a_nSkillId, false)
    {
        m_ServerVal = new Packet.ServerSkill(0, a_nSkillId, 0);
        m_refOwner = null;
        nItemId = a_nSkillId;
        nLevel = a_nSkillLevel;

        SetTableData();
    }

    // temporary method;
    public CSkill ApplyServerData(Packet.ServerSkill a_stData)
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
        nItemId = a_stData.nItemId;
        SetTableData();

        return this;
    }

    // information methods;
    public override void SetLevelValue(int a_nVal){nEnhanceCount = a_nVal;}
    public override int GetLevelValue(){return nEnhanceCount;}
    /// <summary>
    /// The enhancement cap is 99, checked by DoEnchant.
    /// </summary>
    public override bool IsMaxLevel(){return nEnhanceCount == 99;}

    public int nEnhanceCount
    {
        get{return m_ServerVal.nEnchantLevel;}
        set{m_ServerVal.nEnchantLevel = value;}
    }

    public CCharacter refOwner
    {
        get{return m_refOwner;}
        set{m_refOwner = value;}
    }

    public int nOwnerCharacterUID
    {
        get{return m_ServerVal.nCharacterUID;}
    }

    public CharacterStatus stStat
    {
        get{return m_Stat;}
    }

    public GameData.OtherStatus stOtherStat
    {
        get{return m_OtherStat;}
    }

    public bool bIsShowIngameIcon
    {
        get{
                return bIsActiveSkill;
            }
    }

    /// <summary>
    /// False when no table row is loaded; otherwise compares the row's type with the Active enum
    /// value.
    /// </summary>
    public bool bIsActiveSkill
    {
        get{
                if(m_SkillInfo == null)
                    return false;
                
                return m_SkillInfo.SkillType == (int)NewSkill.eSkillType.Active; // active skill
            }
    }

    // for networking data
    public Packet.ServerSkill GetServerValue()
    {
        return m_ServerVal;
    }

    // character asset methods;
    public int enchantPrice
    {
        // Cost read from the item table for the current level. It needs m_Info, which the bare-id
        // constructor leaves null.
        get{return m_Info.GetWhatNeedToEnchant(nLevel).countValue;}
    }

    public void SetTableData()
    {
        // Abilities are cleared up front, so a missing row leaves the list empty while m_Stat
        // keeps the previous call's values.
        m_liAbility.Clear();
        m_SkillInfo = TableInfoManager.m_SkillInfoTable.GetSkillInfo(nItemId, nLevel);
        if(m_SkillInfo == null)
        {
            Debug.LogError("logic error");
            return;
        }

        AbilityInfo temp = null;

        temp = TableInfoManager.m_ItemInfoTable.GetAbilityInfo(m_SkillInfo.SE_1_Kind);
        if(temp != null)
        {   
            m_liAbility.Add(new AttachedAbility(temp, m_SkillInfo.SE_1_Value));
        }

        temp = TableInfoManager.m_ItemInfoTable.GetAbilityInfo(m_SkillInfo.SE_2_Kind);
        if(temp != null)
        {   
            m_liAbility.Add(new AttachedAbility(temp, m_SkillInfo.SE_2_Value));
        }

        temp = TableInfoManager.m_ItemInfoTable.GetAbilityInfo(m_SkillInfo.SE_3_Kind);
        if(temp != null)
        {   
            m_liAbility.Add(new AttachedAbility(temp, m_SkillInfo.SE_3_Value));
        }

        temp = TableInfoManager.m_ItemInfoTable.GetAbilityInfo(m_SkillInfo.SE_4_Kind);
        if(temp != null)
        {   
            m_liAbility.Add(new AttachedAbility(temp, m_SkillInfo.SE_4_Value));
        }

        temp = TableInfoManager.m_ItemInfoTable.GetAbilityInfo(m_SkillInfo.SE_5_Kind);
        if(temp != null)
        {   
            m_liAbility.Add(new AttachedAbility(temp, m_SkillInfo.SE_5_Value));
        }


        m_Stat.Reset();
        m_OtherStat.Reset();

        for(int i = 0; i < m_liAbility.Count; ++i)
        {
            // Abilities with a zero value are skipped, so an unused effect slot adds nothing.
            if(m_liAbility[i].fValue != 0)
                m_liAbility[i].ApplyStat(ref m_Stat, ref m_OtherStat);
        }
    }

    /// <summary>
    /// Adds this skill's totals into the caller's stat blocks. CEquip passes its own stat fields
    /// here.
    /// </summary>
    public void ApplySkillStat(ref CharacterStatus a_Stat, ref GameData.OtherStatus a_OtherStat)
    {
        a_Stat.Add(m_Stat);
        a_OtherStat.Add(m_OtherStat);
    }

    /// <summary>
    /// Only the level changes. Stats stay at their old values until SetTableData runs, which
    /// CCharacter.CalcualteStat does for each held skill.
    /// </summary>
    public void DoEnchant()
    {
        if(bIsMaxLevel == true)
        {
            Debug.LogError("check");
            return;
        }

        nLevel++;
    }
}
