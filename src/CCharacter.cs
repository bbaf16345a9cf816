/*
 * Models an owned character built from its server record and its item table entry. The constructor
 * works out which skill and equipment item ids belong in each slot, and AddSkill and AddEquip then
 * place owned CSkill and CEquip objects into the matching slots. CalcualteStat adds together the
 * table's level stats, the stats of each equipped item and each held skill, and finishes with the
 * grade-up effect. Level, grade, experience and transcendence live in the shared server record, so
 * the progression methods edit that record directly.
 */
using UnityEngine;

public class CCharacter : Item
{
    /// <summary>
    /// Server record that backs level, grade, experience and transcendence. ApplyServerData swaps
    /// it, and the property setters write through to it.
    /// </summary>
    Packet.ServerCharacter m_ServerVal;

    /// <summary>
    /// Item ids each slot is meant to hold, filled by the constructor. A zero means the slot has no
    /// defined item.
    /// </summary>
    int[] m_nArrSkillItemId = new int[6];
    int[] m_nArrEquipItemId = new int[8];

    /// <summary>
    /// Owned objects occupying the slots. Null slots are skipped by the counts, by the Has methods
    /// and by CalcualteStat.
    /// </summary>
    CSkill[] m_arrSkill = new CSkill[6];
    CEquip[] m_arrEquip = new CEquip[8];

    // real dynamic variables first
    CharacterStatus m_Stat = new CharacterStatus();
    GameData.OtherStatus m_otherStat = new GameData.OtherStatus();
    
    public bool canEnchantEquip = false;
    public bool canEnchantSkill = false;
    public bool canEvolve = false;


    public CCharacter(Packet.ServerCharacter a_stData)
    :base(a_stData.nUID, a_stData.nItemId)
    {
        m_ServerVal = a_stData;

        int nInitItemId = 0;
        int nInitIndex = -1;

        ItemInfo info;
        // Skill ids fill slots 0, 1, 2 and onward in table order. nInitIndex starts at -1, so the
        // pre-increment places the first id at 0. The table must list at most six skills.
        int nCnt = m_Info.ListCharacterSkillInfo.Count;
        for(int i = 0; i < nCnt; ++i)
        {
            nInitItemId = m_Info.ListCharacterSkillInfo[i].skill_ItemID;
            if(TableInfoManager.m_ItemInfoTable.TryGetValue(nInitItemId, out info) == false)
            {
                Debug.LogError("error - check table or table load");
                // A missing item aborts construction here, leaving the remaining skill ids and all
                // equipment ids at zero.
                return;
            }
            m_nArrSkillItemId[++nInitIndex] = nInitItemId;
        }

        nCnt = m_Info.ListCharacterEquipInfo.Count;
        for(int i = 0; i < nCnt; ++i)
        {
            nInitItemId = m_Info.ListCharacterEquipInfo[i].equip_ItemID;
            if(TableInfoManager.m_ItemInfoTable.TryGetValue(nInitItemId, out info) == false)
            {
                Debug.LogError("error - check table or table load");
                return;
            }
            
            // Equip slots are placed by the item's classType, parsed as GameData.eEquipSlot, and
            // not by table order.
            nInitIndex = (int)System.Enum.Parse(typeof(GameData.eEquipSlot), info.classType);
            // Enum.Parse throws if classType names no eEquipSlot member. Two items naming the same
            // slot leave the later one in place.
            m_nArrEquipItemId[nInitIndex] = nInitItemId;
        }
    }

    // temporary method;
    public CCharacter ApplyServerData(Packet.ServerCharacter a_stData)
    {
        // Returns null for a record with a different UID. Otherwise it replaces the record and,
        // when the item id changed, reloads m_Info before storing the new id. Slot ids and owned
        // skills are not rebuilt.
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

        return this;
    }

    // information methods;
    public int nGrade
    {
        get{return m_ServerVal.nGrade;}
        set{m_ServerVal.nGrade = value;}
    }
    
    public int nExp
    {
        get{return m_ServerVal.nExp;}
        set{m_ServerVal.nExp = value;}
    }

    public int nTranscendenceValue
    {
        get{return m_ServerVal.nTranscend;}
        set{m_ServerVal.nTranscend = value;}
    }
    public CSkill[] arrSkill
    {
        get{return m_arrSkill;}
    }

