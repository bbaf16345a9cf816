/// <summary>
/// 인게임에서 쓰는 스킬 하나 (캐릭터의 액티브 스킬).
/// </summary>
public class InGameSkill
{
    public CSkill m_refSkill;

    public InGameSkill(CSkill a_refSkill)
    {
        m_refSkill = a_refSkill;
    }

    // 스킬 목소리 (NewSkill.SoundResource)
    public string SoundName
    {
        get { return (m_refSkill.m_SkillInfo != null) ? m_refSkill.m_SkillInfo.SoundResource : null; }
    }
}
