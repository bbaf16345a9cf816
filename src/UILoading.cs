using UnityEngine;

/// <summary>
/// The wait screen. UIManager switches between the info view (m_InfoObj) and the plain spinner
/// (m_OnlyLoadingObj).
/// </summary>
public class UILoading : MonoBehaviour
{
    public GameObject m_InfoObj;
    public GameObject m_OnlyLoadingObj;
    // Optional: the info view shows one of these localization keys as a tip.
    public UILabel m_TipLabel;
    public string[] m_TipKeys;

    public void StartLoadingPage(bool a_bShowInfo)
    {
        // ShowWaitMessageNoPanelAlpha may have left the panel almost transparent.
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
            panel.alpha = 1f;

        if (a_bShowInfo && m_TipLabel != null && m_TipKeys != null && m_TipKeys.Length > 0)
            m_TipLabel.text = Locale.Get(m_TipKeys[Random.Range(0, m_TipKeys.Length)]);
    }
}
