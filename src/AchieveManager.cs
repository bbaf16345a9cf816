using System.Collections.Generic;
using GameData;
using UnityEngine;

/// <summary>
/// Achievements. The kills of the game being played are counted here by enemy type; the result
/// adds them to the steps, which PlayerInfo keeps by type name (m_AchievementInfos). A row of the
/// achievement table whose step is reached is done once: its reward (cash) goes to the mailbox and
/// its index to m_Achievement_TakeRewardList. SendAchieveProgress reports every row's progress to
/// the game platform.
/// </summary>
public static class AchieveManager
{
    public enum eType
    {
        Kill,
        KillNormal,
        KillColour,
        KillBrawler,
        Clear,
        Star,
        Perfect,
        SurvivalScore,
    }

    // 이번 게임의 처치 수
    public static int KillCount;
    public static int KillNormal;
    public static int KillColour;
    public static int KillBrawler;

    // What was last reported to the platform, by achievement id.
    static Dictionary<string, double> s_dicReported = new Dictionary<string, double>();

    public static void AddKillCount(InGameDefine.eEnemyType a_eType)
    {
        ++KillCount;
        switch (a_eType)
        {
            case InGameDefine.eEnemyType.Normal:
                ++KillNormal;
                break;
            case InGameDefine.eEnemyType.Colour:
                ++KillColour;
                break;
            case InGameDefine.eEnemyType.Brawler:
                ++KillBrawler;
                break;
        }
    }

    public static void AddAchievementStep(eType a_eType, int a_nCount)
    {
        PlayerInfo.Instance.AddAchievementInfo(a_eType.ToString(), a_nCount);

        // The game's kills are in the steps now.
        switch (a_eType)
        {
            case eType.Kill: KillCount = 0; break;
            case eType.KillNormal: KillNormal = 0; break;
            case eType.KillColour: KillColour = 0; break;
            case eType.KillBrawler: KillBrawler = 0; break;
        }

        CheckAchievements(a_eType);
    }

    // The step only rises: a lower value than the best so far is left out.
    public static void SetAchievementStep(eType a_eType, int a_nValue)
    {
        if (PlayerInfo.Instance.SetAchievementInfo(a_eType.ToString(), a_nValue))
            CheckAchievements(a_eType);
    }

    public static void CheckAchievements(eType a_eType)
    {
        PlayerInfo info = PlayerInfo.Instance;

        // 클리어 업적의 단계는 클리어한 스테이지 수
        if (a_eType == eType.Clear)
            info.SetAchievementInfo(a_eType.ToString(), info.m_ClearedStages_Nomal.Count + info.m_ClearedStages_Hard.Count);

        int nStep = GetStep(a_eType.ToString());
        foreach (AchievementInfo achieve in TableInfoManager.m_AchievementInfoTable.m_AchievementTable)
        {
            if (achieve.type != a_eType.ToString() || nStep < achieve.step)
                continue;

            achieve.bIsDone = true;
            if (info.m_Achievement_TakeRewardList.Contains(achieve.index))
                continue;

            info.m_Achievement_TakeRewardList.Add(achieve.index);
            int nReward;
            if (int.TryParse(achieve.reward, out nReward) && nReward > 0)
                info.SendLocalMessage(eLocalMessageType.Achievement, 51, nReward);
            Debug.Log("achievement done: " + achieve.id);
        }
        info.Save();
    }

    public static void SendAchieveProgress()
    {
        foreach (AchievementInfo achieve in TableInfoManager.m_AchievementInfoTable.m_AchievementTable)
        {
            double progress = (achieve.step > 0) ? Mathf.Min(100f, GetStep(achieve.type) * 100f / achieve.step) : 100.0;
            double reported;
            if (s_dicReported.TryGetValue(achieve.id, out reported) && reported == progress)
                continue;

            string id = achieve.id;
            Social.ReportProgress(id, progress, (bool success) =>
            {
                if (success)
                    s_dicReported[id] = progress;
            });
        }
    }

    // A new account: nothing counted or reported for it yet.
    public static void Reset()
    {
        KillCount = 0;
        KillNormal = 0;
        KillColour = 0;
        KillBrawler = 0;
        s_dicReported.Clear();
    }

    static int GetStep(string a_strType)
    {
        int nStep;
        PlayerInfo.Instance.m_AchievementInfos.TryGetValue(a_strType, out nStep);
        return nStep;
    }
}
