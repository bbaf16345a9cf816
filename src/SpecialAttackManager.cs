/// <summary>
/// 필살기 게이지: 끊기지 않고 이어진 공격 수. 헛손질하거나 맞으면 처음부터 다시 센다.
/// </summary>
public class SpecialAttackManager
{
    private static SpecialAttackManager _instance = null;
    public static SpecialAttackManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new SpecialAttackManager();
            return _instance;
        }
    }

    public int m_nAttackCount = 0;

    public void AttackCountClear()
    {
        m_nAttackCount = 0;
    }
}
