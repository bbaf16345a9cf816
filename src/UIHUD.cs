/*
 * Shows the round's remaining time and the hero's life, redrawn every frame while a game mode
 * exists. The hero icon is set only when SetHUDCharacterIcon is called. The static Instance is set
 * in Awake, so it stays null until the HUD object has first been active.
 */
using UnityEngine;

/// <summary>
/// 인게임 HUD: 영웅 아이콘, 라운드 남은 시간, 영웅 체력.
/// </summary>
public class UIHUD : MonoBehaviour
{
    public static UIHUD Instance;

    public UISprite m_CharacterIcon;
    public UILabel m_TimeLabel;
    public UILabel m_LifeLabel;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        GameMode mode = GameManager.Instance.m_cGameMode;
        if (mode == null)
            return;

        // Ceiling rounds up, so 2.3 seconds left shows "3" and exactly 0 shows "0".
        m_TimeLabel.text = ((int)System.Math.Ceiling(mode.remainTime)).ToString();
        // The cast to int drops any fraction of the life value.
        m_LifeLabel.text = ((int)GameManager.Instance.m_Hero.m_nLife).ToString();
    }

    public void SetActive(bool a_bActive)
    {
        // While inactive the HUD gets no Update, so its labels keep their last text.
        gameObject.SetActive(a_bActive);
    }

    public void SetHUDCharacterIcon(CCharacter a_cCharacter)
    {
        // The sprite is named after the character's prefabName, the same name the scene gives each
        // hero model's sprite.
        m_CharacterIcon.spriteName = a_cCharacter.info.prefabName;
    }
}
