using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 게임모드 공통: 라운드(스테이지 행) 하나씩 진행한다. 라운드마다 RoundReady 후 Run, 제한시간(timeLimit)이
/// 다 되면 패배, 처치 수가 TotalCount에 이르면 라운드 클리어. 다음 라운드가 무엇인지는 모드마다 다르다.
/// </summary>
public abstract class GameMode
{
    // 라운드 시작 연출, 부활 연출 시간(초)
    protected const float c_fReadyTime = 2f;
    protected const float c_fRevivalTime = 2f;

    protected GameManager m_refGameManager;
    protected List<StageInfo_n> m_listRound = new List<StageInfo_n>();
    protected Hero m_refHero;

    public StageInfo_n m_CurRound;
    public GameData.eRound eRoundType;
    public GameData.eRoundEffect eRoundEffect;

    public InGameDefine.eGameState m_eState;
    // 지금 상태 직전의 상태: EndNowState가 여기로 돌아간다
    protected InGameDefine.eGameState m_eBeforeState;
    protected float m_fStateTime;

    // 라운드 남은 시간(초)
    public float remainTime;

    public void Init(GameManager a_refGameManager, List<StageInfo_n> a_listStage, Hero a_refHero)
    {
        m_refGameManager = a_refGameManager;
        // GetStageInfoList는 매번 다시 채우는 공용 리스트를 돌려주므로 복사해 둔다.
        m_listRound = new List<StageInfo_n>(a_listStage);
        m_refHero = a_refHero;

        RewardManager.Instance.Reset();
    }

    public void SetHero(Hero a_refHero)
    {
        m_refHero = a_refHero;
    }

    public void EnterGame(int a_nMapIndex)
    {
        // 입장료를 내지 못하면 게임은 시작되지 않고 아무것도 쓰지 않는다. 결과 화면의 다시하기나
        // 다음 스테이지였으면 로비로 돌아간다.
        if (!PayEntry(a_nMapIndex))
        {
            m_refGameManager.m_cGameMode = null;
            if (!UIManager.Instance.m_Lobby.activeSelf)
                UIManager.Instance.Result_OK();
            return;
        }
        StoreItemManager.Instance.UseStartItem();
        // 다시하기와 다음 스테이지는 방금 들어간 모드로 시작한다.
        CurrentStage.m_eGameMode = m_refGameManager.m_eGameMode;

        // GetStageInfoList가 맵 인덱스로 이 게임의 행들을 이미 골라 두었다: 첫 행부터 시작한다.
        StartRound(m_listRound[0]);

        m_refGameManager.m_IsGameStart = true;

        HeroCombo.Instance.SettingComboData(m_refHero.m_refData.info.ListNormalAttack);
        BackgroundManager.Instance.SetBackground(UIManager.Instance.m_iBGMapNum);

        UIManager.Instance.SetGameStartUI();
        UIHUD.Instance.SetHUDCharacterIcon(m_refHero.m_refData);
        UIHUD.Instance.SetActive(true);
        UIEffect.Instance.SetComboEffect(0, false);
        UIEffect.Instance.SetHitCountProgress(0);

        BGMManager.Instance.SetInGameBGM();
    }

    public void DoUpdate()
    {
        if (!m_refGameManager.m_IsGameStart)
            return;

        float fDelta = Time.deltaTime;
        m_fStateTime += fDelta;

        switch (m_eState)
        {
            case InGameDefine.eGameState.RoundReady:
                if (m_fStateTime >= c_fReadyTime)
                    SetGameState(InGameDefine.eGameState.Run);
                break;

            case InGameDefine.eGameState.Run:
            case InGameDefine.eGameState.FeverTimeRun:
                // 죽은 영웅이 부활이나 종료를 기다리는 동안 시간은 흐르지 않는다.
                if (m_refHero.m_nLife <= 0)
                    break;

                m_refGameManager.inGameElapsTime += fDelta;
                m_refGameManager.m_fTotalSurvivalTime += fDelta;
                remainTime -= fDelta;
                if (remainTime <= 0f)
                {
                    remainTime = 0f;
                    TimeOver();
                }
                break;

            case InGameDefine.eGameState.Revival:
                if (m_fStateTime >= c_fRevivalTime)
                    SetGameState(InGameDefine.eGameState.Run);
                break;

            // MonsterCutIn: EndNowState가 불릴 때까지 멈춰 있다.
        }
    }

