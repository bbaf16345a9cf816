/*
 * Plays the game through UI taps and direct GameManager calls, and checks modes, pause, scoring,
 * rewards and revival. Each test boots through StartStage or StartFromStore. It then sets up or
 * reads state in the shared singletons GameManager.Instance, PlayerInfo.Instance and
 * RewardManager.Instance, and in the static CurrentStage. Time moves only when EngineHost.Run or
 * Frame is called, so a wait such as the two-second revival delay is an exact number of simulated
 * seconds. Kills and hits are fed straight in on throwaway enemies from NewEnemy, each worth 10
 * money when killed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using State = InGameDefine.eGameState;

public class GameTests
{
    /// <summary>
    /// Reads GameManager.Instance on every access, so each test sees the instance made by its own
    /// boot.
    /// </summary>
    static GameManager Game { get { return GameManager.Instance; } }
    /// <summary>
    /// Uses activeInHierarchy, so an active object under a hidden parent still counts as not shown.
    /// </summary>
    static bool Shown(string name) { return EngineHost.Find(name).activeInHierarchy; }

    /// <summary>
    /// Chooses the stage store, picks stage 0 on the world map and starts it. The three simulated
    /// seconds let the start finish, and callers then assert State.Run.
    /// </summary>
    static void StartStage()
    {
        TestHost.Boot();
        TestHost.ToLobby();
        TestHost.Tap("UIManager", "SetStoreType_Stage");
        TestHost.Tap("Lobby_WorldMap", "OnClickStage", "0");
        TestHost.Tap("UIManager", "StageStart");
        EngineHost.Run(3f);
    }

    /// <summary>
    /// The cash parameter defaults to -1, which keeps the account's cash; any value of 0 or more
    /// becomes the exact balance, so cash 10 leaves m_Cash at 10 before the game starts.
    /// </summary>
    static void StartFromStore(string storeType, long cash = -1)
    {
        TestHost.Boot();
        TestHost.ToLobby();
        // An account made an hour ago: its full stamina and tickets have not refilled since.
        PlayerInfo.Instance.m_StaminaGenTime = PlayerInfo.Instance.m_survivalTicketGenTime = DateTime.Now.AddHours(-1);
        if (cash >= 0)
        {
            // Zeroing first makes AddCash set the balance rather than add to whatever the account
            // already had.
            PlayerInfo.Instance.m_Cash = 0;
            PlayerInfo.Instance.AddCash(cash);
        }
        TestHost.Tap("UIManager", storeType);
        TestHost.Tap("UIManager", "UI_GameStart3");
        EngineHost.Run(3f);
    }

    static Enemy NewEnemy()
    {
        Enemy enemy = new GameObject("Enemy").AddComponent<Enemy>();
        // Only nAddMoney is filled in; the win test relies on these 10 money per kill.
        enemy.m_refMakingData = new InGameDefine.EnemyMakingData { nAddMoney = 10 };
        return enemy;
    }

    // A stage starts from the lobby, Esc pauses, Continue_Game resumes, Quit_Game returns to the lobby.
    [Fact]
    public void AStageStartsPausesResumesAndQuitsToTheLobby()
    {
        StartStage();
        Assert.Equal(GameData.eGameMode.Adventure, Game.m_eGameMode);
        Assert.True(Game.m_IsGameStart);
        Assert.Equal(State.Run, Game.m_cGameMode.m_eState);
        Assert.True(Shown("InGame_HUD"));
        Assert.False(Shown("Lobby"));

        // One Frame lets the key press be handled before the clock is sampled; the next two
        // seconds must then leave remainTime unchanged.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        float time = Game.m_cGameMode.remainTime;
        EngineHost.Run(2f);
        Assert.True(Shown("InGame_Pause"));
        Assert.Equal(time, Game.m_cGameMode.remainTime);

        TestHost.Tap("UIManager", "Continue_Game");
        EngineHost.Run(1f);
        Assert.False(Shown("InGame_Pause"));
        // After Continue the clock runs again, so one second later it is below the paused value.
        Assert.True(Game.m_cGameMode.remainTime < time);

        TestHost.Tap("UIManager", "Quit_Game");
        // Quitting drops the game mode entirely and records no cleared stage.
        Assert.Null(Game.m_cGameMode);
        Assert.False(Game.IsPauseState());
        Assert.True(Shown("Lobby"));
        Assert.False(Shown("InGameUI"));
        Assert.False(Shown("UIResult"));
        Assert.Empty(CurrentStage.m_ClearedStages);
    }

    // Each store type's game takes its entry cost, starts, runs, and ends lost when its time runs out.
    [Theory]
    [InlineData("SetStoreType_Stage", GameData.eGameMode.Adventure, "UIResult")]
    [InlineData("SetStoreType_Survival2", GameData.eGameMode.Survival, "InfinityResult")]
    [InlineData("SetStoreType_DailyDungeon", GameData.eGameMode.DailyDungeon, "UIResult")]
    public void EachModeStartsAndIsLostWhenTheTimeRunsOut(string storeType, GameData.eGameMode mode, string result)
    {
        StartFromStore(storeType);
        Assert.Equal(mode, Game.m_eGameMode);
        Assert.Equal(State.Run, Game.m_cGameMode.m_eState);
        PlayerInfo info = PlayerInfo.Instance;
        // A single sum across stamina and both tickets lets one assertion show that each mode's
        // entry cost was taken, given the full defaults set up by StartFromStore.
        Assert.True(info.m_Stamina + info.m_SurvivalTicket + info.m_DailyDungeonTicket
            < OffLineDefaultValue.Stamina + OffLineDefaultValue.SurvivalTicket + OffLineDefaultValue.DailyDungeonTicket);
        Assert.True(Shown("InGame_HUD"));

        // Running one second past the remaining time makes the clock run out inside the Run.
        EngineHost.Run(Game.m_cGameMode.remainTime + 1f);
        Assert.Null(Game.m_cGameMode);
        Assert.False(Game.m_IsGameStart);
        Assert.False(Game.m_bGameWin);
        Assert.True(Shown(result));
        Assert.Empty(CurrentStage.m_ClearedStages);
    }

    // Retry plays the result's mode again: a daily dungeon takes a ticket, a stage stamina; Next plays the next stage; the stage store plays a stage.
    [Fact]
    public void RetryAndNextPlayTheModeOfTheResult()
    {
        StartFromStore("SetStoreType_DailyDungeon");
        EngineHost.Run(Game.m_cGameMode.remainTime + 1f);
        PlayerInfo info = PlayerInfo.Instance;
        // The counts are read after the loss and before Retry, so each assertion below sees only
        // the cost of the retry itself.
        int tickets = info.m_DailyDungeonTicket, stamina = info.m_Stamina;
        TestHost.Tap("UIManager", "RetryStageStart");
        Assert.Equal(GameData.eGameMode.DailyDungeon, Game.m_eGameMode);
        // The tuples compare both counters at once: one ticket taken and stamina untouched.
        Assert.Equal((tickets - 1, stamina), (info.m_DailyDungeonTicket, info.m_Stamina));

        TestHost.Tap("UIManager", "Quit_Game");
        TestHost.Tap("UIManager", "SetStoreType_Stage");
        TestHost.Tap("Lobby_WorldMap", "OnClickStage", "0");
        TestHost.Tap("UIManager", "StageStart");
        // The stage is lost the same way, so this result screen belongs to an Adventure game.
        EngineHost.Run(Game.m_cGameMode.remainTime + 1f);
        tickets = info.m_DailyDungeonTicket;
        TestHost.Tap("UIManager", "RetryStageStart");
        Assert.Equal(GameData.eGameMode.Adventure, Game.m_eGameMode);
        // A stage retry must leave the dungeon tickets alone; its own stamina cost is not checked
        // here.
        Assert.Equal(tickets, info.m_DailyDungeonTicket);
        // Kills continue until the game stops, which is the win, and the 500 cap keeps the loop
        // finite if it never does.
        for (int i = 0; i < 500 && Game.m_IsGameStart; ++i)
            Game.AddEnemyKillCount(NewEnemy());
        TestHost.Tap("UIManager", "NextStageStart");
        Assert.True(Game.m_IsGameStart);
        Assert.Equal(GameData.eGameMode.Adventure, Game.m_eGameMode);
        // Stage 0 was won, so Next opens stage 1.
        Assert.Equal(1, Game.m_nMapIndex);
    }

    // An entry that can't be paid starts no game and takes nothing, start items included; the player is in the lobby.
    // Nor does Next to a stage not yet open or past the last one.
    [Fact]
    public void ARefusedEntryStartsNoGameAndTakesNothing()
    {
        StartStage();
        EngineHost.Run(Game.m_cGameMode.remainTime + 1f);
        PlayerInfo info = PlayerInfo.Instance;
        // With no stamina the retry must fail, and the booster added here shows whether start
        // items are taken on a refusal.
        info.m_Stamina = 0;
        info.AddBoosterItem((int)StoreItemManager.eItemType.HPUp, 1);
        TestHost.Tap("UIManager", "RetryStageStart");
        Assert.Null(Game.m_cGameMode);
        Assert.True(Shown("Lobby"));
        Assert.False(Shown("InGameUI"));
        // The first inventory slot still holds 1 after the refused retry.
        Assert.Equal(1, info.m_BoosterItemInventory[0].amount);

        // Both tickets are zeroed so that the survival and dungeon starts are refused as well,
        // while the player stays in the lobby.
        info.m_SurvivalTicket = info.m_DailyDungeonTicket = 0;
        foreach (string store in new[] { "SetStoreType_Survival", "SetStoreType_DailyDungeon" })
        {
            TestHost.Tap("UIManager", store);
            TestHost.Tap("UIManager", "UI_GameStart3");
            EngineHost.Run(1f);
            Assert.Null(Game.m_cGameMode);
            Assert.False(Game.m_IsGameStart);
            Assert.True(Shown("Lobby"));
        }

        info.m_Stamina = 100;
        // With stamina restored, the stage start succeeds and only now uses up the booster.
        TestHost.Tap("UIManager", "StageStart");
        Assert.True(Game.m_IsGameStart);
        Assert.Equal(0, info.m_BoosterItemInventory[0].amount);

        EngineHost.Run(Game.m_cGameMode.remainTime + 1f);
        // Stamina is recorded here so the check at the end shows that neither refused Next took
        // any.
        int stamina = info.m_Stamina;
        // The stage was just lost, so the next stage is not yet open and no game starts.
        TestHost.Tap("UIManager", "NextStageStart");
        Assert.Null(Game.m_cGameMode);
        // Every stage from 0 to maxStageIndex is marked cleared and play is placed on the last
        // one, so the following Next would go past the end.
        for (int i = 0; i <= CurrentStage.maxStageIndex; ++i)
            info.AddClearedStage(i, 1, 0, 0);
        CurrentStage.m_iMapStart = CurrentStage.maxStageIndex;
        TestHost.Tap("UIManager", "NextStageStart");
        Assert.Null(Game.m_cGameMode);
        Assert.Equal(stamina, info.m_Stamina);
    }

    // Kills reach the round's TotalCount: the stage is won, paid and recorded; a daily dungeon and survival go on to the next round, and a won dungeon is no stage.
    [Fact]
    public void EnoughKillsWinTheStageAndRecordItCleared()
    {
        StartStage();
        long money = PlayerInfo.Instance.m_Money;
        // The loop from 1 to total-1 leaves the game one kill short; with total 25, for example,
        // 24 kills keep it running and give a max combo of 24.
        int total = Game.m_nStageEnemyMax;
        for (int i = 1; i < total; ++i)
            Game.AddEnemyKillCount(NewEnemy());
        Assert.True(Game.m_IsGameStart);
        Assert.Equal(total - 1, Game.m_nMaxComboCount);

        Game.AddEnemyKillCount(NewEnemy());
        Assert.True(Game.m_bGameWin);
        Assert.True(Shown("UIResult"));
        // Every kill paid its enemy's 10 money, so total 25 would add 250.
        Assert.Equal(money + 10 * total, PlayerInfo.Instance.m_Money);
        Assert.Equal(0, Assert.Single(CurrentStage.m_ClearedStages).stageID);

        // In these modes, killing the round's TotalCount brings a new round object with the kill
        // count back at 0 while the game continues.
        foreach (string store in new[] { "SetStoreType_DailyDungeon", "SetStoreType_Survival2" })
        {
            StartFromStore(store);
            StageInfo_n first = Game.m_cGameMode.m_CurRound;
            for (int i = 0; i < first.TotalCount; ++i)
                Game.AddEnemyKillCount(NewEnemy());
            Assert.True(Game.m_IsGameStart);
            Assert.NotSame(first, Game.m_cGameMode.m_CurRound);
            Assert.Equal(0, Game.m_nKillCount);
        }
        Assert.Equal(20002, CurrentStage.wave);

        StartFromStore("SetStoreType_DailyDungeon");
        // The dungeon is played to its win, capped at 500 kills as above, and the cleared-stage
        // list must stay empty.
        for (int i = 0; i < 500 && Game.m_IsGameStart; ++i)
            Game.AddEnemyKillCount(NewEnemy());
        Assert.True(Game.m_bGameWin);
        Assert.Empty(CurrentStage.m_ClearedStages);
    }

    // Each daily mission of the sample sheet is done by play: stage tries, a stage's combo, survival and dungeon kills.
    [Fact]
    public void EachSampleDailyMissionIsDoneByPlay()
    {
        StartStage();
        // This starts stage 0 (the first try), kills 25, then Next (the second try), 30 more
        // kills, and Retry (the third try) before quitting.
        for (int i = 0; i < 25; ++i)
            Game.AddEnemyKillCount(NewEnemy());
        TestHost.Tap("UIManager", "NextStageStart");
        for (int i = 0; i < 30; ++i)
            Game.AddEnemyKillCount(NewEnemy());
        TestHost.Tap("UIManager", "RetryStageStart");
        TestHost.Tap("UIManager", "Quit_Game");
        foreach (string store in new[] { "SetStoreType_Survival2", "SetStoreType_DailyDungeon" })
        {
            TestHost.Tap("UIManager", store);
            TestHost.Tap("UIManager", "UI_GameStart3");
            EngineHost.Run(3f);
            // Up to 100 kills per mode, stopping early if the game ends.
            for (int i = 0; i < 100 && Game.m_IsGameStart; ++i)
                Game.AddEnemyKillCount(NewEnemy());
            TestHost.Tap("UIManager", "Quit_Game");
        }
        PlayerInfo info = PlayerInfo.Instance;
        // Every row of the loaded daily mission table must have its count exactly at its target.
        Assert.All(TableInfoManager.m_DailyMissionInfoTable.m_DailyMissionTable, row => Assert.Equal(row.targetValue, info.m_MissionInfos[row.index]));
        // Exactly four reward messages with this text must have been sent over the whole run.
        Assert.Equal(4, info.LocalMessageList.localMessage.Count(m => m.text == "~dailyMissionReward"));
    }

    // Hits, misses and the hero being hit: the combo, hit progress and the reward flags.
    [Fact]
    public void HitsMissesAndHeroHitsSetTheComboAndTheRewardFlags()
    {
        StartStage();
        Enemy enemy = NewEnemy();
        // Thirty-one hits on one enemy must leave one combo and one hit toward the next; this
        // matches the 30-hit loop below.
        for (int i = 0; i < 31; ++i)
            Game.AddEnemyHitCount(enemy, null);
        Assert.Equal(1, Game.m_nComboCount);
        Assert.Equal(1, Game.m_iHitCountForCombo);
        Assert.Equal("1", EngineHost.Find("HitCount").GetComponent<UILabel>().text);

        // A miss clears Perfect but keeps NoHit and plays the hero's Miss animation.
        Game.AddNoHitAttack();
        Assert.False(RewardManager.Instance.Perfect);
        Assert.True(RewardManager.Instance.NoHit);
        Assert.Contains("Miss", EngineHost.Find("Hero_Boxer").GetComponent<Animation>().Played);

        // A hit from an object costs NoHit but leaves the combo at 1.
        Game.AddHeroObjectHitCount();
        Assert.False(RewardManager.Instance.NoHit);
        Assert.Equal(1, Game.m_nComboCount);

        // A hit on the hero resets both the combo and the hit progress, and hides the Combo
        // display.
        Game.AddHeroHitCount();
        Assert.Equal(0, Game.m_nComboCount + Game.m_iHitCountForCombo);
        Assert.False(Shown("Combo"));

        for (int i = 0; i < 30; ++i)
            Game.AddEnemyHitCount(enemy, null);
        // After 30 new hits, a skill hit on the hero clears the combo just as a normal hit does.
        Game.AddHeroSkillHitCount();
        Assert.Equal(0, Game.m_nComboCount + Game.m_iHitCountForCombo);
    }

    // A boss cut-in stops the round's clock until it ends; it counts as a pause.
    [Fact]
    public void ABossCutInStopsTheClockUntilItEnds()
    {
        StartStage();
        Assert.False(Game.IsPauseState());
        // A boss arriving puts the game in MonsterCutIn; IsPauseState must then report true and
        // remainTime stay fixed over two seconds.
        Game.BossComming(NewEnemy());
        float time = Game.m_cGameMode.remainTime;
        EngineHost.Run(2f);
        Assert.True(Game.IsPauseState());
        Assert.Equal(State.MonsterCutIn, Game.m_cGameMode.m_eState);
        Assert.Equal(time, Game.m_cGameMode.remainTime);

        // Once the cut-in ends, one second of play must lower the clock.
        Game.BossCommingEnd();
        EngineHost.Run(1f);
        Assert.False(Game.IsPauseState());
        Assert.True(Game.m_cGameMode.remainTime < time);
    }

    // A skill slot's tap: the hero uses the skill and its voice plays.
    [Fact]
    public void ASkillSlotUsesTheSkillWithItsVoice()
    {
        StartStage();
        StringWriter output = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(output);
        // The console is captured only around the slot tap, so the sound line comes from this
        // skill use.
        try { TestHost.Tap("SkillSlots", "OnClickSlot", "0"); }
        finally { Console.SetOut(old); }

        // The slot's skill object itself, not a copy, must be the newest active skill.
        Assert.Same(UIInGame_SlotManager.Instance.m_listSkill[0], SkillManager.Instance.m_listActiveSkill.Last());
        Assert.Contains("Skill", EngineHost.Find("Hero_Boxer").GetComponent<Animation>().Played);
        Assert.Contains("[Sound] skill_3001", output.ToString());
    }

    // A dead hero: the revival popup after two seconds; paid, free after an ad, declined, too little cash, a quit closes it; a stage has no revival.
    [Theory]
    [InlineData("SetStoreType_Survival2", 10, "OnOk", "revived")]
    [InlineData("SetStoreType_Survival2", 10, "OnOk", "revived for an ad")]
    [InlineData("SetStoreType_Survival2", 10, "OnCancel", "lost")]
    [InlineData("SetStoreType_Survival2", 10, "Quit_Game", "quit")]
    [InlineData("SetStoreType_Survival2", 0, "OnOk", "shop")]
    [InlineData("SetStoreType_Stage", 10, null, "lost")]
    public void ADeadHeroRevivesForCashOrTheGameIsLost(string store, long cash, string tap, string outcome)
    {
        StartFromStore(store, cash);
        // Only the ad row turns on the free ad revival.
        Game.m_bAdRevival = outcome == "revived for an ad";
        Game.m_Hero.m_nLife = 0;
        Game.AddHeroDie();
        // The popup must not appear after one second but must appear once 2.1 s have passed in
        // total.
        EngineHost.Run(1f);
        Assert.False(Shown("PopupRevival"));
        EngineHost.Run(1.1f);
        // The stage row never gets a popup and taps nothing, so its clock is not sampled.
        float time = tap != null ? Game.m_cGameMode.remainTime : 0f;
        if (tap != null)
        {
            Assert.Equal("10", EngineHost.Find("Price").GetComponent<UILabel>().text);
            TestHost.Tap(tap == "Quit_Game" ? "UIManager" : "PopupRevival", tap);
        }

        bool revived = outcome.StartsWith("revived");
        // Only a paid revival spends the 10 cash; an ad revival, a decline, a quit, the shop row
        // (0 cash) and the stage row all keep their starting cash.
        Assert.Equal(outcome == "revived" ? 0 : cash, PlayerInfo.Instance.m_Cash);
        // With too little cash the OK opens the cash store over the popup, and the game stays
        // running.
        Assert.Equal(outcome == "shop", Shown("PopupRevival") && Shown("CashStore"));
        Assert.Equal(revived || outcome == "shop", Game.m_IsGameStart);
        Assert.Equal(outcome == "shop", Shown("PopupRevival"));
        if (revived)
        {
            // A revived hero is back at full hp with 10 seconds added to the clock, and three
            // seconds later the game is in Run again.
            Assert.Equal(Game.m_Hero.m_Stat.hp, Game.m_Hero.m_nLife);
            Assert.Equal(time + 10f, Game.m_cGameMode.remainTime);
            EngineHost.Run(3f);
            Assert.Equal(State.Run, Game.m_cGameMode.m_eState);
        }
        if (outcome == "lost")
            Assert.True(Shown(store == "SetStoreType_Stage" ? "UIResult" : "InfinityResult"));
    }

    // Survival revives for cash only as often as the config allows: with heroes left, the next death ends the game.
    [Fact]
    public void SurvivalRevivalsStopAtTheirCap()
    {
        StartFromStore("SetStoreType_Survival2", 100);
        // Two extra heroes mean the game is not over for lack of heroes, so the second death shows
        // the revival cap at work.
        PlayerInfo.Instance.CreateNewCharacter(1002);
        PlayerInfo.Instance.CreateNewCharacter(1002);
        Game.AddHeroDie();
        EngineHost.Run(2.1f);
        TestHost.Tap("PopupRevival", "OnOk");
        Assert.True(Game.m_IsGameStart);

        Game.AddHeroDie();
        EngineHost.Run(2.1f);
        Assert.False(Shown("PopupRevival"));
        Assert.True(Shown("InfinityResult"));
        // 100 cash minus the single 10-cash revival leaves 90.
        Assert.Equal(90, PlayerInfo.Instance.m_Cash);
    }
}
