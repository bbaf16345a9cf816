/// <summary>
/// 브라울러(붙잡는 적)와의 몸싸움. 부활하거나 게임이 끝나면 CancelBrawl로 풀린다.
/// </summary>
public class BrawlController
{
    private static BrawlController _instance = null;
    public static BrawlController Instance
    {
        get
        {
            if (_instance == null)
                _instance = new BrawlController();
            return _instance;
        }
    }

    // 지금 영웅을 붙잡고 있는 적
    public Enemy m_refBrawler = null;

    public void CancelBrawl()
    {
        if (m_refBrawler == null)
            return;

        m_refBrawler = null;
        GameManager.Instance.m_Hero.m_AniController.PlayAnimation("Idle");
    }
}