    public CEquip[] arrEquip
    {
        get{return m_arrEquip;}
    }

    public int[] arrSkillItemId
    {
        get{return m_nArrSkillItemId;}
    }

    public int[] arrEquipItemId
    {
        get{return m_nArrEquipItemId;}
    }

    public CharacterStatus stStat
    {
        get{return m_Stat;}
    }

    /// <summary>
    /// Base stats from the item table, keyed by the current level. The dictionary lookup throws
    /// when the level has no row.
    /// </summary>
    public CharacterStatus stCharStat
    {
        get{return m_Info.DicCharacterStatusInfo[nLevel];}
    }

    public GameData.OtherStatus stOtherStat
    {
        get{return m_otherStat;}
    }


    // account update methods ;
    public override void SetLevelValue(int a_nVal){m_ServerVal.nLevel = a_nVal;}
    public override int GetLevelValue(){return m_ServerVal.nLevel;}
    public override bool IsMaxLevel(){ return m_ServerVal.nLevel == 99;}

    public bool isMaxGraded
    {
        get{return nGrade == 5;}
    }

    /// <summary>
    /// True only at grade 5 with at least one transcendence step. DoTranscend relies on it so
    /// transcendence happens once.
    /// </summary>
    public bool isTranscendenced
    {
        get{return m_ServerVal.nGrade == 5 && nTranscendenceValue > 0;}
    }

    /// <summary>
    /// Returns null both for an out-of-range index and for an empty slot.
    /// </summary>
    public CEquip GetEquip(int a_nIndex)
    {
        if(a_nIndex < 0 || a_nIndex >= 8)
            return null;

        return m_arrEquip[a_nIndex];
    }

    public CSkill GetSkill(int a_nIndex)
    {
        if(a_nIndex < 0 || a_nIndex >= 6)
            return null;

        return m_arrSkill[a_nIndex];
    }

    public int nSkillCount
    {
        get{
            int nCount = 0;
            for(int i = 0; i < 6; ++i)
            {
                if(m_arrSkill[i] != null)
                    nCount++;
            }

            return nCount;
        }
        
    }

    public int nEquipCount
    {
        get{
            int nCount = 0;
            for(int i = 0; i < 8; ++i)
            {
                if(m_arrEquip[i] != null)
                    nCount++;
            }
            return nCount;
        }
    }


    /// <summary>
    /// Looks only in the skill slots, matching by the owned object's UID.
    /// </summary>
    public bool HasMystique(int a_nUID)
    {
         for(int i = 0; i < 6; ++i)
            if(m_arrSkill[i] != null && m_arrSkill[i].nUID == a_nUID)
                return true;
        return false;
    }

    // for Equip
    public bool HasEquip(int a_nUID)
    {
        for(int i = 0; i < 8; ++i)
        {
            if(m_arrEquip[i] != null && m_arrEquip[i].nUID == a_nUID)
                return true;
        }

        return false;
    }


    // for networking data
    public Packet.ServerCharacter GetServerValue()
    {
        return m_ServerVal;
    }

    /// <summary>
    /// Rebuilds stats from scratch on each call, so it can be repeated after any change. It starts
    /// from the base table stats for the current level, then adds each equipment's stats, then each
    /// skill's stats after SetTableData refreshes them for the skill's current level. The grade-up
    /// effect is applied last, keyed by grade plus transcendence: grade 5 with one transcendence
    /// uses entry 6.
    /// </summary>
    public void CalcualteStat()
    {
        m_Stat.Reset(); // character base none - increment stat.
        m_Stat.Copy(stCharStat); // add character base.
        m_otherStat.Reset();

        for(int i = 0; i < 8; ++i)
        {
            if(m_arrEquip[i] != null)
                m_Stat.Add(m_arrEquip[i].stStat);
        }

        for(int i = 0; i < 6; ++i)
        {
            if(m_arrSkill[i] != null)
            {
                m_arrSkill[i].SetTableData();
                m_Stat.Add(m_arrSkill[i].stStat);
                m_otherStat.Add(m_arrSkill[i].stOtherStat);
            }
        }

        // last caculation;
        m_Stat = m_Info.dicCharacterGradeUpEffect[nGrade + nTranscendenceValue].AdjustStatGradeUpEffect(m_Stat);
    }

