using UnityEngine;

/// <summary>
/// 데미지 숫자: 맞은 캐릭터 위에 잠시 떴다가 꺼져 ItemPool로 돌아간다. 라벨은 같은 오브젝트에 있다.
/// </summary>
public class UI_Damage : MonoBehaviour
{
    private float m_fRemainTime = 0f;

    public void SetUIDamage(Character a_cUnit, float a_fDamage, float a_fShowTime, InGameDefine.eDamageSource a_eSource, bool a_bCritical)
    {
        transform.position = a_cUnit.transform.position;

        UILabel label = GetComponent<UILabel>();
        label.text = ((int)a_fDamage).ToString();
        // 치명타는 노란색
        label.color = a_bCritical ? new Color(1f, 0.9f, 0f, 1f) : new Color(1f, 1f, 1f, 1f);

        m_fRemainTime = a_fShowTime;
    }

    void Update()
    {
        m_fRemainTime -= Time.deltaTime;
        if (m_fRemainTime <= 0f)
            gameObject.SetActive(false);
    }
}
