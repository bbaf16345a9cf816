using UnityEngine;

/// <summary>
/// 플레이어 영웅: 고른 캐릭터, 게임에서 쓰는 능력치와 남은 체력. 모델은 자식 오브젝트(prefabName)로
/// 두고 CharacterSwitch가 고른다.
/// </summary>
public class Hero : Character
{
    public CCharacter m_refData;
    public CharacterStatus m_Stat = new CharacterStatus();
    public AniController m_AniController;

    // 마지막으로 스킬을 쓴 방향
    public InGameDefine.eDirection m_eDirection;

    public float Life
    {
        get { return m_nLife; }
    }

    void Awake()
    {
        // GameManager.HeroInit plays "Idle" before Init, so the controller exists from the start.
        if (m_AniController == null)
            m_AniController = GetComponent<AniController>();
        if (m_AniController == null)
            m_AniController = gameObject.AddComponent<AniController>();
    }

    public void Init(CCharacter a_refData, CharacterStatus a_Stat, GameMode a_refGameMode)
    {
        m_refData = a_refData;
        // 받은 능력치는 PlayerInfo나 캐릭터의 것이므로 복사해 쓴다.
        m_Stat.Copy(a_Stat);

        m_nLife = m_Stat.hp;
        SetHeroColor(true);
    }

    // 빈 곳을 친 공격
    public void MissAttack()
    {
        m_AniController.PlayAnimation("Miss");
    }

    public void UseSkill(InGameSkill a_cSkill, InGameDefine.eDirection a_eDir)
    {
        m_eDirection = a_eDir;
        m_AniController.PlayAnimation("Skill");
    }

    /// <summary>
    /// true: the hero's own colour; false: the darkened colour (hit, cut-in).
    /// </summary>
    public void SetHeroColor(bool a_bOrigin)
    {
        Color color = a_bOrigin ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
        foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
            sprite.color = color;
    }

    /// <summary>
    /// The hero stands up again with full life, whoever revived it.
    /// </summary>
    public void RevivalStart(bool a_bIsFriend, bool a_bIsSkillRevival)
    {
        m_nLife = m_Stat.hp;
        SetHeroColor(true);
        m_AniController.PlayAnimation("Revival");
    }
}
