using UnityEngine;

/// <summary>
/// Short notice with a check or an alert icon. The opener sets m_Word and m_IconType, then SetLable.
/// </summary>
public class UI_Complete : MonoBehaviour
{
    public enum eIconType
    {
        Check,
        Alert
    }

    public string m_Word;
    public eIconType m_IconType;
    public UILabel m_Label;
    public GameObject m_CheckIcon;
    public GameObject m_AlertIcon;

    public void SetLable()
    {
        m_Label.text = m_Word;
        m_CheckIcon.SetActive(m_IconType == eIconType.Check);
        m_AlertIcon.SetActive(m_IconType == eIconType.Alert);
    }
}
