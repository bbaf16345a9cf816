using UnityEngine;

/// <summary>
/// 서바이벌 모드: 웨이브를 클리어할 때마다 CurrentStage.wave가 오르고 다음 웨이브 행으로 넘어간다.
/// 마지막 행은 되풀이된다. 시간이 다 되거나 영웅이 모두 쓰러질 때까지 이어지고, 승리는 없다.
/// </summary>
public class GameMode_Survival : GameMode
{
    protected override bool PayEntry(int a_nMapIndex)
    {
        return PlayerInfo.Instance.ConsumeSurvivalTicket();
    }

    protected override void RoundClear()
    {
        CurrentStage.wave++;

        int nNext = Mathf.Min(GetRoundPosition() + 1, m_listRound.Count - 1);
        StartRound(m_listRound[nNext]);
    }

    protected override void ShowResult()
    {
        UIManager.Instance.m_InfinityResult.SetActive(true);
    }
}
