/*
 * Loads four sheets of stage data: survival waves, the stage list, the weekday dungeon table and
 * the enemy lineups per match ID. Each request sets its own flag in TableInfoManager when its
 * parse succeeds. Stage rows are split into normal and hard lists in sheet order and indexed by
 * their index field, and each row's EnemyItemID text is parsed into integers. Lineup rows are
 * grouped by matchID through SetMatchEnemyToStageInfo. Callers then pick rows per game mode with
 * GetStageInfoList, roll weighted drop groups from a row, and query weekday groups for open days,
 * names and descriptions.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Raw lineup row as read from the sheet; MatchEnemyToStage turns its type text into an enum.
/// </summary>
[Serializable]
public class MatchEnemyToStageCSV
{
    public int matchID;      // 몬스터 매치 ID
    public int enemyID;      // 몬스터 ID
    public string type;      // 타입. ENEMY_CLASS 참조
    public int count;        // 몬스터 수량.
    public int delay;        // 시간
}

/// <summary>
/// The same row type is parsed from the Survival, Stage and WeekDay sheets.
/// </summary>
[Serializable]
public class StageInfo_n
{
    public int index;				// stage 번호	
    public String roundType;		// 라운드 구분	
    public String roundEffectType;	// 라운드 효과 구분

    public int stamina;				// 추가 되는 체력
    public float timeLimit;			// 하나의 라운드 시간(초)
    public float streamSpeedMin;	// 최소 흐름 속도
    public float streamSpeedMax;	// 최대 흐름 속도

    public int matchEnemyID;		// 매치 (몬스터)ID
    public float spawnMinDelay;		// 생성 딜레이 최소
    public float spawnMaxDelay;		// 생성 딜레이 최대
    public float enemyMinDistance;	// 몬스터간 최소 거리
    public float enemyMaxDistance;	// 몬스터간 최대 거리

    public String rewardType1;		// 추가 보상 종류1
    public int rewardValue1;		// 추가 보상 수량1
    public String rewardType2;		// 추가 보상 종류2
    public int rewardValue2;		// 추가 보상 수량2

    public String desc;				// 설명
    public int enemyMaxCount;		// 몬스터 최대수
    public int TotalCount;			// 흐름모드에서 몬스터 마리 수
    public float brawlerSpeedFactor;// 브라우러 속도 계수
    public int brawlerMinLifeCount;	// 브라우러 생성 최소 수
    public int brawlerMaxLifeCount;	// 브라우러 생성 최대 수
    public int isHard;				// 헬모드 구분자
    public int unlockAchievementId;	// 해금되는 업적ID. 0일경우 업적 없이 해금

    public int DropGroup1_ID;		// 그룹  ID
    public int Group1_Rate;			// 그룹  비율
    public int DropGroup2_ID;		// 그룹  ID
    public int Group2_Rate;			// 그룹  비율
    public int DropGroup3_ID;		// 그룹  ID
    public int Group3_Rate;			// 그룹  비율
    public int DropGroup4_ID;		// 그룹  ID
    public int Group4_Rate;			// 그룹  비율
    public int Drop_repeat;			// 드랍  그룹 반복수
    public int Dropbrawler_ID;		// 드립 브라우러 ID
    public int Displayed_DropItem1;	// 랜덤 보상으로 표시될 용사ID
    public int Displayed_DropItem2;	// 랜덤 보상으로 표시될 용사ID
    public int Displayed_DropItem3;	// 랜덤 보상으로 표시될 용사ID
    public int Atk_Recommanded;		// 권장 공격력
    public int Def_Recommanded;		// 권장 방어력

    public String starRewardType1;	// 보상별 별획득 추가 보상 종류1
    public int starRewardValue1;	// 보상별 별획득 추가 보상 수량1
    public String starRewardType2;	// 보상별 별획득 추가 보상 종류2
    public int starRewardValue2;	// 보상별 별획득 추가 보상 수량2
    public String starRewardType3;	// 보상별 별획득 추가 보상 종류3
    public int starRewardValue3;	// 보상별 별획득 추가 보상 수량3

    public int TrapID;				// 함정 ID				
    public float TrapTimer;			// 함정 타이머

    public int FeverEnemyCount;		// 피버타임 몬스터 마리 수
    public int MaxPoint;            // 라운드 클리어 포인트
    public float FeverSec;			// 피버타임 시간(초)
    public int matchEnemyID_FeverTime;

    public int WeekDayGroup;
    /// <summary>
    /// A delimited list of integers, which only the Stage load parses into listEnemyItemID.
    /// </summary>
    public string EnemyItemID;          // 레어 아이템 ID 집합


    public string name;
    public int Round;
    public int RoundSkillID;
    public int RoundSkillLevel;

    /// <summary>
    /// CheckDayOfWeek counts a day as open only when its value is exactly 1.
    /// </summary>
    public int Sunday;
    public int Monday;
    public int Tuesday;
    public int Wednesday;
    public int Thursday;
    public int Friday;
    public int Saturday;


    /// <summary>
    /// Filled from EnemyItemID by the Stage callback; rows from the other sheets are left as they
    /// are.
    /// </summary>
    public List<int> listEnemyItemID = new List<int>();

    /// <summary>
    /// Each get builds a new four-element array. Position j pairs with arrGroupRate[j], and the
    /// drop rolls rely on that pairing.
    /// </summary>
    public int[] arrDropGroupID
    {
        get
        {
            {
                int[] groupID = new int[4];
                groupID[0] = DropGroup1_ID;
                groupID[1] = DropGroup2_ID;
                groupID[2] = DropGroup3_ID;
                groupID[3] = DropGroup4_ID;
                return groupID;
            }
        }
    }

    public int[] arrGroupRate
    {
        get
        {
            {
                int[] groupRate = new int[4];
                groupRate[0] = Group1_Rate;
                groupRate[1] = Group2_Rate;
                groupRate[2] = Group3_Rate;
                groupRate[3] = Group4_Rate;

                return groupRate;
            }
        }
    }

    /// <summary>
    /// Built fresh on each get and matched by position with StarRewardType.
    /// </summary>
    public int[] StarRewardValue
    {
        get
        {
            int[] starRewardValue = new int[3];
            starRewardValue[0] = starRewardValue1;
            starRewardValue[1] = starRewardValue2;
            starRewardValue[2] = starRewardValue3;

            return starRewardValue;
        }
    }
    public string[] StarRewardType
    {
        get
        {
            string[] starRewardType = new string[3];
            starRewardType[0] = starRewardType1;
            starRewardType[1] = starRewardType2;
            starRewardType[2] = starRewardType3;

            return starRewardType;
        }
    }

    public int GetStreamEnemy()
    {
        return TotalCount;
    }

    public GameData.eRound GetRoundType()
    {
        // Enum.Parse is case-sensitive here and throws on a null, empty or unknown name, so every
        // row read through this needs a valid roundType.
        return (GameData.eRound)Enum.Parse(typeof(GameData.eRound), roundType);
    }

    public GameData.eRoundEffect GetRoundEffectType()
    {
        return (GameData.eRoundEffect)Enum.Parse(typeof(GameData.eRoundEffect), roundEffectType);
    }
}

public class MatchEnemyToStage
{
    public int matchID;
    public int enemyID;
    public InGameDefine.eEnemyType type;
    public int count;
    public int delay;


    public MatchEnemyToStage(MatchEnemyToStageCSV csv)
    {
        matchID = csv.matchID;
        enemyID = csv.enemyID;
        // A null or empty type leaves the enum at its default value instead of throwing. A
        // non-empty unknown name still makes Enum.Parse throw.
        if (!string.IsNullOrEmpty(csv.type))
        {
            type = (InGameDefine.eEnemyType)Enum.Parse(typeof(InGameDefine.eEnemyType), csv.type);
        }
        count = csv.count;
        delay = csv.delay;
    }
};


public class StageInfoTable : ITable
{
    public StageInfo_n[] m_Waves;//서바이벌
    public List<StageInfo_n> m_Stages;//스테이지
    public List<StageInfo_n> m_HardStages;//하드스테이지

    /// <summary>
    /// Weekday dungeon rows; groups are formed by WeekDayGroup, not by position in the array.
    /// </summary>
    public StageInfo_n[] m_WeekDayStageTable;

    /// <summary>
    /// Stage rows keyed by their index field; two rows with the same index are not allowed.
    /// </summary>
    public Dictionary<int, StageInfo_n> m_dicStageInfo = new Dictionary<int, StageInfo_n>();

    /// <summary>
    /// Lineups per matchID; the MatchEnemyToStage load replaces this object rather than filling it.
    /// </summary>
    public Dictionary<int, List<MatchEnemyToStage>> m_dicMatchEnemyToStage = new Dictionary<int, List<MatchEnemyToStage>>();


    /// <summary>
    /// Reused buffer returned by GetStageInfoList. Each call clears it, so a list returned earlier
    /// changes under whoever holds it.
    /// </summary>
    public List<StageInfo_n> m_CurList = new List<StageInfo_n>();


    public StageInfoTable()
    {
        Reset();
    }
    public void Reset()
    {
        // Clears the four load flags; the two dictionaries are emptied in place and the stage
        // lists are nulled.
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Survival] = false;
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Stage] = false;
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.WeekDay] = false;
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.MatchEnemyToStage] = false;

        m_Stages = null;
        m_HardStages = null;
        m_Waves = null;
        
        m_dicStageInfo.Clear();
        m_dicMatchEnemyToStage.Clear();
    }

    public void Load()
    {

        WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.Survival, delegate(WWWData www) {
            m_Waves = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<StageInfo_n[]>() : www.GetInstance<StageInfo_n[]>();
                
                
            // Only a null parse leaves the Survival flag false; an empty array counts as loaded.
            if (m_Waves != null)
                {
                    TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Survival] = true;
                }
                
        });


		WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.Stage, delegate(WWWData www) {

			    StageInfo_n[] StageInfotemp = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<StageInfo_n[]>() : www.GetInstance<StageInfo_n[]>();
			// A failed parse returns before the lists are replaced, so the earlier lists and the
			// flag keep their state.
			if (StageInfotemp == null)
				return;

			m_Stages = new List<StageInfo_n>();
			m_HardStages = new List<StageInfo_n>();

			// The dictionary is reused across loads, so it is emptied first. Add throws on a
			// repeated stage index, which ends the callback before the flag is set.
			m_dicStageInfo.Clear();

			foreach(StageInfo_n stageInfo in StageInfotemp)
			{
                // StageList_02 리스트에 EnemyItemID 정보 추가
                if (!string.IsNullOrEmpty(stageInfo.EnemyItemID))
                {
                    string[] enemyItemID = Util.SplitForParsing(stageInfo.EnemyItemID);
                    foreach (string itemID in enemyItemID)
                    {
                        // Each token is trimmed and must be a plain integer, or int.Parse throws
                        // FormatException.
                        int value = int.Parse(itemID.Trim());
                        stageInfo.listEnemyItemID.Add(value);
                    }
                }

				// StageList_01 리스트에 stage1 정보를 추가
				// StageList_04 하드 모드 구분자값 :: 하드 스테이지 리스트
				if( stageInfo.isHard == 0 ) // StageList_04 하드 모드 구분자값
				{
					// isHard 0 means a normal stage and any other value a hard one. Both lists
					// keep sheet order, which GetStageInfoList uses as the stage position.
					m_Stages.Add(stageInfo);     
				}
				else
				{
					m_HardStages.Add(stageInfo);     
				}
				
				m_dicStageInfo.Add(stageInfo.index, stageInfo);
			}

			// The dictionary is never null at this point, so every parse that reaches here marks
			// Stage as loaded.
			if ( m_dicStageInfo != null) {
				TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Stage] = true;
			}

        });


		WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.WeekDay, delegate(WWWData www) {
            
            // The weekday table is replaced outright; a null parse stores null and leaves the flag
            // false.
            m_WeekDayStageTable = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<StageInfo_n[]>() : www.GetInstance<StageInfo_n[]>();
            if (m_WeekDayStageTable != null)
            {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.WeekDay] = true;
            }
        });



        WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.MatchEnemyToStage, delegate(WWWData www) {

            MatchEnemyToStageCSV[] infos = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<MatchEnemyToStageCSV[]>() : www.GetInstance<MatchEnemyToStageCSV[]>();
            // An empty or unreadable sheet leaves the match table empty and its flag false.
            if (infos == null || infos.Length == 0)
                return;
            // A fresh dictionary replaces the old one, so anything still holding the previous
            // dictionary keeps stale data.
            m_dicMatchEnemyToStage = SetMatchEnemyToStageInfo(infos);

			if( m_dicMatchEnemyToStage != null) {
				TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.MatchEnemyToStage] = true;
			}

        });
    }


    /// <summary>
    /// Survival ignores a_nWave and returns every wave. DailyDungeon finds the weekday row whose
    /// index equals a_nWave and returns every row in that row's WeekDayGroup, in table order; with
    /// no such row it logs and returns null. Other modes treat a_nWave as a zero-based position
    /// across normal stages then hard stages. With 10 normal and 5 hard stages, 3 gives
    /// m_Stages[3], 12 gives m_HardStages[2], and 20 is clamped to m_HardStages[4].
    /// </summary>
    public List<StageInfo_n> GetStageInfoList(GameData.eGameMode a_eMode, int a_nWave)
    {
        m_CurList.Clear();

        if (a_eMode == GameData.eGameMode.Survival)
        {
            // AddRange throws ArgumentNullException if the Survival sheet has not loaded.
            m_CurList.AddRange(m_Waves);
        }
        else if (a_eMode == GameData.eGameMode.DailyDungeon)
        {
            int groupIndex = -1;
            for (int i = 0; i < m_WeekDayStageTable.Length; i++)
            {
                if (m_WeekDayStageTable[i].index == a_nWave)
                {
                    groupIndex = m_WeekDayStageTable[i].WeekDayGroup;
                    break;
                }
            }

            if (groupIndex == -1)
            {
                Debug.LogError("error");
                return null;
            }

            for (int i = 0; i < m_WeekDayStageTable.Length; i++)
            {
                if (m_WeekDayStageTable[i].WeekDayGroup == groupIndex)
                {
                    m_CurList.Add(m_WeekDayStageTable[i]);
                }
            }
        }
        else
        {
            // a_nWave must not be negative, and the list it falls into must not be empty, or the
            // clamped index is out of range.
            if (a_nWave >= m_Stages.Count)
            {
                a_nWave -= m_Stages.Count;
                m_CurList.Add(m_HardStages[Mathf.Min(a_nWave, m_HardStages.Count - 1)]);
            }
            else
            {
                m_CurList.Add(m_Stages[Mathf.Min(a_nWave, m_Stages.Count - 1)]);
            }
        }

        return m_CurList;
    }

    /// <summary>
    /// Groups consecutive rows that share a matchID into one list. When a matchID turns up again in
    /// a later run, enemies from the earlier list whose enemyID is not already present are
    /// appended, so the rows should be sorted by matchID. The array holds at least one row.
    /// </summary>
    Dictionary<int, List<MatchEnemyToStage>> SetMatchEnemyToStageInfo(MatchEnemyToStageCSV[] infos)
    {
        // tempList collects the current run of rows that share a matchID.
        List<MatchEnemyToStage> tempList = new List<MatchEnemyToStage>();

        Dictionary<int, List<MatchEnemyToStage>> dict = new Dictionary<int, List<MatchEnemyToStage>>();

        //처음의 ID를 저장
        int prevMatchID = infos[0].matchID;
        for (int i = 0; i < infos.Length; i++)
        {
            MatchEnemyToStage info = new MatchEnemyToStage(infos[i]);

            tempList.Add(info);

            // 같은 ID가 아님을 확인
            if (infos.Length - 1 == i || infos[i + 1].matchID != prevMatchID)
            {
                // Example: rows (5, A), (5, B), (7, C), (5, D) first give 5 → [A, B] and 7 → [C].
                // The last run starts as [D], then the stored A and B are appended because neither
                // enemyID is in it, so 5 → [D, A, B].
                if (dict.ContainsKey(prevMatchID))
                {
                    var tempValue = dict[prevMatchID];

                    foreach (var v in tempValue)
                    {
                        var index = tempList.FindIndex((MatchEnemyToStage item) =>
                        {
                            return item.enemyID == v.enemyID;
                        });

                        if (index == -1)
                        {
                            tempList.Add(v);
                        }

                    }
                }

                dict[prevMatchID] = tempList;
                // After the last row no new list is started, so the final run stays stored as it
                // is.
                if (infos.Length > (i + 1))
                {
                    tempList = new List<MatchEnemyToStage>();
                    prevMatchID = infos[i + 1].matchID;
                }
            }
        }

        return dict;
    }

    /// <summary>
    /// 가챠로 시작하여 드랍 그룹 ID 생성시 사용.
    /// </summary>
    public int[] GetDropGroupIdAfterGatcha(StageInfo_n stageInfo = null)
    {
        StageInfo_n tempStageInfo;
        if (stageInfo != null)
        {
            tempStageInfo = stageInfo;
        }
        else
        {
            tempStageInfo = GameManager.Instance.m_cGameMode.m_CurRound;
        }
        // Drop_repeat sets how many groups are rolled; a negative value makes the array allocation
        // throw.
        int[] returnGroupID_List = new int[tempStageInfo.Drop_repeat];

        int totalRate = 0;
        // Sums all four rates. Each access to arrGroupRate or arrDropGroupID builds a new array,
        // including the accesses inside the loop below.
        foreach (int rate in tempStageInfo.arrGroupRate)
            totalRate += rate;

        for (int i = 0; i < tempStageInfo.Drop_repeat; i++)
        {
            // Random.Range with int arguments excludes the max, so the roll runs from 1 to
            // totalRate. A zero total gives 1, and every slot then stays 0.
            int randomValue = UnityEngine.Random.Range(1, totalRate + 1);

            for (int j = 0; j < tempStageInfo.arrGroupRate.Length; j++)
            {
                // Subtracting rates in order picks group j for rolls above the sum of the earlier
                // rates, up to that sum plus rate j. With rates 50, 30, 20, 0 (total 100), a roll
                // of 50 drops to 0 and picks group 1. A roll of 65 goes to 15, then −15, and picks
                // group 2. A zero rate never wins.
                randomValue -= tempStageInfo.arrGroupRate[j];

                if (randomValue < 1)
                {
                    returnGroupID_List[i] = tempStageInfo.arrDropGroupID[j];
                    break;
                }
            }
        }

        return returnGroupID_List;
    }


    /// <summary>
    /// 레벨업 보상 시 드랍 그룹 생성시 사용.
    /// </summary>
    public int[] GetDropGroupId(StageInfo_n stageInfo)
    {
        // Uses the same weighted roll as GetDropGroupIdAfterGatcha but has no fallback round, so a
        // null stageInfo throws NullReferenceException.
        int[] returnGroupID_List = new int[stageInfo.Drop_repeat];

        int totalRate = 0;
        foreach (int rate in stageInfo.arrGroupRate)
            totalRate += rate;

        for (int i = 0; i < stageInfo.Drop_repeat; i++)
        {
            int randomValue = UnityEngine.Random.Range(1, totalRate + 1);

            for (int j = 0; j < stageInfo.arrGroupRate.Length; j++)
            {
                randomValue -= stageInfo.arrGroupRate[j];

                if (randomValue < 1)
                {
                    returnGroupID_List[i] = stageInfo.arrDropGroupID[j];
                    break;
                }
            }
        }

        return returnGroupID_List;
    }

    public bool CheckDayOfWeek(int dungeonGroupIndex, DayOfWeek thisDayOfWeek)
    {
        // Only the first row of the matching group is checked, because the break after the switch
        // leaves the loop whether or not the day matched. A group with no rows, or a day value
        // other than 1, gives false.
        foreach (var dungeonInfo in m_WeekDayStageTable)
        {
            if (dungeonGroupIndex == dungeonInfo.WeekDayGroup)
            {
                switch (thisDayOfWeek)
                {
                    case DayOfWeek.Monday:
                        if (dungeonInfo.Monday == 1)
                        {
                            return true;
                        }
                        break;
                    case DayOfWeek.Tuesday:
                        if (dungeonInfo.Tuesday == 1)
                        {
                            return true;
                        }
                        break;
                    case DayOfWeek.Wednesday:
                        if (dungeonInfo.Wednesday == 1)
                        {
                            return true;
                        }
                        break;
                    case DayOfWeek.Thursday:
                        if (dungeonInfo.Thursday == 1)
                        {
                            return true;
                        }
                        break;
                    case DayOfWeek.Friday:
                        if (dungeonInfo.Friday == 1)
                        {
                            return true;
                        }
                        break;
                    case DayOfWeek.Saturday:
                        if (dungeonInfo.Saturday == 1)
                        {
                            return true;
                        }
                        break;
                    case DayOfWeek.Sunday:
                        if (dungeonInfo.Sunday == 1)
                        {
                            return true;
                        }
                        break;

                }
                break;
            }
        }

        return false;
    }
    public string GetWeekDungeonDescription(int groupIndex)
    {
        string description = null;
        // Returns the desc of the group's first row, or null when no row carries that group.
        foreach (var dungeonInfo in m_WeekDayStageTable)
        {
            if (groupIndex == dungeonInfo.WeekDayGroup)
            {
                description = dungeonInfo.desc;
                break;
            }
        }

        return description;
    }

    public string GetWeekDungeonName(int groupIndex)
    {        
        string returnValue = null;
        foreach (var dungeonInfo in m_WeekDayStageTable)
        {
            if (groupIndex == dungeonInfo.WeekDayGroup)
            {
                // The row's name is a key passed through Locale.Get; the result is null when no
                // row matches.
                returnValue = Locale.Get(dungeonInfo.name);
                break;
            }
        }

        return returnValue;
    }
}
