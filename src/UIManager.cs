/*
 * Runs the game's main UI as a single component reached through the static Instance: it switches
 * NGUI panels between lobby, store and in-game states, routes the Escape key, starts game modes,
 * and opens shops, ads, review prompts and store pages. Awake publishes Instance and fills the
 * render-texture dictionary. Start runs LoadLevel, which sets m_SceneLoad after a two-second wait,
 * and then either shows the lobby at once for a logged-in player or waits for data and logs in. A
 * match begins when a SetStoreType_* method picks m_StoreType and CheckForGameStart or StageStart
 * calls GameStart. GameStart raises stagePlayCount, and Result_OK later reads that count to decide
 * whether to show an interstitial ad or a review prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

public class UIManager : MonoBehaviour
{
    private int integger;
    /// <summary>
    /// Assigned in Awake. The static accessors below read it without a null check, so they are only
    /// usable once Awake has run; ShowWaitMessage and ShowWaitMessageNoPanelAlpha are the
    /// exceptions and do nothing while it is null.
    /// </summary>
    public static UIManager Instance;

    public UI_Popup m_Popup, m_EXIT_Popup, m_PopupRevival, m_PopUpDailyDungeon;
    public UIItemInfo m_ItemPopup;
    public UIUserDetailInfo m_UserPopup;
    public UIAttendCheck   m_AttendCheck ;
    public UI_Mission m_Mission;
    public UICashShop m_CashStore;
    public UILoading m_WaitPopup;
    public UI_TotalRank m_TotalRank;
    public GameObject m_UIRoot;
    public GameObject m_Lobby_BG;
    public GameObject m_Lobby;
    public GameObject m_Lobby_Menu;
    public GameObject m_Lobby_GameStore;
    public GameObject m_DailyDungeon;
    public UI_CharacterEnchant m_CharacterEnchant;
    public UI_EquipmentEnchant m_EquipEnchant;
    public UI_DailyDungeon m_uiDailyDungeon;
    public UI_ResultSurvival m_SurvivalResult;
    public GameObject cheatButton;
    public UIButton m_Lobby_GameStore_StartButton;
    public GameObject m_Lobby_Ranking;
    public GameObject m_Lobby_CharSkillTrea;
    public GameObject m_Lobby_WorldMap;
    public GameObject m_UIResult;
    public GameObject m_UISkillStore;
    public GameObject m_UIPresent;
    public GameObject m_Levelup_Popup;
    public GameObject m_ItemInfoPopup;
    public GameObject m_Complete;
    public GameObject m_BM_Enchant_Popup;
    public GameObject m_UIStartBtn;
    public GameObject m_Panel_Option;
    public UI_InGame_Pause m_InGame_Pause;
    public GameObject m_EnemyPanelPrefab;
    public Transform m_EnemyPanelRoot;
    public GameObject m_InGameUI;
    public GameObject m_InGame_HUD;
    public GameObject m_bannerAd;
    public GameObject m_SpecialPopup;
    public GameObject m_DailyEventPopup;
    public GameObject m_UIImageNotice;

    public GameObject  m_Lobby_Friend;
    public GameObject m_Lobby_Stance;

    public GameObject m_StanceEvent_Lavel;
    public UILabel m_StanceEvent_EffectLabel;
    public GameObject m_StanceEvent_Bgk;

    public UILabel m_labelLockStageInfo;
    public bool IsPassUIDailyEventPopUp = false;
    
    public bool IsLoadCompleteScene2 = false;

    /// <summary>
    /// Maps each texture's name to the texture, built once in Awake from m_charRenderTextures; two
    /// textures with the same name make Dictionary.Add throw during Awake.
    /// </summary>
    public Dictionary<string, Texture> m_dicCharacterRenderTexture = new Dictionary<string, Texture>();
    public Texture[] m_charRenderTextures;
    
    private GameObject m_EnchantStanceEvent;
    public Hero m_Hero { get { return GameManager.Instance.m_Hero; } }

    public int i_PieceOfEnchantStance = 1;
    public int i_DropRateOfEnchantStance = 1;

    /// <summary>
    /// Static shortcuts to the scene-assigned popups and panels on the current Instance, so other
    /// classes need no reference to this component.
    /// </summary>
    public static UI_Popup PopupDialog
    {
        get { return Instance.m_Popup; }
    }
    public static UI_Popup PopupRevival
    {
        get { return Instance.m_PopupRevival; }
    }
    public static UI_Popup EXIT_Popup
    {
        get { return Instance.m_EXIT_Popup; }
    }
    public static UIItemInfo PopupItemInfo
    {
        get { return Instance.m_ItemPopup; }
    }
    public static UI_CharacterEnchant CharacterEnchant
    {
        get { return Instance.m_CharacterEnchant; }
    }
    public static UI_EquipmentEnchant EquipEnchant
    {
        get { return Instance.m_EquipEnchant; }
    }
    public static UI_DailyDungeon UIDailyDungeon 
    {
        get { return Instance.m_uiDailyDungeon; }
    }
    public static UI_ResultSurvival UIResultSurvival 
    {
        get { return Instance.m_SurvivalResult; }
    }

    public static UIUserDetailInfo PopupUserInfo
    {
        get { return Instance.m_UserPopup; }
    }

    public struct LimitTime { public System.DateTime CloseTime; public System.DateTime NowTime; public bool StartIconActive; public System.DateTime _endTime; }

    public LimitTime Timecheck;
    public LimitTime LimiteShopOnceItem;
   

    /// <summary>
    /// Shows or hides the shared loading popup; bShowItem picks which child is visible, the info
    /// object or the plain loading object, and exactly one of the two is active. StartLoadingPage
    /// is called on both show and hide.
    /// </summary>
    public static void ShowWaitMessage(bool bShow, bool bShowItem = false)
    {
        if (Instance != null)
        {
            Instance.m_WaitPopup.gameObject.SetActive(bShow);
            Instance.m_WaitPopup.StartLoadingPage(bShowItem);
            Instance.m_WaitPopup.m_InfoObj.SetActive(bShowItem);
            Instance.m_WaitPopup.m_OnlyLoadingObj.SetActive(!bShowItem);
        }
    }

    /// <summary>
    /// Same popup as ShowWaitMessage but without StartLoadingPage; when showing, the panel alpha is
    /// set to 0.01 so the popup is active while barely visible. Alpha is written only on show, not
    /// restored on hide.
    /// </summary>
    public static void ShowWaitMessageNoPanelAlpha(bool bShow, bool bShowItem = false)
    {
        if (Instance != null)
        {
            UIPanel panel = Instance.m_WaitPopup.GetComponent<UIPanel>();

            if (bShow == true)
            {
                panel.alpha = 0.01f;
            }
            Instance.m_WaitPopup.gameObject.SetActive(bShow);
            Instance.m_WaitPopup.m_InfoObj.SetActive(bShowItem);
            Instance.m_WaitPopup.m_OnlyLoadingObj.SetActive(!bShowItem);
        }
    }

    /// <summary>
    /// Instance is set first so other components can use the static accessors from their own Start.
    /// The reporter object is turned on only when the lowercased nickname equals a fixed login
    /// name, so the match ignores letter case. The enchant banner stays hidden until
    /// EnchantTapPreloadAd shows it.
    /// </summary>
    void Awake ()
    {
        Instance = this;
        PreloadAd();

        if (PlayerInfo.Instance.m_Nickname.ToLower().Equals("ofdp3ddevlogin@"))
		{
            m_reporter.SetActive(true);
		}
		else
		{
            m_reporter.SetActive(false);
        }
        m_BanelEnchantTap.SetActive(false);
        SetRenderTextureDictionary();
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a zero time scale would stretch this wait. The popup is
    /// hidden here only if m_bIsLogined is already true; otherwise the login callback in
    /// HideUIUntilLoadingCompleted hides it, and it does that only once m_SceneLoad is set.
    /// </summary>
    IEnumerator LoadLevel()
    {
        ShowWaitMessage(true, true);

        yield return new WaitForSeconds(2.0f);

        if(PlayerInfo.Instance.m_bIsLogined == true)
        {
            ShowWaitMessage(false);
        }

        // m_SceneLoad gates CheckForGameStart and the login callback's popup hide, so a match
        // cannot start before this point.
        m_SceneLoad = true;
        IsLoadCompleteScene2 = true;


    }

    /// <summary>
    /// In-app purchasing is started only outside the macOS and Windows editors. LoadLevel is
    /// started before either branch, so the two-second scene-load timer runs in parallel with both
    /// the direct lobby path and the load-then-login path.
    /// </summary>
    void Start ()
    {
        if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
        {
            IAPManager.Instance.InitUnityIAP();
        }
       StartCoroutine(LoadLevel());

        if (PlayerInfo.Instance.m_bIsLogined == true)
        {
            SetUIStart();
            SetNoticePopup();
        }
        else
        {
            StartCoroutine(HideUIUntilLoadingCompleted());
        }

        m_TotalRank.UpdateLeaderboardRankAll();
    }

    /// <summary>
    /// Escape is handled in strict priority order: first a running or skippable tutorial, then the
    /// in-game pause toggle, then the topmost Esc-closable UI, and only when nothing else took the
    /// key and the lobby is visible, the exit confirmation.
    /// </summary>
    void Update ()
    {
        if (Input.GetKeyUp(KeyCode.Escape) == true)
        {
            if (Tutorial.Instance.IsRunning() || Tutorial.Instance.m_objSkip.activeSelf)
            {
                if (GameManager.Instance.m_IsGameStart)
                {
                    // The game is paused before the tutorial skip so the running match stays
                    // frozen while the skip is handled.
                    TimeScaleManager.Instance.IsGamePause = true;
                }
                Tutorial.Instance.OnEscTutoSkip();
            }
            else
            {
                if (GameManager.Instance.m_IsGameStart)
                {
                    Pause_Game();
                }
                else
                {
                    // A true result means the topmost Esc unit already consumed this press, so
                    // nothing else happens.
                    if (UIEscUnitUse())
                    {

                    }
                    else
                    {
                        if (m_Lobby.activeInHierarchy)
                        {
                            Exit_Game();
                        }

                    }

                }
            }

            
        }

    }

    public void AdmobShowEnchantTap()
    {
     

    }

    /// <summary>
    /// Treats UIEscUnit.ListEscControll as a stack and uses only its last entry, the most recently
    /// registered closable UI. Whether that entry leaves the list is decided by UIEscUnit.Use.
    /// Returns false on an empty list, which lets Update fall through to the exit popup.
    /// </summary>
    public bool UIEscUnitUse()
    {
        if (UIEscUnit.ListEscControll.Count > 0)
        {
            UIEscUnit escUnit = UIEscUnit.ListEscControll[UIEscUnit.ListEscControll.Count - 1];
            escUnit.Use();
            return true;
        }

        

        return false;
    }

    /// <summary>
    /// Uses every Esc unit except the last, starting from index 0, and returns at once when the
    /// list holds one entry or none. Example: with 3 entries, indices 0 and 1 are used and index 2
    /// is left. The loop bound re-reads Count on each pass.
    /// </summary>
    public void FromOptionBackToLobby()
    {
        if (UIEscUnit.ListEscControll.Count <= 1)
            return;
        for(int i = 0; i < UIEscUnit.ListEscControll.Count - 1; ++i)
        {
            UIEscUnit escUnit = UIEscUnit.ListEscControll[i];
            escUnit.Use();
        }
    }

    /// <summary>
    /// Uses every registered Esc unit in list order, oldest first, re-reading Count on each pass.
    /// </summary>
    public void BackToLobby()
    {
        for (int i = 0; i < UIEscUnit.ListEscControll.Count; ++i)
        {
            UIEscUnit escUnit = UIEscUnit.ListEscControll[i];
            escUnit.Use();
        }

    }

    void OnApplicationPause(bool bPause)
    {
        // Only a running game is paused when the app goes to the background, and a game already
        // paused stays paused; the lobby is left as is.
        if (bPause)
        {
            if (GameManager.Instance != null && GameManager.Instance.m_IsGameStart
                && m_InGame_Pause.gameObject.activeInHierarchy == false)
            {
                Pause_Game();
            }
        }
    }

    /// <summary>
    /// Adds unscaled frame time until one second has passed, then resets the counter to zero.
    /// Unscaled time keeps it moving even when the game's time scale is zero.
    /// </summary>
    IEnumerator CheckGoogleSignOut()
    {
        while (m_fCheckSignOutTime < 1.0f)
        {
            m_fCheckSignOutTime += Time.unscaledDeltaTime;
            yield return new WaitForFixedUpdate();
        }

        m_fCheckSignOutTime = 0;
    }

    /// <summary>
    /// Path for a player who is not yet logged in. Tables are loaded and the lobby UI is built
    /// under the wait popup, then the coroutine polls once per fixed update until player data is
    /// loaded. It then logs in once with the stored ID and password and leaves the loop; a failed
    /// login reloads the splash scene.
    /// </summary>
    IEnumerator HideUIUntilLoadingCompleted()
    {
        TableInfoManager.Instance.Load();
        ShowWaitMessage(true, true);
        SetUIStart();

        while (true)
        {
            if (PlayerInfo.Instance.IsDataLoaded())
            {
                PlayerInfoMgr.Instance.Login(PlayerInfo.Instance.m_LoginID, PlayerInfo.Instance.m_LoginPW, (p, success) =>
                {
                    if (success == true)
                    {
                        if(m_SceneLoad == true)
                        ShowWaitMessage(false);
                        SetNoticePopup();
                    }
                    else
                    {
                        Application.LoadLevel("SplashScene01");
                    }
                });

                break;
            }
            yield return new WaitForFixedUpdate();

        }

    }

    /// <summary>
    /// Acts as a toggle: if the pause UI is already open, the topmost Esc unit is used instead of
    /// opening pause a second time.
    /// </summary>
    public void Pause_Game()
    {
        if (m_InGame_Pause.gameObject.activeInHierarchy == true)
        {
            UIEscUnitUse();
        }
        else
        {
            m_InGame_Pause.Show();
            TimeScaleManager.Instance.IsGamePause = true;
        }
    }

    /// <summary>
    /// The close callback is stored on the popup so the answer handler can reach it. Cancel resumes
    /// time and runs the callback once, then clears it so a later cancel does not repeat it. OK
    /// quits the application.
    /// </summary>
    public void Exit_Game(Action a_fpCloseCallback = null)
    {
        EXIT_Popup.m_fpCloseCallback = a_fpCloseCallback;
        EXIT_Popup.OpenTwoBtnPopup(Locale.Get("~AppQuit"), (bool bOk) => {
            if (bOk == true)
            {
                Application.Quit();
            }
            else
            {
                TimeScaleManager.Instance.IsGamePause = false;

                if (EXIT_Popup.m_fpCloseCallback != null)
                {
                    EXIT_Popup.m_fpCloseCallback();
                    EXIT_Popup.m_fpCloseCallback = null;
                }
            }
        });
    }

    public void Continue_Game()
    {
        m_InGame_Pause.gameObject.SetActive(false);
        TimeScaleManager.Instance.IsGamePause = false;
    }

    /// <summary>
    /// m_bGameQuit is set before GameEnd(false) so GameEnd already sees the quit flag. The current
    /// character is then switched back by its prefab name, and the enchant popup is closed, which
    /// also calls DestroyTapTest.
    /// </summary>
    public void Quit_Game()
    {
        m_InGame_Pause.gameObject.SetActive(false);
        GameManager.Instance.m_bGameQuit = true;
        GameManager.Instance.GameEnd(false);
        CharacterSwitch.Instance.SwitchCharacter(PlayerInfo.Instance.m_NowCharacter.info.prefabName);
        Open_BM_Enchant_Popup(false);

    }


    public void PreloadAd()
    {
        UnityAdsManager.Instance.RequestInterstitial();
    }

    /// <summary>
    /// Shows the enchant banner and scales a 164-unit height by screen width against a 1920
    /// reference. Example: a 1080-wide screen gives 164 * 1080 / 1920 = 92.25.
    /// </summary>
    public void EnchantTapPreloadAd()
    {
        m_BanelEnchantTap.SetActive(true);
        float scaleFactor = 1920f;
        float size_height = 164.0f;
        size_height = size_height * ((float)Screen.width / scaleFactor);
    }

    public void DestroyTapTest()
    {
      



    }

    public void DestroyBannerAd(bool ifNotLoaded)
    {
       
       
    }

    /// <summary>
    /// Returns from a result screen to the lobby. The world map is shown only for adventure games,
    /// and the interstitial ad is skipped in the daily dungeon. goToLobby is passed on to
    /// SendCheckCountInfo; OpenShop_NextStage passes false.
    /// </summary>
    public void Result_OK(bool goToLobby = true)
    {
        EffectManager.Instance.ClearModeEffect();

        m_Lobby_BG.SetActive(true);
        m_Lobby.SetActive(true);
        ShowInGameUI(false, true);
        m_Lobby_Menu.SetActive(true);
        m_Lobby_CharSkillTrea.SetActive(true);
        m_UIResult.SetActive(false);
        
        TimeScaleManager.Instance.ReSetCamera();

        m_InfinityResult.SetActive(false);
        m_InfinityButton.SetActive(true);

        // 모험 게임일 때만 월드맵 표시
        if (GameManager.Instance.IsAdventure)
        {
            m_Lobby_WorldMap.SetActive(true);
        }

        if (shouldShowInterstitialAd)
        {
            if (GameManager.Instance.m_eGameMode != GameData.eGameMode.DailyDungeon)
            {
                Debug.Log("IntersitialAd show");
                UnityAdsManager.Instance.ShowInterstitialAd();
            }
        }
        


        // A review prompt deferred by Result_Ok_Restart is shown here even when the current count
        // no longer qualifies. The deferred flag is cleared first so the prompt appears once.
        if(CanShowReviewPopUp || CanShowReviewWhenReStart)
        {
            CanShowReviewWhenReStart = false;
            m_Popup.OpenTwoBtnPopup(Locale.Get("~ReviewInfo"), (bool isOk) =>
            {
                if(isOk)
                {
                    OpenMarketOFDP3D();
                    PlayerInfo.Instance.m_bWroteReview = true;
                }
            });

        }



        UI_OPMainLobby_Character.Instance.SendCheckCountInfo(goToLobby);

    }

    /// <summary>
    /// Restart path: hides the result and in-game UI but leaves the lobby hidden and shows no ad. A
    /// review that would have been due is deferred through CanShowReviewWhenReStart to the next
    /// Result_OK.
    /// </summary>
    public void Result_Ok_Restart()
    {
        EffectManager.Instance.ClearModeEffect();

        ShowInGameUI(false, true);
        m_UIResult.SetActive(false);

       

        TimeScaleManager.Instance.ReSetCamera();

        m_InfinityResult.SetActive(false);
        m_InfinityButton.SetActive(true);

        if(CanShowReviewPopUp)
        {
            CanShowReviewWhenReStart = true;
        }
    }

    /// <summary>
    /// Counts GameStart calls over this component's lifetime, retries included, starting from 0; it
    /// drives both ad and review timing.
    /// </summary>
    int stagePlayCount = 0;
    /// <summary>
    /// True for survival once the kill count reaches the configured threshold, or for adventure
    /// when stagePlayCount is a multiple of stageCountForAd, and never for ad-free players.
    /// Example: with stageCountForAd = 3, the results after the 3rd, 6th and 9th starts qualify,
    /// because GameStart has already raised the count before the result screen.
    /// </summary>
    public bool shouldShowInterstitialAd
    {
        get
        {
            return ((GameManager.Instance.IsSurvival && GameManager.Instance.m_nTotalKillCount >= TableInfoManager.m_ConfigTable.GetConfigData("survivalKillCountForAd")) 
                || (GameManager.Instance.IsAdventure && stagePlayCount % TableInfoManager.m_ConfigTable.GetConfigData("stageCountForAd") == 0)) 
                && PlayerInfo.Instance.isAdFree == false;
        }
    }

    bool CanShowReviewWhenReStart = false; //Restart 일때 리뷰를 보여줘야 하는지 확인하는 변수

    /// <summary>
    /// True when stagePlayCount is a multiple of stageCountForReview, both the lobby and gacha
    /// tutorials are complete, and no review has been recorded yet.
    /// </summary>
    public bool CanShowReviewPopUp
    {
        get
        {
            return stagePlayCount % TableInfoManager.m_ConfigTable.GetConfigData("stageCountForReview") == 0
                && Tutorial.Instance.IsCompleted(Tutorial.Category.Lobby)
                && Tutorial.Instance.IsCompleted(Tutorial.Category.Gatcha)
                && PlayerInfo.Instance.m_bWroteReview == false;
        }
    }

    public void CheckInfinityStart()
    {
    }

    /// <summary>
    /// Builds the lobby view; ShowInGameUI(false) hides any in-game UI that was left active.
    /// </summary>
    public void SetUIStart()
    {
        m_Lobby_BG.SetActive(true);
        m_Lobby.SetActive(true);
        m_Lobby_Menu.SetActive(true);
        CheckInfinityStart();


           
        m_TrainigCenterTitleLabel.text = Locale.Get("TraninigCenterIconTitle");
       
        ShowInGameUI(false, true);
    }

    /// <summary>
    /// Notice chain: the attendance popup is tried first; if it does not show, SetImageNoticePopup
    /// shows image notices or, when none exist, the special popup.
    /// </summary>
    public void SetAttendCheck()
    {
        if (CheckAttend() == false)
            SetImageNoticePopup();
    }

    /// <summary>
    /// Shows attendance only when the attend count is positive and m_bShowNotice is false, and
    /// returns what m_AttendCheck.Show reports; any other case returns false.
    /// </summary>
    public bool CheckAttend()
    {
        if( PlayerInfo.Instance.m_AttendCount > 0 && !PlayerInfo.Instance.m_bShowNotice)
        return m_AttendCheck.Show( PlayerInfo.Instance.m_AttendCount, PlayerInfo.Instance.m_AttendRemainDays);

        return false;
    }

    public void TodayTrainingRewardPopUp()
    {
    }

    public void SetNoticePopup()
    {
       Debug.Log( "tuto ~~ // not use"); 
    }

    public void SetImageNoticePopup()
    {
        // 이미지 공지사항 없을 때까지 반복
        if (PlayerInfo.Instance.m_listImgNotice.Count > 0)
        {
            m_UIImageNotice.SetActive(true);
        }
        else
        {
            SetSpecialPopup();
        }
        
    }

    bool m_StartBar = false;
    public void UI_GameStart()
    {
    }

    public void UI_GameStart2()
    {
    }

    public void UI_GameStart3()
    {
        StartCoroutine(CheckForGameStart());
    }
    /// <summary>
    /// Keeps the wait popup up until LoadLevel has set m_SceneLoad, then starts the mode chosen by
    /// m_StoreType. Stage and WeekDay use CurrentStage.m_iMapStart; Survival always passes the
    /// fixed map index 20001.
    /// </summary>
    IEnumerator CheckForGameStart()
    {
        ShowWaitMessage(true);
        while (!m_SceneLoad)
        {
            yield return new WaitForFixedUpdate();
        }
        ShowWaitMessage(false);
        if(m_StoreType == eStoreType.Stage)
        {
            GameStart(GameData.eGameMode.Adventure, CurrentStage.m_iMapStart);
        }
        else if(m_StoreType == eStoreType.WeekDay)
        {
            GameStart(GameData.eGameMode.DailyDungeon, CurrentStage.m_iMapStart);
        }
        else if (m_StoreType == eStoreType.Survival)
        {
            GameStart(GameData.eGameMode.Survival, 20001);
        }
        else
        {
            Debug.LogError("logic error");
        }
    }

    public void UISet_EnchantEquipmentPanel()
    {
        EquipEnchant.gameObject.SetActive(true);
    }

    public void UISet_MystiqueStore()
    {
        m_UISkillStore.SetActive(true);
        UI_SkillStore.Instance.SetInit(UI_SkillStore.eSelectType.Mystique);
    }

    public void UISet_ArtifactStore()
    {
        m_UISkillStore.SetActive(true);
        UI_SkillStore.Instance.SetInit(UI_SkillStore.eSelectType.Artifact);
    }

    public void UISet_Levelup_Open()
    {
        m_Levelup_Popup.SetActive(true);
    }
    public void UISet_Levelup_Close()
    {
        m_Levelup_Popup.SetActive(false);
    }

    /// <summary>
    /// Tables and assets are set up by GameInit before unused assets are unloaded and a full
    /// garbage collection runs, so leftovers from the lobby are freed before play. The counter goes
    /// up after setup, so the first match counts as 1.
    /// </summary>
    public void GameStart(GameData.eGameMode a_eMode, int a_nMapIndex)
    {
        GameManager.Instance.GameInit(a_eMode, a_nMapIndex);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        ++stagePlayCount;
    }

    /// <summary>
    /// The in-game UI and slots are set up only when UIInGame_SlotManager exists. The lobby and its
    /// background are then checked again and hidden if still active.
    /// </summary>
    public void SetGameStartUI()
    {
        if(m_Panel_Option != null)
        {
            m_Panel_Option.SetActive(false);
        }

        m_Lobby.SetActive(false);
        m_Lobby_WorldMap.SetActive(false);

        if(UIInGame_SlotManager.Instance != null)
        {
            Instance.ShowInGameUI(true);
            UIInGame_SlotManager.Instance.SetUIInSlot();
        }

        if(m_Lobby.activeInHierarchy)
        {
            m_Lobby.SetActive(false);
        }

        if(m_Lobby_BG.activeInHierarchy)
        {
            m_Lobby_BG.SetActive(false);
        }
    }

    public void UISkillActiveOption(bool bSet)
    {
    }

    /// <summary>
    /// Maps a colour name to a sprite suffix: Red 2, Rainbow 4, any other name 3. Green instead
    /// uses the base sprite names with no suffix. Example: "Red" sets main to
    /// "05_Store_Charaters_List_Bg_01_02". Any sprite passed as null is left untouched.
    /// </summary>
    public void UpdateStanceFrameColour(string color, UISprite main = null, UISprite title = null, UISprite background = null)
    {
        int value = 0;
        switch (color)
        {
            case "Red":
                value = 2;
                break;
            case "Green":
                if (main != null)
                {
                    main.spriteName = "05_Store_Charaters_List_Bg_01";
                }

                if (title != null)
                {
                    title.spriteName = "05_Store_Charaters_List_Title";
                }

                if(background != null)
                {
                    background.spriteName = "05_Store_Charaters_List_Bg_00";
                }
                break;
            case "Rainbow":
                value = 4;
                break;
            default:
                value = 3;
                break;
        }

        if (color != "Green")
        {
            if (main != null)
            {
                main.spriteName = "05_Store_Charaters_List_Bg_01_0" + value;
            }

            if (title != null)
            {
                title.spriteName = "05_Store_Charaters_List_Title_0" + value;
            }

            if(background != null)
            {
                background.spriteName = "05_Store_Charaters_List_Bg_00_0" + value;
            }
        }
    }

    /// <summary>
    /// The panel comes from ItemPool and is parented under m_EnemyPanelRoot. Assigning
    /// transform.parent keeps world scale, so localScale is reset to one to match the root's scale.
    /// SetOwner ties the panel to the given enemy.
    /// </summary>
    public void CreateEnemyPanel (Enemy e)
    {
        UIEnemyPanel panel = ItemPool.Instantiate(m_EnemyPanelPrefab).GetComponent<UIEnemyPanel>();
        if (panel != null)
        {
            panel.transform.parent = m_EnemyPanelRoot;
            panel.transform.localScale = Vector3.one;
            panel.SetOwner(e);
        }

    }

    public GameObject m_objUiDamage;
    /// <summary>
    /// A null object from the pool makes this return silently. Otherwise the pooled damage label is
    /// placed under the same root as enemy panels and initialised with a fixed 1.0 value next to
    /// the damage, source and critical flag.
    /// </summary>
    public void CreateUIDamage ( Character unit, float damage, InGameDefine.eDamageSource a_eSource, bool isCritical = false)
    {
        GameObject obj = ItemPool.Instantiate( m_objUiDamage );

        if ( obj == null )
        {
            return;
        }

        UI_Damage uiDmg = obj.GetComponent<UI_Damage>();
        uiDmg.transform.parent = m_EnemyPanelRoot;
        uiDmg.transform.localScale = Vector3.one;
        uiDmg.SetUIDamage( unit, damage, 1.0f, a_eSource, isCritical );
    }

    public void Start_Mob()
    {
        GameStart( GameData.eGameMode.Adventure, 0 );
    }

    /// <summary>
    /// The start button works only when lockStage equals iNum; otherwise the lock label shows iNum
    /// split by integer division and remainder. Example: iNum 23 gives 23/10 + 1 = 3 and 23 % 10 =
    /// 3, with "(HARD)" appended in hard mode. The chosen map is stored either way.
    /// </summary>
    public void OpenShop(bool bSet, int iNum, int lockStage)
    {   

        if (lockStage == iNum)
        {
            m_Lobby_GameStore_StartButton.isEnabled = true;
            m_Lobby_GameStore_StartButton.transform.parent.GetComponent<Animator>().enabled = true;
            m_labelLockStageInfo.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_Lobby_GameStore_StartButton.isEnabled = false;
            m_Lobby_GameStore_StartButton.transform.parent.GetComponent<Animator>().enabled = false;

            m_labelLockStageInfo.text = Locale.Get("~UnlockStageCondition", Mathf.FloorToInt(iNum/10 + 1), (iNum % 10));
            if(CurrentStage.m_bIsHard == true)
            {
                m_labelLockStageInfo.text = m_labelLockStageInfo.text + "(HARD)";
            }
            m_labelLockStageInfo.transform.parent.gameObject.SetActive(true);
        }

        m_bMapStart = bSet;
        CurrentStage.m_iMapStart = iNum;
        m_Lobby_GameStore.SetActive(true);
    }

    /// <summary>
    /// Unless this is a shortcut, Result_OK(false) first restores the lobby from the result screen.
    /// The world map turns a page when mapIndex is a nonzero multiple of 10, such as 20, but not
    /// for shortcuts. The start button is always enabled here.
    /// </summary>
    public void OpenShop_NextStage(int mapIndex, bool isShortCut = false)
    {
        CurrentStage.m_iMapStart = mapIndex;

        if (isShortCut == false)
        {
            Result_OK(false);
        }

        m_Lobby.SetActive(true);
        m_Lobby_WorldMap.SetActive(true);

        if (mapIndex % 10 == 0 && mapIndex != 0 && isShortCut == false)
        {
            UIWorldMap.Instance.NextPage();
        }

        m_Lobby_GameStore_StartButton.isEnabled = true;
        m_Lobby_GameStore_StartButton.transform.parent.GetComponent<Animator>().enabled = true;
        m_labelLockStageInfo.transform.parent.gameObject.SetActive(false);
        m_Lobby_GameStore.SetActive(true);
    }

    public void StageStart()
    {
        m_Lobby_GameStore.SetActive(false);
        GameStart(CurrentStage.m_eGameMode, CurrentStage.m_iMapStart);
      
    }
    public void RetryStageStart()
    {
        m_UIResult.SetActive(false);
        GameStart(CurrentStage.m_eGameMode, CurrentStage.m_iMapStart);
    }

    /// <summary>
    /// The stage index is raised before GameStart, so after map 14 the next start is map 15.
    /// </summary>
    public void NextStageStart()
    {
        m_UIResult.SetActive(false);
        CurrentStage.m_iMapStart++;
        GameStart(CurrentStage.m_eGameMode, CurrentStage.m_iMapStart);
    }
    public enum eStoreType
    {
        Stage,
        Survival,
        WeekDay
    }

    /// <summary>
    /// Chosen by the SetStoreType_* methods and read by CheckForGameStart to pick the game mode.
    /// </summary>
    public eStoreType m_StoreType;
    /// <summary>
    /// Set true by LoadLevel after its wait and never cleared in this class.
    /// </summary>
    public bool m_SceneLoad;
    private bool m_bProgressValueFlag_OverKill;
    private bool m_bMapStart;
    public int m_iBGMapNum;
    public bool showSurvivalResult;
    public GameObject m_reporter;
    private float m_fCheckSignOutTime;
    private bool m_bCheckSocialSignOut;

    /// <summary>
    /// Sets stage mode and shows the world map; while the lobby tutorial runs, this click also
    /// moves the tutorial on.
    /// </summary>
    public void SetStoreType_Stage()
    {
        blindMode = false;
        m_StoreType = eStoreType.Stage;
        m_Lobby_WorldMap.SetActive(true);

        if (Tutorial.Instance.IsRunning(Tutorial.Category.Lobby))
        {
            Tutorial.Instance.Progress();
            return;
        }
    }

    /// <summary>
    /// Ignored while the lobby tutorial runs, so the tutorial cannot be left through the survival
    /// entry.
    /// </summary>
    public void SetStoreType_Survival()
    {
        if (Tutorial.Instance.IsRunning(Tutorial.Category.Lobby))
        {
            return;
        }

        blindMode = false;
        m_StoreType = eStoreType.Survival;
        m_Lobby_GameStore.SetActive(true);
        UI_OPMainLobby_Character.Instance.m_StartBtns.SetActive(false);
    }

    public bool blindMode = false;
    /// <summary>
    /// The start button is enabled only when the player has at least one survival ticket. The
    /// survival tutorial starts only when it can launch and no survival result is being shown.
    /// </summary>
    public void SetStoreType_Survival2()
    {
        if (Tutorial.Instance.IsRunning(Tutorial.Category.Lobby))
        {
            return;
        }

        m_labelLockStageInfo.transform.parent.gameObject.SetActive(false);
        blindMode = true;
        m_StoreType = eStoreType.Survival;
        if (PlayerInfo.Instance.m_SurvivalTicket <= 0)
        {
            m_Lobby_GameStore_StartButton.isEnabled = false;
            m_Lobby_GameStore_StartButton.transform.parent.GetComponent<Animator>().enabled = false;
        }
        else
        {
            m_Lobby_GameStore_StartButton.isEnabled = true;
            m_Lobby_GameStore_StartButton.transform.parent.GetComponent<Animator>().enabled = true;
        }
        m_Lobby_GameStore.SetActive(true);

        BGMManager.Instance.SetBGM("select");

        if(false == showSurvivalResult && Tutorial.Instance.IsLaunchable(Tutorial.Category.Survival))
        {
            Tutorial.Instance.ClearReceiver();
            Tutorial.Instance.fpOnAfterEnterCut = TutorialReciever.Survival;
            Tutorial.Instance.StartScene(Tutorial.Category.Survival, 0, 0);
        }
    }

    /// <summary>
    /// Ignored during the lobby tutorial; otherwise opens the daily dungeon in blind mode and
    /// starts its tutorial the first time it can launch.
    /// </summary>
    public void SetStoreType_DailyDungeon()
    {
        if (Tutorial.Instance.IsRunning(Tutorial.Category.Lobby))
        {
            return;
        }

        blindMode = true;
        m_StoreType = eStoreType.WeekDay;

        m_DailyDungeon.SetActive(true);

        BGMManager.Instance.SetBGM("select");

        if (Tutorial.Instance.IsLaunchable(Tutorial.Category.Daily))
        {
            Tutorial.Instance.ClearReceiver();
            Tutorial.Instance.fpOnAfterEnterCut = TutorialReciever.Daily;
            Tutorial.Instance.StartScene(Tutorial.Category.Daily, 0, 0);
        }
    }

    public void StoreBack()
    {
        m_Lobby_GameStore.SetActive(false);
    }

    public bool m_PupleIconActive = false;
    /// <summary>
    /// _Icon picks the icon, true for a check and false for an alert; SetLable is called after the
    /// word and icon are set so it can read both.
    /// </summary>
    public void OpenCompletePopUp(string _Word, bool _Icon = true)
    {
        m_Complete.SetActive(true);
        UI_Complete complete = m_Complete.GetComponent<UI_Complete>();

        complete.m_Word = _Word;
        complete.m_IconType = UI_Complete.eIconType.Check;
        if (_Icon == false)
        {
            complete.m_IconType = UI_Complete.eIconType.Alert;
        }
        complete.SetLable();
    }

 
    public void Tutorial_UIStance_Out()
    {
        m_ItemInfoPopup.SetActive(false);
    }



    /// <summary>
    /// Opening the enchant popup shows its banner through EnchantTapPreloadAd; closing it calls
    /// DestroyTapTest.
    /// </summary>
    public void Open_BM_Enchant_Popup(bool bSet)
    {
        m_BM_Enchant_Popup.SetActive(bSet);

        if (bSet == true)
        {
            EnchantTapPreloadAd();
        }
        else
        {
            DestroyTapTest();
        }
    }

    public void Open_ServiceCenter()
    {
        Application.OpenURL("http://www.naver.com/");
    }
    /// <summary>
    /// Opens the cash or money shop for those two price types only, then shows a shortage notice.
    /// For any other type no shop opens, and the notice still opens with empty text.
    /// </summary>
    public void Open_GoldShop(GameData.eItemType currPriceType)
    {
        if (currPriceType == GameData.eItemType.Cash)
        {
            OpenCashShop_Cash();
        }
        else if (currPriceType == GameData.eItemType.Money)
        {
            OpenCashShop_Money();
        }

        string noticeText = string.Empty; 

        if (currPriceType == GameData.eItemType.Cash)
        {
            noticeText = Locale.Get("LackOfCash");
        }
        else if (currPriceType == GameData.eItemType.Money)
        {
            noticeText = Locale.Get("LackOfMoney");
        }
        OpenCompletePopUp(noticeText, true);
    }


    public void ShowInGameUI(bool bShow, bool bHeroInit = true)
    {
       
        if(m_InGameUI != null)
            m_InGameUI.SetActive(bShow);
    }

  

    /// <summary>
    /// The shop type is set before Init; the five shop methods differ only in that type.
    /// </summary>
    public void OpenCashShop_Money()
    {
        m_CashStore.m_eShopType = UICashShop.eShopType.Money;
        m_CashStore.Init();
    }
    public void OpenCashShop_Cash()
    {
        m_CashStore.m_eShopType = UICashShop.eShopType.Cash;
        m_CashStore.Init();
    }
    public void OpenCashShop_Noodles()
    {
        m_CashStore.m_eShopType = UICashShop.eShopType.Stamina;
        m_CashStore.Init();
    }

    public void OpenCashShop_Package()
    {
        m_CashStore.m_eShopType = UICashShop.eShopType.Package;
        m_CashStore.Init();
    }
    public void OpenCashShop_Special()
    {
        m_CashStore.m_eShopType = UICashShop.eShopType.Special;
        m_CashStore.Init();
    }

    public void OpenGPGLeaderBoard()
    {
    }

    public void OpenGPGAchievements()
    {
    }

    /// <summary>
    /// Looks upward from the grid for a UIScrollView and resets its position when one is found.
    /// </summary>
    public void UIGridResetPosition(UIGrid _Grid)
    {
        UIScrollView scroll = _Grid.GetComponentInParent<UIScrollView>();

        if (scroll != null)
            scroll.ResetPosition();
    }

    public void SetSpecialPopup()
    {
        m_SpecialPopup.SetActive(true);
    }

    public void SetDailyEventPopup()
    {
        m_DailyEventPopup.SetActive(true);
    }
    /// <summary>
    /// Hides the navigation UI now and again one second later; that wait uses scaled time.
    /// </summary>
    public void DoubleDisableNavUI()
    {
        DisableSystemUI.DisableNavUI();
        StartCoroutine(iEnumDisableNavUI());
    }
    IEnumerator iEnumDisableNavUI()
    {
        yield return new WaitForSeconds(1f);
        DisableSystemUI.DisableNavUI();
    }

    /// <summary>
    /// Only MiniGameRewardUp is checked: true when the event table holds that type and its entry
    /// reports valid. Every other type returns false.
    /// </summary>
    public bool MiniGameEventCheck(eGameEventType type)
    {
        switch (type)
        {
            case eGameEventType.MiniGameRewardUp:
                if (TableInfoManager.m_GameEventInfoTable.m_dicGameEvent.ContainsKey(type)
                         && TableInfoManager.m_GameEventInfoTable.m_dicGameEvent[type].isValid())
                {
                    return true;
                }

                break;
            default:
                break;
        }

        return false;
    }

    void SetRenderTextureDictionary()
    {
        foreach (Texture t in m_charRenderTextures)
        {
            m_dicCharacterRenderTexture.Add(t.name, t);
        }
    }

    /// <summary>
    /// A missing key logs an error and returns null, so callers must handle null.
    /// </summary>
    public Texture GetCharRenderTexture(string key)
    {
        if (!m_dicCharacterRenderTexture.ContainsKey(key))
        {
            Debug.LogError("RenderTexture does not exist!");
            return null;
        }

        return m_dicCharacterRenderTexture[key];
    }

    /// <summary>
    /// Opens the shop panel; during the gacha tutorial this click also moves the tutorial on.
    /// </summary>
    public void OnSkillDrawButtonClick()
    {
        m_PanelShopItem.gameObject.SetActive(true);
        if (Tutorial.Instance.IsRunning(Tutorial.Category.Gatcha))
        {
            Tutorial.Instance.Progress();
        }
    }
    public void OnFriendButtonClick()
    {
        m_PanelFriend.gameObject.SetActive(true);
    }
    /// <summary>
    /// Opens the character panel and starts the character tutorial the first time it can launch.
    /// </summary>
    public void OnCharacterButtonClick()
    {
        m_PanelCharacter.gameObject.SetActive(true);
        if (Tutorial.Instance.IsLaunchable(Tutorial.Category.Character))
        {
            Tutorial.Instance.ClearReceiver();
            Tutorial.Instance.fpOnAfterEnterCut = TutorialReciever.Character;
            Tutorial.Instance.StartScene(Tutorial.Category.Character, 0, 0);
        }
    }
    public void OnMissionButtonClick()
    {
        m_PanelMission.gameObject.SetActive(true);
    }

    /// <summary>
    /// The tutorial is skipped first so it cannot cover the account choice. The given account data
    /// is passed to the panel before the panel is shown.
    /// </summary>
    public void ShowSelectAccountUI(object[] accountDataJSON)
    {
        Tutorial.Instance.Skip();
        m_UISelectAccount.SetModel(accountDataJSON);
        m_UISelectAccount.gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds an Android VIEW intent for a store page. If the Play Store package resolves, its
    /// launch intent carrying the same URI is used so the page opens in the store app. Any
    /// exception, including running off Android, falls back to Application.OpenURL with the same
    /// address.
    /// </summary>
    public void VelrovoCallshop()
    {
        try
        {
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "http://play.google.com/store/apps/dev?id=0000000000000000000");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW", uriObject);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");


            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject applicationInfo = packageManager.Call<AndroidJavaObject>("getApplicationInfo", "com.android.vending", 0);
            // getApplicationInfo throws when the package is not installed, and the catch below
            // handles that case.
            if (applicationInfo.Get<string>("packageName").Equals("com.android.vending"))
            {
                intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.android.vending");
                intent.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
                intent.Call<AndroidJavaObject>("addCategory", "android.intent.category.BROWSABLE");
                intent.Call<AndroidJavaObject>("setData", uriObject);
            }
            currentActivity.Call("startActivity", intent);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            Application.OpenURL("http://play.google.com/store/apps/dev?id=0000000000000000000");
        }
    }
    /// <summary>
    /// Same intent pattern as VelrovoCallshop, pointed at a different store listing, with the same
    /// OpenURL fallback.
    /// </summary>
    public void OpenOFDP2D()
    {
        try
        {
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "https://play.google.com/store/apps/details?id=com.velrovo.onepunch");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW", uriObject);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject applicationInfo = packageManager.Call<AndroidJavaObject>("getApplicationInfo", "com.android.vending", 0);
            if (applicationInfo.Get<string>("packageName").Equals("com.android.vending"))
            {
                intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.android.vending");
                intent.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
                intent.Call<AndroidJavaObject>("addCategory", "android.intent.category.BROWSABLE");
                intent.Call<AndroidJavaObject>("setData", uriObject);
            }
            
            currentActivity.Call("startActivity", intent);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.velrovo.onepunch");
        }
    }

    /// <summary>
    /// Same intent pattern again for this app's own listing; Result_OK calls it when the player
    /// accepts the review prompt.
    /// </summary>
    void OpenMarketOFDP3D()
    {
        try
        {
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "https://play.google.com/store/apps/details?id=com.velrovo.ofdp3d");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW", uriObject);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject applicationInfo = packageManager.Call<AndroidJavaObject>("getApplicationInfo", "com.android.vending", 0);
            if (applicationInfo.Get<string>("packageName").Equals("com.android.vending"))
            {
                intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.android.vending");
                intent.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
                intent.Call<AndroidJavaObject>("addCategory", "android.intent.category.BROWSABLE");
                intent.Call<AndroidJavaObject>("setData", uriObject);
            }

            currentActivity.Call("startActivity", intent);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.velrovo.ofdp3d");
        }
    }

    /// <summary>
    /// After confirmation, adds 500 of every listed material, 999999 cash and 900000 experience,
    /// refreshes the enchant and evolve availability, and hides the cheat button so the grant runs
    /// only once per button.
    /// </summary>
    public void CheatMode()
    {
        Instance.m_Popup.OpenTwoBtnPopup("(치트)재료500개씩추가. 경험치 900000획득. 캐시 999999", "OK", "Cancel", (bool isOk)=>
        {
            if (isOk)
            {
                foreach (int materialID in TableInfoManager.m_ItemInfoTable.m_MaterialList)
                {
                    PlayerInfo.Instance.AddMeterialItem(materialID, 500);
                }
                PlayerInfo.Instance.AddCash(999999);
                PlayerInfo.Instance.AddExp(900000);
                PlayerInfo.Instance.CheckToBeAbleToEnchantEquipOrEvolveCharacter();
                cheatButton.gameObject.SetActive(false);
            }
        });
        
    }

    /// <summary>
    /// When no ad is ready, only a one-button notice appears. Otherwise the remaining views are the
    /// configured limit minus views used; for example, a limit of 5 with 2 used gives 3. That
    /// number is a format argument to the prompt.
    /// </summary>
    public void ShowAdsForFreeRecharge()
    {
        if (!UnityAdsManager.Instance.IsAdsReady())
        {
            m_Popup.OpenOneBtnPopup(Locale.Get("~FailToShowAds"), (bool isOk) =>
            {
                if (isOk)
                {
                    return;
                }
            });

            return;
        }

        int n = (int)TableInfoManager.m_ConfigTable.GetConfigData("howManyTimeToWatchFreeADs") - PlayerInfo.Instance.m_howManyTimeGettingFreeGem;

        m_Popup.OpenTwoBtnPopup(Locale.Get("~AdsForFreeGem", 5, n), (bool isOk) =>
        {
            if (isOk)
            {
                UnityAdsManager.Instance.ShowRewardedAd(HandleShowResultForFreeRecharge);
            }
        });

    }

    /// <summary>
    /// Only a finished ad gives a reward: the view count goes up, the next allowed time becomes now
    /// plus FreeGemAdsDelay minutes, and the configured gem amount is added. Failed or skipped ads
    /// change nothing.
    /// </summary>
    private void HandleShowResultForFreeRecharge(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                PlayerInfo.Instance.m_howManyTimeGettingFreeGem++;
                PlayerInfo.Instance.m_LastTimeGettingFreeGem = System.DateTime.Now;
                PlayerInfo.Instance.m_timeTobeAbleToGetFreeGem =
                    PlayerInfo.Instance.m_LastTimeGettingFreeGem.AddMinutes(TableInfoManager.m_ConfigTable.GetConfigData("FreeGemAdsDelay"));
                PlayerInfo.Instance.AddCash((int)TableInfoManager.m_ConfigTable.GetConfigData("FreeAdsGemAmount"));
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
        }
    }

    /// <summary>
    /// Returns an empty string when a free-gem ad is available now; otherwise the remaining seconds
    /// until the next allowed time, formatted by Util.FormatSeconds.
    /// </summary>
    public string CheckTimeForFreeGem()
    {
        string time = string.Empty;
        if (PlayerInfo.Instance.m_timeTobeAbleToGetFreeGem > System.DateTime.Now)
        {
            time = Util.FormatSeconds((float)PlayerInfo.Instance.m_timeTobeAbleToGetFreeGem.Subtract(System.DateTime.Now).TotalSeconds);
        }
        return time;
    }

    /// <summary>
    /// True only when the cooldown has passed and fewer views than the configured limit have been
    /// used.
    /// </summary>
    public bool CanSeeAdsForFreeGem
    {
        get
        {
            return PlayerInfo.Instance.m_timeTobeAbleToGetFreeGem <= System.DateTime.Now
                && PlayerInfo.Instance.m_howManyTimeGettingFreeGem < (int)TableInfoManager.m_ConfigTable.GetConfigData("howManyTimeToWatchFreeADs");
        }
    }

    /// <summary>
    /// When not yet signed in, this logs in to the platform first. On success it records the login
    /// type and forces a server sync before showing achievements; a failed login does nothing.
    /// </summary>
    public void OpenGoogleAchievement()
    {
        if (Social.localUser.authenticated == true)
            Social.ShowAchievementsUI();
        else
            PlayerInfoMgr.Instance.LoginPlatform((bool success) =>
            {
                if (success == true)
                {
                    PlayerInfo.Instance.m_authType = GameData.eLoginType.GooglePlay;
                    PlayerInfo.Instance.Save(GameData.eSaveType.ForceServerSync);
                    Social.ShowAchievementsUI();
                }
            });
    }

    public GameObject m_PackgePopup;

    public GameObject m_LimitPackageIcon;
    public UILabel m_LimitedTime;
    public UILabel m_LimitPackageIcon_Label;
    public GameObject m_LimitCloseNotice;
    public UILabel m_LimitCloseNotice_Label;
    public UILabel m_LimitOK_Label;
    public UILabel m_LimitCancel_Label;
    public bool m_LimitPackageIconClickCheck;
    public bool m_LimitpackageBuyCheck;
    public GameObject m_NickNamePanel;

    public void ActiveReporter()
    {
        m_reporter.SetActive(true);
    }
    private GameObject m_OldEnchantPopup;
    private GameObject m_NewEnchantPopup;
    public GameObject m_BanelEnchantTap;
    public GameObject m_InfinityButton;
    public GameObject m_OldButton;
    public UILabel m_TrainigCenterTitleLabel;
    public GameObject m_TodayTrainingReward;

    public GameObject m_InfinityTowerItemShop;
    
    public GameObject m_InfinityResult;
    public UI_Mission m_PanelMission;
    public UI_FistStore m_PanelCharacter;
    public UIFriend m_PanelFriend;
    public UI_ShopItem_Buy m_PanelShopItem;
    public UISelectYourAccount m_UISelectAccount;

    public bool m_TestInfinity;
}
