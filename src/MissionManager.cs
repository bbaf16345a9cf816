using System;
using GameData;
using Packet;
using UnityEngine;

/// <summary>
/// The day's missions: the numbers the server handed out (SetMissionNum), or the sheet's when it
/// handed none out (PlayerInfo.m_arrayLocalDailyMissions). A mission is a DailyMission row: its
/// missionType1 names the game mode it counts in, missionType2 what counts (an eMissionType2 name),
/// target an enemy type when only that type counts. The count is kept in PlayerInfo.m_MissionInfos
/// by mission number, up to targetValue; reaching it sends the reward to the mailbox.
/// </summary>
public class MissionManager
{
    public enum eMissionType2
    {
        Try,
        Enemy,
        ComboCount,
    }

    static MissionManager _instance;
    public static MissionManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new MissionManager();
            return _instance;
        }
    }

    MissionInfo[] m_arrMission;

    public void SetMissionNum(MissionInfo[] a_arrMission)
    {
        m_arrMission = a_arrMission;
    }

    // Counts while a game is played: a kill (its enemy data) or a new best combo.
    public void CheckInGameMission(eMissionType2 a_eType, InGameDefine.EnemyMakingData a_refEnemy)
    {
        string strTarget = (a_refEnemy != null) ? a_refEnemy.eType.ToString() : null;
        if (a_eType == eMissionType2.ComboCount)
            CheckMission(a_eType, strTarget, GameManager.Instance.m_nMaxComboCount, true);
        else
            CheckMission(a_eType, strTarget, 1, false);
    }

    // Counts outside play: a try is an entered game. In-game counts are saved with the game's result.
    public void CheckOutGameMission(eMissionType2 a_eType, object a_Target)
    {
        if (CheckMission(a_eType, (a_Target != null) ? a_Target.ToString() : null, 1, false))
            PlayerInfo.Instance.Save();
    }

    bool CheckMission(eMissionType2 a_eType, string a_strTarget, int a_nValue, bool a_bBest)
    {
        PlayerInfo info = PlayerInfo.Instance;
        MissionInfo[] missions = (m_arrMission != null && m_arrMission.Length > 0) ? m_arrMission : info.m_arrayLocalDailyMissions;
        if (missions == null)
            return false;

        string strMode = GameManager.Instance.m_eGameMode.ToString();
        bool bChanged = false;
        foreach (MissionInfo mission in missions)
        {
            DailyMissionInfo row = Array.Find(TableInfoManager.m_DailyMissionInfoTable.m_DailyMissionTable,
                                              (DailyMissionInfo r) => r.index == mission.m);
            if (row == null || row.missionType2 != a_eType.ToString() || row.missionType1 != strMode)
                continue;
            if (!string.IsNullOrEmpty(row.target) && row.target != a_strTarget)
                continue;

            int nCount;
            info.m_MissionInfos.TryGetValue(mission.m, out nCount);
            if (nCount >= row.targetValue)
                continue;

            nCount = Mathf.Min(row.targetValue, a_bBest ? Mathf.Max(nCount, a_nValue) : nCount + a_nValue);
            info.m_MissionInfos[mission.m] = nCount;
            bChanged = true;

            if (nCount >= row.targetValue)
            {
                Debug.Log("daily mission done: " + row.index);
                int nItemID = GetRewardItemID(row.rewardType);
                if (nItemID > 0)
                    info.SendLocalMessage(eLocalMessageType.DailyMission, nItemID, row.rewardValue1);
                else
                    Debug.LogError("unknown mission reward type: " + row.rewardType);
            }
        }
        return bChanged;
    }

    // The reward types are the currencies, by their item ids (PlayerInfo.AddItem), or an item id.
    static int GetRewardItemID(string a_strRewardType)
    {
        switch (a_strRewardType)
        {
            case "Money": return 50;
            case "Cash": return 51;
            case "Stamina": return 52;
        }
        int nItemID;
        return int.TryParse(a_strRewardType, out nItemID) ? nItemID : 0;
    }
}