    public void SetGameState(InGameDefine.eGameState a_eState)
    {
        if (a_eState == InGameDefine.eGameState.Run && m_eState == InGameDefine.eGameState.RoundReady)
        {
            SoundManager.Instance.SoundPlay("StartRound");
        }

        if (a_eState != m_eState)
            m_eBeforeState = m_eState;
        m_eState = a_eState;
        m_fStateTime = 0f;
    }

    /// <summary>
    /// Ends the given state if it is the current one and returns to the state before it (the
    /// boss cut-in goes back to what was running).
    /// </summary>
    public void EndNowState(InGameDefine.eGameState a_eState)
    {
        if (m_eState != a_eState)
            return;

        SetGameState(m_eBeforeState);
    }

    public void AddEnemyKill(Enemy a_cEnemy)
    {
        if (!m_refGameManager.m_IsGameStart || m_CurRound == null)
            return;

        // m_nKillCount는 라운드마다 0부터 센다.
        if (m_refGameManager.m_nKillCount >= m_CurRound.TotalCount)
        {
            RewardManager.Instance.AddRewardScore(m_CurRound.MaxPoint);
            RoundClear();
        }
    }

    public void GetSkillInput(InGameSkill a_cSkill, InGameDefine.eDirection a_eDir)
    {
        // 라운드가 진행 중이고 영웅이 살아 있을 때만 스킬을 쓴다.
        if (m_eState != InGameDefine.eGameState.Run && m_eState != InGameDefine.eGameState.FeverTimeRun)
            return;
        if (m_refHero.m_nLife <= 0)
            return;

        m_refHero.UseSkill(a_cSkill, a_eDir);
        SkillManager.Instance.AddSkill(a_cSkill);
        SoundManager.Instance.SkillSoundPlay(a_cSkill.SoundName);
    }

    /// <summary>
    /// The round's objects: enemies still on the stream, and the enemy panels and damage numbers,
    /// which are hidden so that ItemPool hands them out again.
    /// </summary>
    public void RemoveObject()
    {
        StreamManager.Instance.Clear();

        Transform root = UIManager.Instance.m_EnemyPanelRoot;
        if (root != null)
        {
            for (int i = 0; i < root.childCount; ++i)
                root.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// GameManager.GameEnd has set m_bGameWin and m_bGameQuit. A quit goes straight back to the
    /// lobby; otherwise the reward is paid and the result screen shown.
    /// </summary>
    public void GameEnd()
    {
        SetGameState(InGameDefine.eGameState.GameEnd);
        // 부활 팝업이 떠 있는 채로 그만두면 팝업과 카운트다운도 닫는다.
        UIManager.PopupRevival.GetComponent<UIRevival>().Clear();
        UIManager.PopupRevival.gameObject.SetActive(false);

        if (m_refGameManager.m_bGameQuit == false)
            RewardManager.Instance.GiveReward();

        PlayerInfo.Instance.ProcessGameResult();

        if (m_refGameManager.m_bGameQuit)
        {
            UIManager.Instance.Result_OK();
            return;
        }

        BGMManager.Instance.SetResultBGM(m_refGameManager.m_bGameWin);
        ShowResult();
    }

    protected void StartRound(StageInfo_n a_Round)
    {
        m_CurRound = a_Round;
        eRoundType = a_Round.GetRoundType();
        eRoundEffect = a_Round.GetRoundEffectType();
        remainTime = a_Round.timeLimit;

        m_refGameManager.m_nKillCount = 0;
        m_refGameManager.m_nStageEnemyMax = a_Round.TotalCount;

        RewardManager.Instance.SetStage(a_Round);
        EffectManager.Instance.SetModeEffect(eRoundEffect);

        SetGameState(InGameDefine.eGameState.RoundReady);
    }

    protected int GetRoundPosition()
    {
        return m_listRound.IndexOf(m_CurRound);
    }

    // 입장료: 모드마다 스태미나나 입장권을 쓴다. 모자라거나 들어갈 수 없으면 false.
    protected abstract bool PayEntry(int a_nMapIndex);

    protected abstract void RoundClear();

    protected virtual void TimeOver()
    {
        // 결과 화면에는 고른 영웅이 나오도록 되돌린 뒤 패배로 끝낸다.
        CharacterSwitch.Instance.SwitchCharacter(PlayerInfo.Instance.m_NowCharacter.info.prefabName);
        m_refGameManager.GameEnd(false);
        SoundManager.Instance.SoundPlay("Stage_Failure");
    }

    protected virtual void ShowResult()
    {
        UIManager.Instance.m_UIResult.SetActive(true);
    }
}
