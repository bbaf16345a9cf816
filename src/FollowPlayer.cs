using UnityEngine;

/// <summary>
/// 메인 카메라가 영웅을 가로로 따라간다. 보스 등장 연출(MonsterCutIn) 동안은 보스를 비춘다.
/// </summary>
public class FollowPlayer : MonoBehaviour
{
    // 처음 자리: 따라갈 대상과의 간격
    private Vector3 m_vOffset;
    private Enemy m_refBoss = null;

    void Awake()
    {
        m_vOffset = transform.localPosition;
    }

    public void SetBossCutScene(Enemy a_cBoss)
    {
        m_refBoss = a_cBoss;
    }

    void Update()
    {
        GameMode mode = GameManager.Instance.m_cGameMode;
        if (m_refBoss != null && (mode == null || mode.m_eState != InGameDefine.eGameState.MonsterCutIn))
            m_refBoss = null;

        Character target = (m_refBoss != null) ? (Character)m_refBoss : GameManager.Instance.m_Hero;
        if (target == null)
            return;

        transform.localPosition = new Vector3(target.Position.x + m_vOffset.x, m_vOffset.y, m_vOffset.z);
    }
}
