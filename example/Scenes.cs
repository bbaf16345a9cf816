// The scenes as Unity would load them: the GameObjects and the inspector references that the game's
// MonoBehaviours read, with blank AudioClips named as the code asks for them.
// Objects that a scene starts hidden are inactive.
using System.Linq;
using UnityEngine;
using UI;

/// <summary>
/// Builds each scene in code when EngineHost asks for it. A builder makes the GameObjects and fills
/// the inspector fields its MonoBehaviours read. Creating an active object and then calling
/// AddComponent runs the component's Awake at once, before the builder sets its fields. Such
/// components must read those fields in Start or later. On an object made inactive, Awake waits
/// until the object is first shown.
/// </summary>
static class Scenes
{
    public const string Title = "SplashScene01";
    /// <summary>
    /// Taken from EntryUI, so the name this builder registers is the same one EntryUI uses.
    /// </summary>
    public const string Lobby = EntryUI.LobbySceneName;

    public static void Register()
    {
        // This only pairs each name with its builder; nothing is built here.
        EngineHost.RegisterScene(Title, BuildTitle);
        EngineHost.RegisterScene(Lobby, BuildLobby);
    }

    // ---- the title: logo and title fades, terms, promotion banner, login UI; the music player
    static void BuildTitle()
    {
        // Kept across scene loads by its own Start; a second copy destroys itself.
        GameObject bgm = Go("BGMManager");
        BGMManager music = bgm.AddComponent<BGMManager>();
        music.m_BGMAudioSource = bgm.AddComponent<AudioSource>();
        music.m_BGMAudioSource.loop = true;
        // Clips keeps the argument order, so index 0 of m_bgms is "title.old" and index 11 is
        // "Result_Fail_BGM".
        music.m_bgms = Clips("title.old", "select", "music1", "music2", "music4", "music5", "music6", "music7", "music8",
                             "bonus1", "Result_Clear_Bgm", "Result_Fail_BGM");

        GameObject root = Go("UI Root");
        SplashManager splash = Add<SplashManager>("SplashManager", root);
        splash.m_fFadeSpeed = 0.1f;
        splash.m_fFadeDelay = 0.05f;
        splash.m_fImgShowTime = 1f;
        // The logos and the title start hidden. Unity's hierarchy rule then hides the active
        // children made under Title below.
        splash.m_Logo1 = Go("Logo1", root, false);
        splash.m_Logo2 = Go("Logo2", root, false);
        splash.m_Title = Go("Title", root, false);
        // m_TitleName holds the label's GameObject, not the UILabel. Its text is set once from
        // GameDefine.gameTitle.
        splash.m_TitleName = Label("TitleName", splash.m_Title, GameDefine.gameTitle).gameObject;
        splash.m_TitlePush = Go("TitlePush", splash.m_Title);
        splash.m_DownloadProgress = Go("DownloadProgress", splash.m_Title);
        splash.m_TouchBtn = Go("TouchBtn", splash.m_Title);
        splash.m_LoginUI = Go("LoginUI", root, false);
        // LoginUI is inactive, so EntryUI's Awake runs only once LoginUI is first shown.
        splash.m_LoginUI.AddComponent<EntryUI>();
        splash.termOfUseObj = Go("TermOfUse", root, false);
        splash.m_objCrossPromotion = Go("CrossPromotion", root, false);
        splash.m_crossTexture = Add<UITexture>("CrossTexture", splash.m_objCrossPromotion);
        splash.m_reporter = Go("Reporter", root, false);
        splash.m_popUp = Popup("Popup", root);
        // Unlike the other splash parts, the fade sprite is active from the start.
        splash.m_ImgFadeBlack = Add<UISprite>("ImgFadeBlack", root);
    }

