/// <summary>
/// 요일 던전: 같은 WeekDayGroup의 행들이 차례로 라운드가 된다. 마지막 라운드를 클리어하면 승리.
/// </summary>
public class GameMode_WeekDay : GameMode
{
    protected override bool PayEntry(int a_nMapIndex)
    {
        return PlayerInfo.Instance.ConsumeDailyDungeonTicket();
    }

    protected override void RoundClear()
    {
        int nNext = GetRoundPosition() + 1;
        if (nNext < m_listRound.Count)
        {
            StartRound(m_listRound[nNext]);
        }
        else
        {
            m_refGameManager.GameEnd(true);
        }
    }
}
