/*
 * Puts the hero's skills flagged bIsShowIngameIcon into the skill slots and uses one when its slot
 * is pressed. SetUIInSlot rebuilds m_listSkill and the icons together, so slot i always stands for
 * m_listSkill[i]. OnClickSlot relies on that order and does nothing until SetUIInSlot has filled
 * the list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 인게임 스킬 슬롯: 영웅 캐릭터의 액티브 스킬(bIsShowIngameIcon)을 슬롯에 놓고, 슬롯을 누르면 그 스킬을 쓴다.
/// </summary>
public class UIInGame_SlotManager : MonoBehaviour
{
    public static UIInGame_SlotManager Instance;

    public UISprite[] m_SlotIcons;
    public List<InGameSkill> m_listSkill = new List<InGameSkill>();

    void Awake()
    {
        Instance = this;
    }

    public void SetUIInSlot()
    {
        CCharacter character = GameManager.Instance.m_Hero.m_refData;

        m_listSkill.Clear();
        foreach (CSkill skill in character.arrSkill)
        {
            if (skill != null && skill.bIsShowIngameIcon)
                m_listSkill.Add(new InGameSkill(skill));
        }

        for (int i = 0; i < m_SlotIcons.Length; ++i)
        {
            // With 2 flagged skills and 4 icons, icons 2 and 3 are hidden; flagged skills beyond
            // the icon count stay in the list but get no icon.
            bool bHasSkill = i < m_listSkill.Count;
            m_SlotIcons[i].gameObject.SetActive(bHasSkill);
            if (bHasSkill)
                m_SlotIcons[i].spriteName = m_listSkill[i].m_refSkill.m_SkillInfo.IconResource;
        }
    }

    public void OnClickSlot(int a_nIndex)
    {
        if (a_nIndex < 0 || a_nIndex >= m_listSkill.Count)
            return;

        GameManager.Instance.SkillInput(m_listSkill[a_nIndex], GameManager.Instance.m_Hero.m_eDirection);
    }
}
