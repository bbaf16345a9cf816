using System;
using UnityEngine;


/// <summary>
/// One row per skill and level. The Int32 fields SkillType, Target, Direction, UseConditionType,
/// DurationType and DramaticStop hold the values of the enums below.
/// </summary>
public class NewSkill
{
    public enum eSkillType
    {
        Passive,
        Active,
        Per_Attack,
        Per_Deffect,

        Death,
        HPCondition,
        End_Brawler,
    };
    public enum eTarget
    {
        Me = 0,
        Enemy = 1,
        Both = 2,
        Friendly = 3,
    };

    /// <summary>
    /// The values jump from 1 to 11 and 12 to match the numbers used in the sheet, so renumbering
    /// them breaks how stored rows are read.
    /// </summary>
    public enum eUseConditionType
    {
        None,
        Probablity,
        HP_MoreThanEqual = 11,
        HP_LessThanEqual = 12,
    };

    public enum eSkillDirection
    {
        NoDirection,
        OneDirection,
        TwoDirection,
    };

    public enum eDurationType
    {
        None,
        Static,
        Time,
        AttackCount,
        GetHitCount,
    };

    public enum eDramaticStop
    {
        Nothing,
        HeroSkill,
        CameraCutIn,
    };

    public Int32 SkillID;//스킬아이디값
    public string Name;//스킬이름
    public Int32 SkillLevel;//스킬레벨
    public Int32 SkillType;//스킬타입(액티브,패시브등)
    public Int32 Target;//공격대상(적,나,...)
    public Int32 Direction;//공격방향(원거리,근거리)
    public float ApplyDistance;//액티브 스킬일경우 발동거리
    public float MoveDistance;//최대 이동거리
    public float MoveSpeed;//이동속도
    public Int32 MoveAttack;//이동 공격여부
    public Int32 MoveMobPush;//상대몹 밀어내기 여부
    public Int32 UseConditionType;//스킬 사용 조건 타입(None=0, Probablity=1, HP_MoreThanEqual=11, HP_LessThanEqual=12 )
    public float UseConditionValue; //발동 횟수 가능 비율 (0 : 전체 , 10 : 1/10 확률, 11 : HP 100%)
    public Int32 DurationType;//발동 갯수 타입(None=0, Static=1, Time=2, AttackCount=3, GetHitCount=4)
    public float DurationValue;//주어지는 시간 / 발동회수
    public float TickTime;//주기적(틱)으로 발동 ex) 10초동안 1초마다 한번씩 10번 발동효과
    public float Area;//발동 범위 구형 영역
    public float Cooltime;//스킬 발동 쿨타임
    public float CastingTime;//스킬 캐스팅 시간
    public int SE_1_Kind;//스킬효과 타입1
    public float SE_1_Value;//스킬효과 값1
    public int SE_2_Kind;//스킬효과 타입2
    public float SE_2_Value;//스킬효과 값2
    public int SE_3_Kind;//스킬효과 타입3
    public float SE_3_Value;//스킬효과 값3
    public int SE_4_Kind;//스킬효과 타입4
    public float SE_4_Value;//스킬효과 값4
    public int SE_5_Kind;//스킬효과 타입5
    public float SE_5_Value;//스킬효과 값5
    public int DramaticStop;//연출효과1( Nothing, HeroSkill, CameraCutIn )
    public float DramaticTime;//연출효과1 시간
    public string SkillTargetEffect;//공격을 당한 캐릭터에게 부착할 이펙트 경로
    public string IconResource;//아이콘 경로
    public string EffectResource;//이펙트 경로,파일명
    public string SoundResource;//사운드 경로
    public string desc;//스킬 설명

    public string SkillLocalization_ID;
    public ItemInfo itemInfo;

};

public class SkillInfoTable : ITable
{
    public NewSkill[] m_NewSkillTable;

    public SkillInfoTable()
    {
        Reset();
    }
    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.NewSkill] = false;
        m_NewSkillTable = null;
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.NewSkill, delegate(WWWData www) {
            m_NewSkillTable = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<NewSkill[]>() : www.GetInstance<NewSkill[]>();

            if (m_NewSkillTable != null) {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.NewSkill] = true;
            }
        });
    }

    /// <summary>
    /// Skill ID 0 means no skill and returns null. Otherwise a linear scan finds the first row
    /// matching both ID and level. This throws if called before the table has loaded.
    /// </summary>
    public NewSkill GetSkillInfo(int a_nSkillId, int a_nLevel)
    {
        if (a_nSkillId == 0)
        {
            return null;
        }

        for (int i = 0; i < m_NewSkillTable.Length; ++i)
        {
            if (m_NewSkillTable[i].SkillID == a_nSkillId && m_NewSkillTable[i].SkillLevel == a_nLevel)
            {
                return m_NewSkillTable[i];
            }
        }
        return null;
    }
}
