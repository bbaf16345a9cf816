/// <summary>
/// 모험 모드: 스테이지 한 행이 한 라운드. 라운드를 클리어하면 스테이지 승리.
/// </summary>
public class GameMode_Adventure : GameMode
{
    protected override bool PayEntry(int a_nMapIndex)
    {
        return PlayerInfo.Instance.ConsumeStamina(a_nMapIndex);
    }

    protected override void RoundClear()
    {
        m_refGameManager.GameEnd(true);
    }
}
