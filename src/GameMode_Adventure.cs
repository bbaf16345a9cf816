/// <summary>
/// 모험 모드: 스테이지 한 행이 한 라운드. 라운드를 클리어하면 스테이지 승리.
/// </summary>
public class GameMode_Adventure : GameMode
{
    // 아직 열리지 않은 스테이지나 마지막 스테이지 다음으로는 들어갈 수 없다.
    protected override bool PayEntry(int a_nMapIndex)
    {
        PlayerInfo info = PlayerInfo.Instance;
        return a_nMapIndex <= CurrentStage.maxStageIndex && info.IsEnterable(a_nMapIndex) && info.ConsumeStamina(a_nMapIndex);
    }

    protected override void RoundClear()
    {
        m_refGameManager.GameEnd(true);
    }
}
