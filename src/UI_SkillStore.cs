using UnityEngine;

/// <summary>
/// Store of mystiques (skills) and artifacts; SetInit opens the chosen tab.
/// </summary>
public class UI_SkillStore : MonoBehaviour
{
    public enum eSelectType
    {
        Mystique,
        Artifact
    }

    public static UI_SkillStore Instance;

    public GameObject m_MystiqueTab;
    public GameObject m_ArtifactTab;

    void Awake()
    {
        Instance = this;
    }

    public void SetInit(eSelectType a_eType)
    {
        m_MystiqueTab.SetActive(a_eType == eSelectType.Mystique);
        m_ArtifactTab.SetActive(a_eType == eSelectType.Artifact);
    }
}
