using UnityEngine;

/// <summary>
/// 적 머리 위 패널: 주인 적을 따라가며 남은 체력을 보인다. 주인이 사라지면 꺼져 ItemPool로 돌아간다.
/// 라벨은 같은 오브젝트에 있다.
/// </summary>
public class UIEnemyPanel : MonoBehaviour
{
    private Enemy m_Owner = null;

    public void SetOwner(Enemy a_cOwner)
    {
        m_Owner = a_cOwner;
        Refresh();
    }

    void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        if (m_Owner == null || !m_Owner.gameObject.activeInHierarchy)
        {
            m_Owner = null;
            gameObject.SetActive(false);
            return;
        }

        transform.position = m_Owner.transform.position;
        GetComponent<UILabel>().text = ((int)m_Owner.m_nLife).ToString();
    }
}
