using UnityEngine;

/// <summary>
/// 적: 생성 정보(보상, 종류, 드랍)를 들고, 켜져 있는 동안 StreamManager에 올라 있다.
/// </summary>
public class Enemy : Character
{
    public InGameDefine.EnemyMakingData m_refMakingData;

    void OnEnable()
    {
        StreamManager.Instance.AddEnemy(this);
    }
}
