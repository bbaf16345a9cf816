using System.Collections.Generic;

/// <summary>
/// 지금 발동 중인 스킬들. 영웅이 죽거나 게임이 끝나면 Clear로 모두 끝낸다.
/// </summary>
public class SkillManager
{
    private static SkillManager _instance = null;
    public static SkillManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new SkillManager();
            return _instance;
        }
    }

    public List<InGameSkill> m_listActiveSkill = new List<InGameSkill>();

    public void AddSkill(InGameSkill a_cSkill)
    {
        m_listActiveSkill.Add(a_cSkill);
    }

    public void Clear()
    {
        m_listActiveSkill.Clear();
    }
}
