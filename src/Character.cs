using UnityEngine;

/// <summary>
/// 인게임 캐릭터(영웅, 적) 공통: 체력과 위치.
/// </summary>
public class Character : MonoBehaviour
{
    // 남은 체력
    public float m_nLife;

    public Vector3 Position
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }
}
