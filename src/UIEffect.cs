using UnityEngine;

/// <summary>
/// 인게임 콤보 수와 다음 콤보까지의 타격 수 표시.
/// </summary>
public class UIEffect : MonoBehaviour
{
    public static UIEffect Instance;

    public UILabel m_ComboLabel;
    public UILabel m_HitCountLabel;

    void Awake()
    {
        Instance = this;
    }

    public void SetComboEffect(int a_nCombo, bool a_bKill)
    {
        // 콤보가 끊기면 감춘다.
        m_ComboLabel.gameObject.SetActive(a_nCombo > 0);
        m_ComboLabel.text = a_nCombo.ToString();
    }

    public void SetHitCountProgress(int a_nHitCount)
    {
        m_HitCountLabel.gameObject.SetActive(a_nHitCount > 0);
        m_HitCountLabel.text = a_nHitCount.ToString();
    }
}
