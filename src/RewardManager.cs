using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 한 게임의 보상과 평가: 모은 돈, 드랍 아이템, 점수, 별, 헛손질 없음(Perfect), 피격 없음(NoHit).
/// GameMode.Init에서 초기화하고 게임이 끝나면 GiveReward로 지급한다.
/// </summary>
public class RewardManager
{
    private static RewardManager _instance = null;
    public static RewardManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new RewardManager();
            return _instance;
        }
    }

    public bool Perfect = true;
    public bool NoHit = true;

    private int m_nRewardMoney = 0;
    private int m_nRewardScore = 0;
    private List<int> m_listDropItem = new List<int>();
    private StageInfo_n m_refStage = null;

    public int RewardScore
    {
        get { return m_nRewardScore; }
    }

    // 별 보상 조건을 채운 것들의 비트 (PlayerInfo.GetStarRewardStatus)
    public int CurrentStarStatus
    {
        get { return (m_refStage != null) ? PlayerInfo.Instance.GetStarRewardStatus(m_refStage) : 0; }
    }

    // 헛손질도 피격도 없이 이긴 게임
    public bool IsAllPerfect
    {
        get { return Perfect && NoHit && GameManager.Instance.m_bGameWin; }
    }

    public void Reset()
    {
        Perfect = true;
        NoHit = true;
        m_nRewardMoney = 0;
        m_nRewardScore = 0;
        m_listDropItem.Clear();
        m_refStage = null;
    }

    public void SetStage(StageInfo_n a_Stage)
    {
        m_refStage = a_Stage;
    }

    public void AddRewardMoney(int a_nMoney)
    {
        m_nRewardMoney += a_nMoney;
    }

    public void AddRewardScore(int a_nScore)
    {
        m_nRewardScore += a_nScore;
    }

    /// <summary>
    /// One of the stage's rare items (EnemyItemID) at random; a stage without any drops nothing.
    /// </summary>
    public void AddRewardDrop()
    {
        if (m_refStage == null || m_refStage.listEnemyItemID.Count == 0)
            return;

        m_listDropItem.Add(m_refStage.listEnemyItemID[Random.Range(0, m_refStage.listEnemyItemID.Count)]);
    }

    public void GiveReward()
    {
        if (m_nRewardMoney > 0)
            PlayerInfo.Instance.AddMoney(m_nRewardMoney);

        foreach (int nItemId in m_listDropItem)
            PlayerInfo.Instance.AddItem(nItemId, 1);

        m_nRewardMoney = 0;
        m_listDropItem.Clear();
    }
}