    // ---- the lobby, which is also where games are played
    static void BuildLobby()
    {
        // A null parent puts the object at the scene root.
        GameManager game = Add<GameManager>("GameManager", null);

        GameObject sound = Go("SoundManager");
        // The AudioSource is added before SoundManager, so it already exists when SoundManager's
        // Awake runs during the next AddComponent.
        sound.AddComponent<AudioSource>();
        SoundManager sm = sound.AddComponent<SoundManager>();
        sm.m_SingleSounds = Clips("Stage_Failure");
        sm.m_Hits = Clips("Hit_0", "Hit_1");
        sm.m_VoiceAttacks = Clips("VoiceAttack_0");
        sm.m_VoiceHits = Clips("VoiceHit_0");
        sm.m_VoiceYells = Clips("VoiceYell_0");
        sm.m_VoiceScreams = Clips("VoiceScream_0");
        sm.m_EffectFatalitys = Clips("EffectFatality_0");
        sm.m_Moves = Clips("Move_0");
        sm.m_Lasers = Clips("Laser_0");
        sm.m_Thuds = Clips("Thud_0");
        sm.m_Finishs = Clips("Finish_0");
        sm.m_Guts = Clips("Guts_0");
        sm.m_Voice_Skill = Clips("skill_3001", "skill_3004");
        sm.m_Start_Round = Clips("StartRound_0");
        sm.m_MiniGameTouchSound = Clips("MiniGame_0");

        GameObject cam = Go("Main Camera");
        // The tag is what lets Camera.main find this camera.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<FollowPlayer>();
        // BlackOut is a hidden child of the camera, so it moves with the camera.
        cam.AddComponent<CameraCutScene>().m_objBlackOut = Go("BlackOut", cam, false);

        GameObject background = Go("Background");
        background.AddComponent<BackgroundManager>();
        for (int i = 0; i < 3; ++i)
            Go("Background" + i, background, false);
        GameObject effects = Go("RoundEffect");
        effects.AddComponent<EffectManager>();
        foreach (GameData.eRoundEffect effect in System.Enum.GetValues(typeof(GameData.eRoundEffect)))
            if (effect != GameData.eRoundEffect.None)
                Go(effect.ToString(), effects, false);

        // The hero's models are its children, named by the characters' prefabName; CharacterSwitch picks one.
        game.m_Hero = Add<Hero>("Hero", null);
        foreach (string model in new[] { "Hero_Boxer", "Hero_Kicker" })
        {
            // Only Hero_Boxer starts active, so the scene begins showing that model.
            GameObject m = Go(model, game.m_Hero.gameObject, model == "Hero_Boxer");
            m.AddComponent<Animation>();
            // Each sprite is named like its model, the same name UIHUD.SetHUDCharacterIcon gives
            // the icon from prefabName.
            m.AddComponent<UISprite>().spriteName = model;
        }

        Tutorial tutorial = Add<Tutorial>("Tutorial", null);
        tutorial.m_objCut = Go("TutorialCut", tutorial.gameObject, false);
        // The label sits on TutorialCut itself, so showing the cut also shows its text.
        tutorial.m_labelCut = tutorial.m_objCut.AddComponent<UILabel>();
        tutorial.m_objSkip = Go("TutorialSkip", tutorial.gameObject, false);

        GameObject root = Go("UIManager");
        UIManager ui = root.AddComponent<UIManager>();
        // The manager's root is its own GameObject, so everything parented to root is under
        // UIManager.
        ui.m_UIRoot = root;
        // This is an empty array, not null, so code that loops over it sees zero textures.
        ui.m_charRenderTextures = new Texture[0];

        // the top bar and the lobby
        ui.m_Lobby_BG = Go("Lobby_BG", root, false);
        // The bar's labels are children of Lobby_BG, so they show and hide with it.
        UIMainLobbyBG bar = ui.m_Lobby_BG.AddComponent<UIMainLobbyBG>();
        bar.m_MoneyLabel = Label("Money", ui.m_Lobby_BG);
        bar.m_CashLabel = Label("Cash", ui.m_Lobby_BG);
        bar.m_StaminaCountLabel = Label("Stamina", ui.m_Lobby_BG);
        bar.m_StaminaTimeLabel = Label("StaminaTime", ui.m_Lobby_BG);
        bar.m_SurvivalTicketCountLabel = Label("SurvivalTicket", ui.m_Lobby_BG);
        bar.m_SurvivalTicketTimeLabel = Label("SurvivalTicketTime", ui.m_Lobby_BG);
        bar.m_DailyDungeonCountLabel = Label("DailyDungeonTicket", ui.m_Lobby_BG);

        ui.m_Lobby = Go("Lobby", root, false);
        ui.m_Lobby_Menu = Go("Lobby_Menu", ui.m_Lobby, false);
        // cheatButton is active itself, but it stays hidden inside Lobby_Menu and Lobby until both
        // are shown.
        ui.cheatButton = Go("cheatButton", ui.m_Lobby_Menu);
        ui.m_TrainigCenterTitleLabel = Label("TrainigCenterTitle", ui.m_Lobby);
        ui.m_InfinityButton = Go("InfinityButton", ui.m_Lobby);
        ui.m_Lobby_CharSkillTrea = Go("Lobby_CharSkillTrea", ui.m_Lobby);
        UI_OPMainLobby_Character character = ui.m_Lobby_CharSkillTrea.AddComponent<UI_OPMainLobby_Character>();
        character.m_StartBtns = Go("StartBtns", ui.m_Lobby_CharSkillTrea);
        character.m_MessageCountLabel = Label("MessageCount", ui.m_Lobby_CharSkillTrea);
        character.m_UpgradeMark = Go("UpgradeMark", ui.m_Lobby_CharSkillTrea, false);

        // stage map, and the game stores that the lobby holds
        ui.m_Lobby_WorldMap = Screen("Lobby_WorldMap", root);
        ui.m_Lobby_WorldMap.AddComponent<SelectBGMPlayer>();
        UIWorldMap map = ui.m_Lobby_WorldMap.AddComponent<UIWorldMap>();
        // Pages go in array order: Page1 at index 0 and Page2 at index 1.
        map.m_Pages = new[] { Go("Page1", ui.m_Lobby_WorldMap), Go("Page2", ui.m_Lobby_WorldMap) };
        map.m_StaminaCountLabel = Label("Stamina", ui.m_Lobby_WorldMap);
        map.m_StaminaTimeLabel = Label("StaminaTime", ui.m_Lobby_WorldMap);

        // Unlike most screens, this one is parented to Lobby, not root, so hiding Lobby hides it
        // too.
        ui.m_Lobby_GameStore = Screen("Lobby_GameStore", ui.m_Lobby);
        StoreItem store = ui.m_Lobby_GameStore.AddComponent<StoreItem>();
        store.m_CountLabel = Label("Count", ui.m_Lobby_GameStore);
        store.m_TimeLabel = Label("Time", ui.m_Lobby_GameStore);
        GameObject start = Go("StartButton", ui.m_Lobby_GameStore);
        start.AddComponent<Animator>();
        // The UIButton sits on a child of the animated StartButton, and Animator effects on
        // StartButton reach that child too.
        ui.m_Lobby_GameStore_StartButton = Add<UIButton>("Lobby_GameStore_StartButton", start);
        // The label's parent LockStageInfo starts hidden, so the label stays hidden until that
        // object is shown.
        ui.m_labelLockStageInfo = Label("labelLockStageInfo", Go("LockStageInfo", ui.m_Lobby_GameStore, false));

        ui.m_DailyDungeon = Screen("DailyDungeon", ui.m_Lobby);
        ui.m_uiDailyDungeon = ui.m_DailyDungeon.AddComponent<UI_DailyDungeon>();
        ui.m_uiDailyDungeon.m_ListLabel = Label("DungeonList", ui.m_DailyDungeon);

        // screens opened from the lobby
        ui.m_CashStore = Screen("CashStore", root).AddComponent<UICashShop>();
        ui.m_CashStore.m_ListLabel = Label("List", ui.m_CashStore.gameObject);
        ui.m_CashStore.m_StaminaCountLabel = Label("Stamina", ui.m_CashStore.gameObject);
        ui.m_CashStore.m_StaminaTimeLabel = Label("StaminaTime", ui.m_CashStore.gameObject);

        ui.m_UISkillStore = Screen("UISkillStore", root);
        UI_SkillStore skillStore = ui.m_UISkillStore.AddComponent<UI_SkillStore>();
        skillStore.m_MystiqueTab = Go("MystiqueTab", ui.m_UISkillStore, false);
        skillStore.m_ArtifactTab = Go("ArtifactTab", ui.m_UISkillStore, false);

        ui.m_AttendCheck = Go("AttendCheck", root, false).AddComponent<UIAttendCheck>();
        ui.m_AttendCheck.m_DayLabel = Label("Day", ui.m_AttendCheck.gameObject);
        ui.m_AttendCheck.m_RewardLabel = Label("Reward", ui.m_AttendCheck.gameObject);
        ui.m_AttendCheck.m_RemainDaysLabel = Label("RemainDays", ui.m_AttendCheck.gameObject);

        ui.m_TotalRank = Screen("TotalRank", root).AddComponent<UI_TotalRank>();
        // A single leaderboard ID, so the array has length 1.
        ui.m_TotalRank.m_LeaderboardIDs = new[] { "leaderboard_survival" };
        ui.m_TotalRank.m_MyRankLabel = Label("MyRank", ui.m_TotalRank.gameObject);
        ui.m_TotalRank.m_RankingListLabel = Label("RankingList", ui.m_TotalRank.gameObject);

        ui.m_PanelMission = Screen("PanelMission", root).AddComponent<UI_Mission>();
        ui.m_PanelCharacter = Screen("PanelCharacter", root).AddComponent<UI_FistStore>();
        ui.m_PanelFriend = Screen("PanelFriend", root).AddComponent<UIFriend>();
        ui.m_PanelShopItem = Screen("PanelShopItem", root).AddComponent<UI_ShopItem_Buy>();
        ui.m_CharacterEnchant = Screen("CharacterEnchant", root).AddComponent<UI_CharacterEnchant>();
        ui.m_EquipEnchant = Screen("EquipEnchant", root).AddComponent<UI_EquipmentEnchant>();
        ui.m_ItemInfoPopup = Screen("ItemInfoPopup", root);
        // Two fields point at one popup: m_ItemInfoPopup holds the GameObject and m_ItemPopup
        // holds its UIItemInfo.
        ui.m_ItemPopup = ui.m_ItemInfoPopup.AddComponent<UIItemInfo>();
        ui.m_UserPopup = Screen("UserPopup", root).AddComponent<UIUserDetailInfo>();
        ui.m_UISelectAccount = Screen("UISelectAccount", root).AddComponent<UISelectYourAccount>();
        ui.m_UISelectAccount.m_AccountListLabel = Label("AccountList", ui.m_UISelectAccount.gameObject);
        // These screens get only what Screen adds, UIEscUnit and a close child, and no component
        // of their own.
        ui.m_Levelup_Popup = Screen("Levelup_Popup", root);
        ui.m_BM_Enchant_Popup = Screen("BM_Enchant_Popup", root);
        ui.m_BanelEnchantTap = Go("BanelEnchantTap", ui.m_BM_Enchant_Popup);
        ui.m_SpecialPopup = Screen("SpecialPopup", root);
        ui.m_DailyEventPopup = Screen("DailyEventPopup", root);
        ui.m_UIImageNotice = Screen("UIImageNotice", root);
        ui.m_Panel_Option = Screen("Panel_Option", root);
        // This Reporter belongs to the lobby scene. It is a separate object from the title scene's
        // Reporter.
        ui.m_reporter = Go("Reporter", root, false);

        // results
        ui.m_UIResult = Go("UIResult", root, false);
        ui.m_InfinityResult = Go("InfinityResult", root, false);
        // The survival result UI lives on InfinityResult, so m_SurvivalResult shows and hides with
        // m_InfinityResult.
        ui.m_SurvivalResult = ui.m_InfinityResult.AddComponent<UI_ResultSurvival>();

        // in-game UI: active as the scene holds it, so its parts are set up; the lobby hides it at start.
        ui.m_InGameUI = Go("InGameUI", root);
        ui.m_InGame_HUD = Go("InGame_HUD", ui.m_InGameUI);
        UIHUD hud = ui.m_InGame_HUD.AddComponent<UIHUD>();
        hud.m_CharacterIcon = Add<UISprite>("CharacterIcon", ui.m_InGame_HUD);
        hud.m_TimeLabel = Label("Time", ui.m_InGame_HUD);
        hud.m_LifeLabel = Label("Life", ui.m_InGame_HUD);
        UIEffect combo = Add<UIEffect>("UIEffect", ui.m_InGameUI);
        combo.m_ComboLabel = Label("Combo", combo.gameObject);
        combo.m_HitCountLabel = Label("HitCount", combo.gameObject);
        UIInGame_SlotManager slots = Add<UIInGame_SlotManager>("SkillSlots", ui.m_InGameUI);
        // Four sprites named Slot0 to Slot3. Each array index matches the number in its name.
        slots.m_SlotIcons = Enumerable.Range(0, 4).Select(i => Add<UISprite>("Slot" + i, slots.gameObject)).ToArray();
        // Only the Transform is kept, not the GameObject.
        ui.m_EnemyPanelRoot = Go("EnemyPanelRoot", ui.m_InGameUI).transform;

        // closed by Continue_Game or Esc (UIEscUnit), not by a close button
        ui.m_InGame_Pause = Add<UI_InGame_Pause>("InGame_Pause", root, false);
        ui.m_InGame_Pause.gameObject.AddComponent<UIEscUnit>();
        ui.m_Complete = Go("Complete", root, false);
        UI_Complete complete = ui.m_Complete.AddComponent<UI_Complete>();
        complete.m_Label = Label("Word", ui.m_Complete);
        complete.m_CheckIcon = Go("CheckIcon", ui.m_Complete, false);
        complete.m_AlertIcon = Go("AlertIcon", ui.m_Complete, false);
        // Complete is the one panel here that closes on a timer, set to 2.
        ui.m_Complete.AddComponent<AutoCloseUI>().m_fCloseTime = 2f;

        // popups and the wait screen over everything else
        ui.m_Popup = Popup("Popup", root);
        ui.m_EXIT_Popup = Popup("EXIT_Popup", root);
        ui.m_PopUpDailyDungeon = Popup("PopUpDailyDungeon", root);
        ui.m_PopupRevival = Popup("PopupRevival", root);
        // GoldButton is a plain child of the popup, and the price label sits under it.
        ui.m_PopupRevival.m_GoldButton = Go("GoldButton", ui.m_PopupRevival.gameObject);
        ui.m_PopupRevival.m_PriceLabel = Label("Price", ui.m_PopupRevival.m_GoldButton);
        UIRevival revival = ui.m_PopupRevival.gameObject.AddComponent<UIRevival>();
        revival.m_TimeLabel = Label("Time", revival.gameObject);
        revival.m_HeroListLabel = Label("HeroList", revival.gameObject);

        ui.m_WaitPopup = Go("WaitPopup", root, false).AddComponent<UILoading>();
        // The wait popup gets a UIPanel of its own, in addition to UILoading.
        ui.m_WaitPopup.gameObject.AddComponent<UIPanel>();
        ui.m_WaitPopup.m_InfoObj = Go("InfoObj", ui.m_WaitPopup.gameObject);
        ui.m_WaitPopup.m_TipLabel = Label("Tip", ui.m_WaitPopup.m_InfoObj);
        // There are three tip keys. Their strings live outside this code.
        ui.m_WaitPopup.m_TipKeys = new[] { "TIP_1", "TIP_2", "TIP_3" };
        ui.m_WaitPopup.m_OnlyLoadingObj = Go("OnlyLoadingObj", ui.m_WaitPopup.gameObject);

        // prefabs: not in the scene proper (inactive), cloned by ItemPool
        GameObject prefabs = Go("Prefabs", null, false);
        ui.m_EnemyPanelPrefab = Go("EnemyPanel", prefabs);
        ui.m_EnemyPanelPrefab.AddComponent<UILabel>();
        ui.m_EnemyPanelPrefab.AddComponent<UIEnemyPanel>();
        ui.m_objUiDamage = Go("UIDamage", prefabs);
        ui.m_objUiDamage.AddComponent<UILabel>();
        ui.m_objUiDamage.AddComponent<UI_Damage>();
    }

