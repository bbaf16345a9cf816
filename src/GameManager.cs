/*
 * A singleton MonoBehaviour that survives scene loads and runs one play session at a time.
 * GameInit picks a GameMode object for the requested mode, loads the stage rows, prepares the hero
 * and resets the counters; Update then forwards each frame to that mode until GameEnd tears it
 * down. During play, enemies, the hero and skills report hits and kills here, and these drive kill
 * and combo counters, rewards, missions and UI effects. A hero death starts a delayed coroutine
 * that offers a paid or ad revival, plays a tutorial revival, or ends the game. It also polls and
 * schedules local push notifications and forces a server save on pause and quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class GameManager : MonoBehaviour
{
    #region Member variables
    private static bool m_bDestroyed = false;
    private static GameManager _instance = null;
    public static GameManager Instance
    {
        // Resolves lazily: it uses the cached instance, then any GameManager already in the scene,
        // and as a last resort creates a new GameObject for it. Once m_bDestroyed is set it still
        // returns an instance and only logs an error.
        get
        {
            if (m_bDestroyed)
            {
                Debug.LogError("===========GameManager의 OnDestroy()가 호출된 이후에 어디선가 Instance가 사용되었음!==============");
            }
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameManager)) as GameManager;
                if (_instance == null)
                {
                    _instance = new GameObject("GameManager").AddComponent<GameManager>();
                    Debug.LogWarning("===========GameManager spawned==============");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// The hero is assigned from outside this class and must be set before GameInit, HeroInit or
    /// GameEnd, since these dereference it without a check.
    /// </summary>
    public Hero m_Hero;

    //게임의 종류
    public GameData.eGameMode m_eGameMode;

    //게임에서의 행동 담당
    public GameMode m_cGameMode;
    
    //현재 스테이지
    public StreamManager m_StreamManager;

    //현재 스테이지 인덱스
    public int m_nMapIndex;

    //실시간 처치 수
    public int m_nKillCount;

    //런이 지속될 때만 증감하는 개념
    public int m_nTotalKillCount;
    
    //런이 지속되는 시간
    public float m_fTotalSurvivalTime;
    
    //인게임 내 경과 시간
    public float inGameElapsTime { get; set; }
    
    //현재 스테이지 모든 몬스터 카운트
    public int m_nStageEnemyMax;

    //실시간 연속 처치
    public int m_nComboCount;

    //한 게임에서 도달한 최대 콤보 수
    public int m_nMaxComboCount;

    //콤보 카운팅을 위해 사용됨
    public int m_iHitCountForCombo;

    //물음표를 통해 모드를 설명할 때, 진행이 되지 않도록
    public bool GameFinished { get { return m_bGameWin || !m_IsGameStart; } }

    /// <summary>
    /// These flags are true while a round is being played. GameEnd clears it and StartRevival sets
    /// it again, and GameFinished above reads it together with m_bGameWin.
    /// </summary>
    public bool m_IsGameStart;
    public bool m_bGameWin;
    public bool m_bGameQuit;
    /// <summary>
    /// Set outside this class when a revival is paid for by an ad; RevivalPopup reads it to skip
    /// the cash check and charge.
    /// </summary>
    public bool m_bAdRevival;
    /// <summary>
    /// A snapshot of the hero's life, taken at GameEnd before the mode is torn down.
    /// </summary>
    public int m_nRemainHeroHP;

    /// <summary>
    /// Holds the mode state that was active when a boss cut-in began.
    /// </summary>
    private InGameDefine.eGameState eBeforeComming;
    public GameData.eRound eRoundType { get { return m_cGameMode.eRoundType; } }
    public GameData.eRoundEffect eRoundEffectType { get { return m_cGameMode.eRoundEffect; } }

    /// <summary>
    /// Passes the decimal text of m_nTotalKillCount through PlayerInfo's play-code serializer; the
    /// value depends on the run-wide count, not on m_nKillCount.
    /// </summary>
    public string strKillCountCode
    {
        get
        {
            return PlayerInfo.Instance.SerializeWithPlayCodeRC4(m_nTotalKillCount.ToString());
        }
    }

    private List<CCharacter> m_deadPool = new List<CCharacter>();
    private UIRevival _ReTime = null;
    private int m_nCashRevivalCount = 0;
    /// <summary>
    /// The cap depends on the mode. Survival compares against maxSurvivalContinueCount, and every
    /// other mode uses maxStageContinueCount.
    /// </summary>
    private bool m_bCanUseCashRevival
    {
        get
        {
            return m_eGameMode == GameData.eGameMode.Survival
                ? m_nCashRevivalCount < TableInfoManager.m_ConfigTable.GetConfigData("maxSurvivalContinueCount")
                : m_nCashRevivalCount < TableInfoManager.m_ConfigTable.GetConfigData("maxStageContinueCount");
        }
    }

    /// <summary>
    /// Cost rises linearly with revivals already bought. With continuePrice 100,
    /// continuePriceIncrement 50 and two revivals bought, the next one costs 100 + 2 * 50 = 200.
    /// </summary>
    private int m_nRevivalCost
    {
        get
        {
            return (int)TableInfoManager.m_ConfigTable.GetConfigData("continuePrice")
                + m_nCashRevivalCount * (int)TableInfoManager.m_ConfigTable.GetConfigData("continuePriceIncrement");
        }
    }
	
	public bool IsSurvival
	{
		get { return m_eGameMode == GameData.eGameMode.Survival; }
	}
    public bool IsAdventure
    {
        get { return m_eGameMode == GameData.eGameMode.Adventure; }
    }
    public bool IsWeekDay
    {
        get { return m_eGameMode == GameData.eGameMode.DailyDungeon; }
    }
	
	#endregion


    #region Unity Event	
    void Awake()
    {
        // The height uses integer division before the multiply. A width of 1920 gives 1920 / 16 *
        // 9 = 1080, and a width of 1000 gives 62 * 9 = 558 rather than 562.
        Screen.SetResolution(Screen.width, Screen.width / 16 * 9, true);

        // Awake claims the singleton slot directly. An instance found or created earlier by the
        // Instance getter, or kept from an earlier load of this scene, is replaced by this one.
        if (_instance != null && _instance != this)
            Destroy(_instance.gameObject);
        _instance = this;
        DontDestroyOnLoad(this);
    }

    public void Start()
    {
        m_StreamManager = StreamManager.Instance;
    }

    /// <summary>
    /// The order each frame is: player data, then time scale, then pending notification rewards,
    /// and the game mode last.
    /// </summary>
    private void Update()
    {
        PlayerInfo.Instance.Update();

        if (TimeScaleManager.Instance != null)
        {
            TimeScaleManager.Instance.DoUpdate();
        }

		// for Local Push
       	if(PushManager.Instance.NotificationReceived)
		{
			this.CheckReceivedNotificationReward();
		}
		
		// The early return happens only when no round is running and no mode exists, which is the
		// state that GameEnd leaves behind.
		if (!m_IsGameStart && m_cGameMode == null)
            return;

        m_cGameMode.DoUpdate();
    }
    #endregion



    #region Game Input Event
    public void SkillInput(InGameSkill a_cSkill, InGameDefine.eDirection a_eDir)
    {
        // Null skills are dropped here, so the game mode never receives one.
        if (a_cSkill == null) return;

        m_cGameMode.GetSkillInput(a_cSkill, a_eDir);
    }
    #endregion

    #region Game Flow Control
    /// <summary>
    /// Must run before Update can drive a mode. It assumes m_Hero is assigned and that the stage
    /// table returns at least one row.
    /// </summary>
    public void GameInit(GameData.eGameMode a_eGameMode, int a_nMapIndex)
    {
        m_eGameMode = a_eGameMode;
        m_nMapIndex = a_nMapIndex;

        m_cGameMode = CreateGamemode(a_eGameMode);

        if (m_cGameMode == null)
            Debug.LogError("logic error");

        // Map 정보 가져옴
        int nStageIndex = (CurrentStage.m_bIsHard
                              && m_eGameMode != GameData.eGameMode.DailyDungeon)
                          ? a_nMapIndex + CurrentStage.m_Stages.Count
                          : a_nMapIndex;
        List<StageInfo_n> stageData = TableInfoManager.m_StageInfoTable.GetStageInfoList(a_eGameMode, nStageIndex);
        if (stageData == null)
            Debug.LogError("logic error");

        CurrentStage.wave = a_nMapIndex;
        inGameElapsTime = 0;
        m_nCashRevivalCount = 0;
        
        m_nStageEnemyMax = stageData[0].TotalCount;

        // 아이템 시작 처리
        StoreItemManager.Instance.CheckStartItem();

        // The hero is set up before the mode's Init so that Init receives an initialised hero.
        // Counters are zeroed after Init and before EnterGame, so EnterGame starts with zero
        // counts and m_IsGameStart false.
        HeroInit();

        m_cGameMode.Init(this, stageData, m_Hero);

        ResetGameValue();
        // 게임 시작시 캐릭터 렙을 저장
        PlayerInfo.Instance.m_nowCharacterLevelBeforeStart = PlayerInfo.Instance.m_NowCharacter.nLevel;

        m_cGameMode.EnterGame(a_nMapIndex);

        // Clearing here means a new run begins with every owned character available for revival.
        m_deadPool.Clear();
    }

    // 게임모드 생성
    private GameMode CreateGamemode(GameData.eGameMode a_eMode)
    {
        // An unlisted mode yields null; GameInit logs it but carries on.
        switch (a_eMode)
        {
            case GameData.eGameMode.Adventure:
                return new GameMode_Adventure();
            case GameData.eGameMode.Survival:
                return new GameMode_Survival();
            case GameData.eGameMode.DailyDungeon:		
                return new GameMode_WeekDay();
        }
        return null;
    }

    // 영웅 생성
    private void HeroInit()
    {
        PlayerInfo.Instance.SettingCharacterData();

        m_Hero.m_AniController.PlayAnimation("Idle");
        // Only x and y are reset; the hero keeps its depth.
        m_Hero.transform.localPosition = new Vector3(0.0f, 0.0f, m_Hero.transform.localPosition.z);

        m_Hero.Init(PlayerInfo.Instance.m_NowCharacter, PlayerInfo.Instance.m_Stat, m_cGameMode);
    }

    // 게임 정보 초기화
    private void ResetGameValue()
    {
        m_IsGameStart = false;
        m_bGameWin = false;
        m_bGameQuit = false;

        m_nKillCount = 0;
        m_nTotalKillCount = 0;
        m_nComboCount = 0;
        m_nMaxComboCount = 0;
        m_nStageEnemyMax = 0;
        m_iHitCountForCombo = 0;

        m_fTotalSurvivalTime = 0;
    }

    // 게임 종료
    public void GameEnd(bool bWin)
    {
        // Stopping coroutines first cancels a HeroDie still waiting, so a pending revival popup
        // cannot open after the game has ended.
        StopAllCoroutines();

        m_bGameWin = bWin;
        m_IsGameStart = false;
        m_nRemainHeroHP = (int)m_Hero.m_nLife;


        if (TimeScaleManager.Instance.IsGamePause) TimeScaleManager.Instance.IsGamePause = false;

        if (BrawlController.Instance != null)
        {
            BrawlController.Instance.CancelBrawl();
        }
        
        BackgroundManager.Instance.Set_Background_Clear();
        SkillManager.Instance.Clear();

        CameraCutScene cCamera = Camera.main.GetComponent<CameraCutScene>();
        if (cCamera != null)
        {
            cCamera.TurnOffBlackOut();
        }
        m_Hero.SetHeroColor(true);

        SoundManager.Instance.AllStop();
        
        // The mode is dropped last, after its objects are removed and its own GameEnd runs. After
        // this Update stops calling it, and a later GameEnd skips this block.
        if (m_cGameMode != null)
        {
            m_cGameMode.RemoveObject();
            m_cGameMode.GameEnd();
            m_cGameMode = null;
        }
    }

    // 게임 퀘스트에 따른 결과 수신
    public void AddEnemyKillCount(Enemy a_cEnemy, BaseDamage a_cDamage = null)
    {
        InGameDefine.EnemyMakingData refEnemyData = a_cEnemy.m_refMakingData;

        if (a_cEnemy == null || refEnemyData == null)
            Debug.LogError("arg error");

        // m_nKillCount and m_nTotalKillCount are both bumped here. m_nComboCount grows by one per
        // kill and is zeroed only when the hero is hit.
        m_nKillCount++;
        m_nTotalKillCount++;     
        m_nComboCount++;

        // The combo mission is checked only when a new best is set, not on every kill.
        if (m_nComboCount > m_nMaxComboCount)
        {
            m_nMaxComboCount = m_nComboCount;
            MissionManager.Instance.CheckInGameMission(MissionManager.eMissionType2.ComboCount, null);
        }
        UIEffect.Instance.SetComboEffect(m_nComboCount,true);

        RewardManager.Instance.AddRewardMoney(refEnemyData.nAddMoney);
        if (refEnemyData.bHasDropItem)
        {
            RewardManager.Instance.AddRewardDrop();
            // The flag is cleared on the shared making data so that the same data cannot give a
            // second drop.
            refEnemyData.bHasDropItem = false;
        }

        AchieveManager.AddKillCount(refEnemyData.eType);
        MissionManager.Instance.CheckInGameMission(MissionManager.eMissionType2.Enemy, refEnemyData);

        m_cGameMode.AddEnemyKill(a_cEnemy);
    }

    public void AddEnemyHitCount(Enemy a_cEnemy, BaseDamage a_cDamage)
    {
        if(a_cEnemy == null || a_cEnemy.m_refMakingData == null)
            Debug.LogError("arg error");
    
        // Hits fill a progress meter of 30. At 29 one more hit reaches 30, the meter drops back to
        // 0 and the combo rises by one, and the remainder carries over.
        m_iHitCountForCombo++;
        if (m_iHitCountForCombo >= 30)
        {
            m_iHitCountForCombo -= 30;
            m_nComboCount++;
            UIEffect.Instance.SetComboEffect(m_nComboCount,false);
        }

        UIEffect.Instance.SetHitCountProgress(m_iHitCountForCombo);
    }

    /// <summary>
    /// A missed attack loses the Perfect reward and resets the special-attack count, but leaves the
    /// combo intact.
    /// </summary>
    public void AddNoHitAttack()
    {
        RewardManager.Instance.Perfect = false;
        SpecialAttackManager.Instance.AttackCountClear();

        m_Hero.MissAttack();
    }

    /// <summary>
    /// Being hit loses the NoHit reward and resets both the combo and the hit meter.
    /// AddHeroSkillHitCount below does the same steps for skill hits.
    /// </summary>
    public void AddHeroHitCount()
    {
        RewardManager.Instance.NoHit = false;

        m_iHitCountForCombo = 0;
        m_nComboCount = 0;
        UIEffect.Instance.SetComboEffect(m_nComboCount, false);
        UIEffect.Instance.SetHitCountProgress(m_iHitCountForCombo);

        SpecialAttackManager.Instance.AttackCountClear();
    }
    
    public void AddHeroSkillHitCount()
    {
        RewardManager.Instance.NoHit = false;

        m_iHitCountForCombo = 0;
        m_nComboCount = 0;
        UIEffect.Instance.SetComboEffect(m_nComboCount, false);
        UIEffect.Instance.SetHitCountProgress(m_iHitCountForCombo);

        SpecialAttackManager.Instance.AttackCountClear();
    }

    // 영웅이 함정에 빠졌을 때
    public void AddHeroObjectHitCount()
    {
        RewardManager.Instance.NoHit = false;
        SpecialAttackManager.Instance.AttackCountClear();
    }

    // 영웅 사망 처리
    public void AddHeroDie()
    {
        SkillManager.Instance.Clear();

        // SkillManager is cleared right away, and the rest of the death handling waits inside the
        // coroutine.
        StartCoroutine(HeroDie());
    }

    public void BossComming(Enemy a_cBoss)
    {
        // The current state is saved before MonsterCutIn replaces it; BossCommingEnd hands the
        // cut-in state back to the mode to close.
        eBeforeComming = m_cGameMode.m_eState;
        m_cGameMode.SetGameState(InGameDefine.eGameState.MonsterCutIn);
        Camera.main.GetComponent<FollowPlayer>().SetBossCutScene(a_cBoss);
    }

    public void BossCommingEnd()
    {
        m_cGameMode.EndNowState(InGameDefine.eGameState.MonsterCutIn);
    }

    /// <summary>
    /// Only RoundReady, Run and FeverTimeRun count as active. Every other state reads as paused,
    /// and no mode at all reads as not paused.
    /// </summary>
    public bool IsPauseState()
    {
        if (m_cGameMode == null)
            return false;

        switch (m_cGameMode.m_eState)
        {
            case InGameDefine.eGameState.RoundReady:
            case InGameDefine.eGameState.Run:
            case InGameDefine.eGameState.FeverTimeRun:
                return false;
        }
        return true;
    }

    public bool IsAlreadyDead(CCharacter c)
    {
        return m_deadPool.Contains(c);
    }

    private IEnumerator HeroDie()
    {
        // The two-second delay comes before any revival decision; GameEnd in that window cancels
        // the coroutine.
        yield return new WaitForSeconds(2f);

        int myCharacters = PlayerInfo.Instance.m_mapCharacter.Count;

        if (_ReTime == null)
            _ReTime = UIManager.PopupRevival.GetComponent<UIRevival>();

        // The dead hero is pooled so it cannot be picked again. On the first death with a single
        // owned hero it is taken back out, so that hero can still be offered.
        m_deadPool.Add(m_Hero.m_refData);
        if (m_nCashRevivalCount == 0 // 첫번째 죽음
            && myCharacters < 2) // 보유 영웅이 1명
        {
            m_deadPool.Remove(m_Hero.m_refData);
        }
        // Initialises the revival popup before either branch below uses it.
        _ReTime.Init(true);

        if (!Instance.m_bGameQuit)
        {
            // 최초 파티 부활가능 체크
            var nResult = Tutorial.Instance.GetProperty(Tutorial.Category.Lobby);
            // While the lobby tutorial step is pending and not cleared, death plays tutorial scene
            // 10 and then revives for free instead of offering the paid popup.
            if (nResult > 0 && !Tutorial.IsClearlikeProperty(nResult))
            {
                Tutorial.Instance.StartScene(Tutorial.Category.Lobby, 10);
                Tutorial.Instance.fpOnEndScene = (num) => 
                {
                    Tutorial.Instance.m_objSkip.SetActive(true);

                    StartRevival();

                    // The time left is raised to at least 30 seconds, never lowered. StartRevival
                    // has already added 10 when the hero's life is above zero.
                    const float fExtraTime = 30f;
                    if(m_cGameMode.remainTime < fExtraTime)
                        m_cGameMode.remainTime = fExtraTime;

                    Tutorial.Instance.fpOnEndScene = null;
                };
            }
            else
            {
                // 죽었을 때 낼 영웅 존재 체크
                bool characterLeft = m_deadPool.Count < myCharacters;
                if (m_eGameMode == GameData.eGameMode.Survival
                    && characterLeft // 파티원 존재
                    && m_bCanUseCashRevival)
                { RevivalPopup(); }
                else
                {
                    // In survival the original character is switched back in before the loss is
                    // recorded.
                    if (m_eGameMode == GameData.eGameMode.Survival)
                        CharacterSwitch.Instance.SwitchCharacter(PlayerInfo.Instance.m_NowCharacter.info.prefabName);

                    Instance.GameEnd(false);

                    SoundManager.Instance.SoundPlay("Stage_Failure");
                }
            }
        }
        else
        {
            GameEnd(false);
        }
    }

    public void RevivalPopup()
    {
        // The price is fixed when the popup opens, so the cost shown is the one charged even if
        // the count changes later.
        int price = m_nRevivalCost;
        string text = Locale.Get("RevivalPopup", price);

        UIManager.PopupRevival.OpenGoldBtnPopup(text, price, (isOk) =>
        {
            if (isOk)
            {
                _ReTime.Stop();
                // An ad revival skips the cash check and costs no cash. Cash is charged only after
                // the server confirms ContinueGame, and the ad flag is cleared only on that success
                // path.
                if (PlayerInfo.Instance.m_Cash >= price || m_bAdRevival)
                {
                    PlayerInfoMgr.Instance.ContinueGame((p, success) =>
                    {
                        _ReTime.Clear();
                        if (success)
                        {
                            // The count is raised before anything else, so the next popup quotes
                            // the higher price.
                            m_nCashRevivalCount++;
                            var revivalChar = _ReTime.GetSelected();

                            // 교체할 영웅 정보를 세팅
                            var preHeroPos = m_Hero.Position;
                            CharacterSwitch.Instance.SwitchCharacter(revivalChar.info.prefabName);
                            HeroCombo.Instance.SettingComboData(revivalChar.info.ListNormalAttack);
                            m_Hero.Init(revivalChar, revivalChar.stStat, m_cGameMode);
                            m_Hero.Position = preHeroPos;

                            // 부활 처리
                            m_cGameMode.SetHero(m_Hero);
                            UIHUD.Instance.SetHUDCharacterIcon(revivalChar);

                            if (!m_bAdRevival)
                                PlayerInfo.Instance.PayCash(price);
                            if (UIInGame_SlotManager.Instance != null)
                                UIInGame_SlotManager.Instance.SetUIInSlot();
                            m_bAdRevival = false;

                            // 무적시간 보다 10초 더
                            Instance.StartRevival();
                            UIHUD.Instance.SetActive(true);
                        }
                        else
                        {
                            // On a server failure the error is shown, and closing it reopens the
                            // revival popup rather than ending the game.
                            UIManager.PopupDialog.OpenOneBtnPopup(p.LOCALIZED_ERROR_MESSAGE, (isOk2) =>
                            {
                                RevivalPopup();
                            });
                        }
                    });
                }
                else if (PlayerInfo.Instance.m_Cash < price)
                {
                    // With too little cash the popup is reopened and the cash shop opened on top,
                    // so the player can buy and retry.
                    RevivalPopup();
                    UIManager.Instance.Open_GoldShop(GameData.eItemType.Cash);
                }
            }
            else
            {
                // 결과
                _ReTime.Clear();
                // Declining restores the original character before the loss is recorded.
                CharacterSwitch.Instance.SwitchCharacter(PlayerInfo.Instance.m_NowCharacter.info.prefabName);

                GameEnd(false);
                SoundManager.Instance.SoundPlay("Stage_Failure");
            }
        });
    }
    
    public void StartRevival(bool bIsFriend = false, bool bIsSkillRevival = false)
    {
        // Marking the game as started lets Update and GameFinished treat the round as live again.
        m_IsGameStart = true;
        BrawlController.Instance.CancelBrawl();
        if (m_Hero.m_nLife > 0)
        {
            // Ten extra seconds are added only if the hero still has life left; the tutorial path
            // then raises the total to 30 if it is lower.
            m_cGameMode.remainTime += 10f;
        }
        m_Hero.RevivalStart(bIsFriend, bIsSkillRevival);
        m_cGameMode.SetGameState(InGameDefine.eGameState.Revival);
    }

    public void IsNextWave(bool bSet)
    {
    }

    #endregion

    private void OnApplicationQuit()
    {
        Debug.Log("Application Quit");

		// Pending notifications are cancelled and rescheduled from the current values only when
		// the stamina push option is on. The forced server save always runs.
		if(PlayerInfo.Instance.isStaminaLacalPushOn) {
			PushManager.Instance.CancelAllNotifications();
			this.CheckStaminaPush();
			this.CheckRetensionPush();
		}
		
		PlayerInfo.Instance.Save(GameData.eSaveType.ForceServerSync);
    }

    private void OnApplicationPause(bool softClosed)
    {
        Debug.Log("Application pause: " + softClosed);

		// softClosed is true when the app goes to the background. It then reschedules pushes when
		// enabled and forces a save; on resume it only cancels all notifications.
		if(PlayerInfo.Instance.isStaminaLacalPushOn && softClosed) {
			PushManager.Instance.CancelAllNotifications();
			this.CheckStaminaPush();
			this.CheckRetensionPush();
		}

        if (!softClosed)
            PushManager.Instance.CancelAllNotifications();
        else
            PlayerInfo.Instance.Save(GameData.eSaveType.ForceServerSync);
    }

	/// <summary>
	/// Schedules a push for when each resource refills. With max 10, current 7, 300 seconds per
	/// point and 120 seconds since the last gain, the push fires in 3 * 300 - 120 = 780 seconds.
	/// The elapsed time is cut to whole seconds.
	/// </summary>
	private void CheckStaminaPush() {
		if(PlayerInfo.Instance.m_Stamina < PlayerInfo.Instance.m_StaminaMax) {
			// 현재 스테미나가 얼마나 지나야 다 찰건지 체크
			float remainingSeconds = (PlayerInfo.Instance.m_StaminaMax - PlayerInfo.Instance.m_Stamina) * (int)TableInfoManager.m_ConfigTable.GetConfigData("staminaPerSec") 
									- (int)DateTime.Now.Subtract(PlayerInfo.Instance.m_StaminaGenTime).TotalSeconds;
			// If the refill is already due, the push still fires after 10 seconds rather than
			// being skipped.
			if(remainingSeconds <= 0) remainingSeconds = 10;
			PushManager.Instance.CreateScheduledNotifications((int)remainingSeconds,GameDefine.gameTitle, Locale.Get("LocalPushMain_StaminaText"), 
																			PushManager.PushID.FullOfAdventureStamina);
		}
		// The survival ticket uses the same formula, with its own rate, generation time and push
		// ID.
		if(PlayerInfo.Instance.m_SurvivalTicket < PlayerInfo.Instance.m_SurvivalTicketMax) {
			float remainingSeconds = (PlayerInfo.Instance.m_SurvivalTicketMax - PlayerInfo.Instance.m_SurvivalTicket) * (int)TableInfoManager.m_ConfigTable.GetConfigData("survivalTicketPerSec") 
									- (int)DateTime.Now.Subtract(PlayerInfo.Instance.m_survivalTicketGenTime).TotalSeconds;			
			if(remainingSeconds <= 0) remainingSeconds = 10;
			PushManager.Instance.CreateScheduledNotifications((int)remainingSeconds,GameDefine.gameTitle, Locale.Get("LocalPushMain_SurvivalText"), 
																			PushManager.PushID.FullOfSurvivalStamina);
		}
    }

    private void CheckRetensionPush()
    {
        // 게임 첫 로그인 후 하루가 지났을 때
        if (PlayerInfo.Instance.CheckToPassDayFromFirstAccessDayToNowaday(1) 
            && !PlayerInfo.Instance.IsHaveCharacter(1100) && !PlayerInfo.Instance.gotStomjinEvent)
        {
            float remainingSeconds = 10;
            PushManager.Instance.CreateScheduledNotifications((int)remainingSeconds,GameDefine.gameTitle, Locale.Get("LocalPushRetension_Stomjin"), 
            PushManager.PushID.RetensionRewardStomjin);
        }
        
        // 6시간 이상 로그인을 하지 않았는데 골드보상을 받지 않았을떄 처음에 한번만
        if (!PushManager.Instance.CheckReceivedNotification(PushManager.PushID.RetensionRewardGold))
        {
            int remainingSeconds = 60 * 60 * 3; //3 hour;
            PushManager.Instance.CreateScheduledNotifications(remainingSeconds, GameDefine.gameTitle, Locale.Get("LocalPushRetension_Gold"),
                                                              PushManager.PushID.RetensionRewardGold);
        }
    }
	
	/// <summary>
	/// Each received push ID grants its reward through a local message. The received records are
	/// cleared afterward so the next frame does not grant them again.
	/// </summary>
	private void CheckReceivedNotificationReward() {
		if(PushManager.Instance.CheckReceivedNotification(PushManager.PushID.RetensionRewardStomjin)) {
            Debug.Log("push receive success-stomjin");
            PlayerInfo.Instance.gotStomjinEvent = true;
            PlayerInfo.Instance.SendLocalMessage(GameData.eLocalMessageType.RetensionReward, 1100, 1);
        }
        if (PushManager.Instance.CheckReceivedNotification(PushManager.PushID.RetensionRewardCaroline))
        {
            Debug.Log("push receive success-caroline");
            PlayerInfo.Instance.gotCarolineEvent = true;
            PlayerInfo.Instance.SendLocalMessage(GameData.eLocalMessageType.RetensionReward, 1300, 1);
        }
        if (PushManager.Instance.CheckReceivedNotification(PushManager.PushID.RetensionRewardGold))
        {
            Debug.Log("push receive success-gold");
            PlayerInfo.Instance.SendLocalMessage(GameData.eLocalMessageType.RetensionReward, 50, 10000);
        }
		
		PushManager.Instance.ClearReceivedNotification();        
	}

    /// <summary>
    /// Uses the scheduled flags on PlayerInfo instead of received records, and clears each flag as
    /// its reward is sent so it is granted once.
    /// </summary>
    private void ReceiveRetensionRewardForIOS()
    {
        if (PlayerInfo.Instance.retensionGoldNotifyScheduled)
        {
            Debug.Log("push receive success-gold");
            PlayerInfo.Instance.retensionGoldNotifyScheduled = false;
            PlayerInfo.Instance.SendLocalMessage(GameData.eLocalMessageType.RetensionReward, 50, 10000);
        }
        if (PlayerInfo.Instance.retensionStomjinNotifyScheduled)
        {
            Debug.Log("push receive success-stomjin");
            PlayerInfo.Instance.gotStomjinEvent = true;
            PlayerInfo.Instance.retensionStomjinNotifyScheduled = false;
            PlayerInfo.Instance.SendLocalMessage(GameData.eLocalMessageType.RetensionReward, 1100, 1);
        }
    }
}
