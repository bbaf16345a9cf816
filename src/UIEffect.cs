using UnityEngine;

/// <summary>
/// 인게임 콤보 수와 다음 콤보까지의 타격 수 표시.
/// </summary>
public class UIEffect : MonoBehaviour
{
    public static UIEffect Instance;

    public UILabel m_ComboLabel;
    public UILabel m_HitCountLabel;
    // 처치로 콤보가 오를 때 재생 (없어도 된다)
    public Animation m_ComboAnimation;
    public string m_strComboAni;

    void Awake()
    {
        Instance = this;
    }

    public void SetComboEffect(int a_nCombo, bool a_bKill)
    {
        // 콤보가 끊기면 감춘다.
        m_ComboLabel.gameObject.SetActive(a_nCombo > 0);
        m_ComboLabel.text = a_nCombo.ToString();

        if (a_bKill && a_nCombo > 0 && m_ComboAnimation != null)
            m_ComboAnimation.Play(m_strComboAni);
    }

    public void SetHitCountProgress(int a_nHitCount)
    {
        m_HitCountLabel.gameObject.SetActive(a_nHitCount > 0);
        m_HitCountLabel.text = a_nHitCount.ToString();
    }
}