    /// <summary>
    /// An index of -1 means: find the slot whose defined item id equals the skill's item id. The
    /// skill must belong to this character by owner UID. An explicit index is used as given.
    /// </summary>
    public void AddSkill(CSkill a_cSkill, int a_nIndex = -1)
    {
        if(a_cSkill == null || a_nIndex < -1 || a_nIndex >= 6 || a_cSkill.nOwnerCharacterUID != this.nUID)
        {
            Debug.LogError("arg value error");
            return;
        }

        // new acquired skill
        if(a_nIndex == -1)
        {
            // direct set
            for(int i = 0; i < 6; ++i)
            {
                if(m_nArrSkillItemId[i] == a_cSkill.nItemId)
                {
                    a_nIndex = i;
                    break;
                }
            }
        }

        // Still -1 when no slot defines this skill's item id, so nothing is stored.
        if(a_nIndex == -1)
        {
            Debug.LogError("logic error");
            return;
        }

        m_arrSkill[a_nIndex] = a_cSkill;
    }

    /// <summary>
    /// Same placement as AddSkill, except that the chosen slot's defined item id must match the
    /// equipment's item id. That check also applies to explicit indexes.
    /// </summary>
    public void AddEquip(CEquip a_cEquip, int a_nIndex = -1)
    {
        if(a_cEquip == null || a_nIndex < -1 || a_nIndex >= 8 || a_cEquip.nOwnerCharacterUID != this.nUID)
        {
            Debug.LogError("arg value error");
            return;
        }

        // new acquired equip
        if(a_nIndex == -1)
        {
            // direct set
            for(int i = 0; i < 8; ++i)
            {
                if(m_nArrEquipItemId[i] == a_cEquip.nItemId)
                {
                    a_nIndex = i;
                    break;
                }
            }
        }

        if(a_nIndex == -1)
        {
            Debug.LogError("logic error");
            return;
        }

        if(m_nArrEquipItemId[a_nIndex] != a_cEquip.nItemId)
        {
            Debug.LogError("may check table order");
            return;
        }

        m_arrEquip[a_nIndex] = a_cEquip;

    }

    /// <summary>
    /// Raises the level through the server record and recomputes stats, which also pulls the base
    /// row for the new level.
    /// </summary>
    public void DoLevelUp()
    {
        m_ServerVal.nLevel++;
        CalcualteStat();
    }

    /// <summary>
    /// Raises the grade and grants one new skill in the first empty slot, created from that slot's
    /// defined item id. Only a transcended character is refused. Stats are not recomputed here.
    /// </summary>
    public void DoEvolve()
    {
        if(isTranscendenced)
        {
            Debug.LogError("check");
            return;
        }

        nGrade++;
        int nAddItemId = 0;

        for(int i = 0; i < 6; ++i)
        {
            if(m_arrSkill[i] == null)
            {
                nAddItemId = m_nArrSkillItemId[i];
                m_arrSkill[i] = PlayerInfo.Instance.CreateNewSkill(nAddItemId, nUID);
                break;
            }
        }
        
        // nAddItemId stays zero when every slot is already occupied, or when the first empty slot
        // has no defined id.
        if(nAddItemId == 0)
        Debug.LogError("**** ERROR ***** - why value already set?");

    }

    /// <summary>
    /// Allowed only at grade 5 before any transcendence, so the value goes from 0 to 1 once. Like
    /// DoEvolve, it fills the first empty skill slot.
    /// </summary>
    public void DoTranscend()
    {
        if(isMaxGraded == false || isTranscendenced == true)
        {
            return;
        }

        nTranscendenceValue++;
        int nAddItemId = 0;

        for(int i = 0; i < 6; ++i)
        {
            if(m_arrSkill[i] == null)
            {
                nAddItemId = m_nArrSkillItemId[i];
                m_arrSkill[i] = PlayerInfo.Instance.CreateNewSkill(nAddItemId, nUID);
                break;
            }
        }
        
        if(nAddItemId == 0)
        Debug.LogError("**** ERROR ***** - why value already set?");
    }
    /// <summary>
    /// Overwrites level and experience from a game result without recomputing stats. CalcualteStat
    /// must run afterwards for the new level to take effect.
    /// </summary>
    public void ApplyGameResult(int a_nLevel, int a_nExpSum)
    {
        m_ServerVal.nLevel = a_nLevel;
        m_ServerVal.nExp = a_nExpSum;
    }
}
