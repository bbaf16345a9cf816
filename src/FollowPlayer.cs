using UnityEngine;

/// <summary>
/// 메인 카메라의 영웅 따라가기. 보스 등장 연출(MonsterCutIn) 동안 비출 보스를 받는다.
/// </summary>
public class FollowPlayer : MonoBehaviour
{
    private Enemy m_refBoss = null;

    public void SetBossCutScene(Enemy a_cBoss)
    {
        m_refBoss = a_cBoss;
    }
}