    // ---- helpers
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        // New GameObjects start active, so active=true changes nothing. With false, the object is
        // hidden before any component is added.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        // The component is added after SetActive. On an inactive object its Awake is therefore
        // deferred until the object is shown.
        return Go(name, parent, active).AddComponent<T>();
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    static AudioClip[] Clips(params string[] names)
    {
        // One blank clip per name, in argument order. No names gives an empty array, not null.
        return names.Select(n => new AudioClip(n)).ToArray();
    }

    // A screen that starts hidden, that Esc closes (UIEscUnit), with its close button (CloseUI).
    static GameObject Screen(string name, GameObject parent)
    {
        GameObject screen = Go(name, parent, false);
        screen.AddComponent<UIEscUnit>();
        // The close button is named after the screen, so "CashStore" gets a child
        // "CashStoreClose".
        Add<CloseUI>(name + "Close", screen);
        return screen;
    }

    static UI_Popup Popup(string name, GameObject parent)
    {
        GameObject go = Go(name, parent, false);
        go.AddComponent<UIEscUnit>();
        // UIEscUnit is added before UI_Popup, the same order Screen uses.
        UI_Popup popup = go.AddComponent<UI_Popup>();
        popup.m_TextLabel = Label("Text", go);
        popup.m_OkButton = Go("OkButton", go);
        // The Ok and Cancel buttons are active themselves but hidden with the popup. Their labels
        // start as "OK" and "Cancel".
        popup.m_OkLabel = Label("OkLabel", popup.m_OkButton, "OK");
        popup.m_CancelButton = Go("CancelButton", go);
        popup.m_CancelLabel = Label("CancelLabel", popup.m_CancelButton, "Cancel");
        return popup;
    }
}
