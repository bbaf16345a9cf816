using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Hero choice and countdown on the revival popup (the same object as its UI_Popup). The heroes that
/// already died in this game are left out. When the countdown runs out the popup is declined.
/// </summary>
public class UIRevival : MonoBehaviour
{
    public UILabel m_TimeLabel;
    public UILabel m_HeroListLabel;
    public float m_fLimitTime = 10f;

    private List<CCharacter> m_listHero = new List<CCharacter>();
    private CCharacter m_Selected;
    private float m_fRemainTime;
    private bool m_bCounting;

    public void Init(bool a_bStartCount)
    {
        m_listHero.Clear();
        foreach (CCharacter character in PlayerInfo.Instance.m_mapCharacter.Values)
        {
            if (!GameManager.Instance.IsAlreadyDead(character))
                m_listHero.Add(character);
        }
        m_Selected = (m_listHero.Count > 0) ? m_listHero[0] : null;

        m_fRemainTime = m_fLimitTime;
        m_bCounting = a_bStartCount;
        RefreshUI();
    }

    public void OnSelectHero(int a_nIndex)
    {
        if (a_nIndex < 0 || a_nIndex >= m_listHero.Count)
            return;

        m_Selected = m_listHero[a_nIndex];
        RefreshUI();
    }

    public void Stop()
    {
        m_bCounting = false;
    }

    public void Clear()
    {
        // The choice is kept: GameManager reads GetSelected after Clear.
        m_bCounting = false;
        m_listHero.Clear();
        m_TimeLabel.text = string.Empty;
        m_HeroListLabel.text = string.Empty;
    }

    public CCharacter GetSelected()
    {
        return m_Selected;
    }

    void Update()
    {
        // Runs only while the popup is shown. Unscaled time, so a paused game still counts down.
        if (!m_bCounting)
            return;

        m_fRemainTime -= Time.unscaledDeltaTime;
        if (m_fRemainTime <= 0f)
        {
            m_fRemainTime = 0f;
            m_bCounting = false;
            GetComponent<UI_Popup>().OnCancel();
            return;
        }
        m_TimeLabel.text = ((int)System.Math.Ceiling(m_fRemainTime)).ToString();
    }

    private void RefreshUI()
    {
        m_TimeLabel.text = ((int)System.Math.Ceiling(m_fRemainTime)).ToString();

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < m_listHero.Count; ++i)
        {
            CCharacter hero = m_listHero[i];
            if (sb.Length > 0)
                sb.Append('\n');
            sb.Append(hero == m_Selected ? "> " : "  ").Append(i).Append(". ")
              .Append(hero.info.prefabName).Append(" Lv.").Append(hero.nLevel);
        }
        m_HeroListLabel.text = sb.ToString();
    }
}
