/*
 * Exercises the lobby screens end to end through TestHost and EngineHost. Each test first reaches
 * the lobby with Lobby(), then taps handlers by object name, method name and string arguments, and
 * checks the text dump from TestHost.Screen() for labels. Some tests set PlayerInfo, CurrentStage
 * or TimeScaleManager fields directly between taps to reach a state, such as an empty ticket count
 * or a spent ad cooldown. EngineHost.Run advances game time and EngineHost.Frame processes a key
 * press queued with PressKey, so the Esc tests press first and step one frame before reading the
 * screen.
 */
using System;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// Boot has to come before ToLobby, and every test calls this first, so each starts from a
    /// freshly booted host standing in the lobby.
    /// </summary>
    static void Lobby()
    {
        TestHost.Boot();
        TestHost.ToLobby();
    }

    /// <summary>
    /// A getter rather than a cached field, so every read goes through UIManager.Instance and sees
    /// the button of the host booted for the current test.
    /// </summary>
    static UIButton StartButton { get { return UIManager.Instance.m_Lobby_GameStore_StartButton; } }

    // The store types: stage map, survival with and without tickets, the daily dungeon open today (a closed one can't be picked).
    [Fact]
    public void StoreTypesOpenTheirScreens()
    {
        Lobby();
        TestHost.Tap("UIManager", "SetStoreType_Stage");
        TestHost.Tap("Lobby_WorldMap", "OnClickStage", "0");
        string s = TestHost.Screen();
        Assert.Contains("Lobby_WorldMap", s);
        // The stage store shows a count of 100/100, and stage 0 is unlocked, so there is no lock
        // label and start is enabled.
        Assert.Contains("Count: 100/100", s);
        Assert.DoesNotContain("labelLockStageInfo", s);
        Assert.True(StartButton.isEnabled);

        TestHost.Tap("Lobby_GameStoreClose", "OnClick");
        TestHost.Tap("UIManager", "SetStoreType_Survival");
        s = TestHost.Screen();
        Assert.Contains("Count: 10/10", s);
        // The start buttons are hidden while the survival store is open and come back once it is
        // closed.
        Assert.DoesNotContain("StartBtns", s);
        TestHost.Tap("Lobby_GameStoreClose", "OnClick");
        Assert.Contains("StartBtns", TestHost.Screen());

        TestHost.Tap("UIManager", "SetStoreType_Survival2");
        Assert.True(StartButton.isEnabled);
        // With no tickets the store is reopened, so it reads the new count, and start is then
        // disabled with the count at 0/10.
        PlayerInfo.Instance.m_SurvivalTicket = 0;
        TestHost.Tap("UIManager", "SetStoreType_Survival2");
        Assert.False(StartButton.isEnabled);
        Assert.Contains("Count: 0/10", TestHost.Screen());

        // Preset to 6, a value no open group starts at, so the later assertion shows that opening
        // the weekday store rewrote it.
        CurrentStage.m_iMapStart = 6;
        TestHost.Tap("UIManager", "SetStoreType_DailyDungeon");
        Assert.Equal(UIManager.eStoreType.WeekDay, UIManager.Instance.m_StoreType);
        DayOfWeek today = DateTime.Now.DayOfWeek;
        // Sunday opens group 3, odd weekdays open group 1 and even weekdays open group 2. For
        // example, Wednesday is (int) 3, which is odd, so the group is 1; Saturday is 6, so the
        // group is 2.
        int open = today == DayOfWeek.Sunday ? 3 : (int)today % 2 == 1 ? 1 : 2;
        Assert.Contains("> " + TableInfoManager.m_StageInfoTable.GetWeekDungeonName(open), TestHost.Screen());
        // open % 3 + 1 maps 1→2, 2→3 and 3→1, so this always taps a closed dungeon. The next
        // assertion checks that the map start stayed at the open group's (open - 1) * 2, for
        // example 2 for group 2.
        TestHost.Tap("DailyDungeon", "OnClickDungeon", (open % 3 + 1).ToString());
        Assert.Equal((open - 1) * 2, CurrentStage.m_iMapStart);
        TestHost.Tap("UIManager", "UI_GameStart3");
        // One second of engine time lets the started game build its first round before
        // WeekDayGroup is read.
        EngineHost.Run(1f);
        Assert.Equal(open, GameManager.Instance.m_cGameMode.m_CurRound.WeekDayGroup);
    }

    // OpenShop on a locked stage shows its unlock condition and no start.
    [Fact]
    public void LockedStageShowsItsUnlockCondition()
    {
        Lobby();
        // Stage 23 is locked, so its unlock condition is shown and start is disabled; picking
        // stage 0 afterwards must clear both again.
        TestHost.Tap("Lobby_WorldMap", "OnClickStage", "23");
        Assert.Contains("labelLockStageInfo: Clear world 3 stage 3 first", TestHost.Screen());
        Assert.False(StartButton.isEnabled);
        TestHost.Tap("Lobby_WorldMap", "OnClickStage", "0");
        Assert.DoesNotContain("labelLockStageInfo", TestHost.Screen());
        Assert.True(StartButton.isEnabled);
    }

    // A cash shop tab lists its rows of the shop table.
    [Fact]
    public void CashShopTabsListTheirRows()
    {
        Lobby();
        TestHost.Tap("UIManager", "OpenCashShop_Money");
        string list = UIManager.Instance.m_CashStore.m_ListLabel.text;
        Assert.Contains("1,000 Gold x1000 : 10", list);
        // The Money tab text has two lines when split on newlines.
        Assert.Equal(2, list.Split('\n').Length);
    }

    // The complete popup closes by itself; the gold-shop notice opens the shop of what is lacking.
    [Fact]
    public void CompletePopupAndGoldShopNotice()
    {
        Lobby();
        // The popup shows the word with the alert icon and is gone after 2.5 seconds of engine
        // time with no tap.
        TestHost.Tap("UIManager", "OpenCompletePopUp", "Saved", "false");
        string s = TestHost.Screen();
        Assert.Contains("Word: Saved", s);
        Assert.Contains("AlertIcon", s);
        EngineHost.Run(2.5f);
        Assert.DoesNotContain("Word:", TestHost.Screen());

        // Lacking "Cash" gives the gem message with the check icon and lists the gem row of the
        // shop.
        TestHost.Tap("UIManager", "Open_GoldShop", "Cash");
        s = TestHost.Screen();
        Assert.Contains("Word: Not enough gems.", s);
        Assert.Contains("CheckIcon", s);
        Assert.Contains("100 Gems x100", s);
    }

    // The exit popup: cancel unpauses and runs its callback once; OK quits.
    [Fact]
    public void ExitPopupCancelsOrQuits()
    {
        Lobby();
        int closed = 0;
        // Paused first, so the assertion after cancel shows that cancel unpaused the game.
        TimeScaleManager.Instance.IsGamePause = true;
        UIManager.Instance.Exit_Game(() => ++closed);
        Assert.Contains("Text: Quit the game?", TestHost.Screen());
        TestHost.Tap("EXIT_Popup", "OnCancel");
        Assert.False(TimeScaleManager.Instance.IsGamePause);
        Assert.Equal(1, closed);
        Assert.DoesNotContain("EXIT_Popup", TestHost.Screen());

        // No callback this time: cancel leaves the counter at 1 and does not request a quit.
        UIManager.Instance.Exit_Game();
        TestHost.Tap("EXIT_Popup", "OnCancel");
        Assert.Equal(1, closed);
        Assert.False(EngineHost.QuitRequested);

        // Esc in the lobby with no screen open brings up the exit popup once a frame has run, and
        // its OK requests the quit.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        TestHost.Tap("EXIT_Popup", "OnOk");
        Assert.True(EngineHost.QuitRequested);
    }

    // Esc closes the screen opened last, then the one below it; closing all screens but the last, then all.
    [Fact]
    public void EscClosesTheTopScreen()
    {
        Lobby();
        TestHost.Tap("UIManager", "OpenCashShop_Cash");
        TestHost.Tap("UIManager", "UISet_ArtifactStore");
        Assert.Contains("ArtifactTab", TestHost.Screen());
        // The first Esc closes only the artifact store's UISkillStore and leaves the cash store
        // under it open.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        string s = TestHost.Screen();
        Assert.DoesNotContain("UISkillStore", s);
        Assert.Contains("CashStore", s);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        s = TestHost.Screen();
        Assert.DoesNotContain("CashStore", s);
        // The Esc that closes the last screen does not also open the exit popup.
        Assert.DoesNotContain("EXIT_Popup", s);

        string[] panels = { "PanelShopItem", "PanelFriend", "PanelMission", "PanelCharacter" };
        foreach (string button in new[] { "OnSkillDrawButtonClick", "OnFriendButtonClick", "OnMissionButtonClick", "OnCharacterButtonClick" })
            TestHost.Tap("UIManager", button);
        // FromOptionBackToLobby closes the first three panels but leaves PanelCharacter, the last
        // opened; BackToLobby then closes every panel.
        TestHost.Tap("UIManager", "FromOptionBackToLobby");
        s = TestHost.Screen();
        Assert.All(panels[..3], p => Assert.DoesNotContain(p + "Close", s));
        Assert.Contains("PanelCharacterClose", s);
        TestHost.Tap("UIManager", "BackToLobby");
        Assert.All(panels, p => Assert.DoesNotContain(p + "Close", TestHost.Screen()));
    }

    // A watched free-gem ad grants gems and starts the cooldown; a skipped one grants nothing; five a day.
    [Fact]
    public void FreeGemAdAndItsCooldown()
    {
        Lobby();
        // The variable makes the ad report Skipped, and the finally clears it even if a tap
        // throws, so later taps get a watched ad.
        Environment.SetEnvironmentVariable("UNITY_ADS_RESULT", "Skipped");
        try
        {
            TestHost.Tap("CashStore", "OnClickFreeGem");
            TestHost.Tap("Popup", "OnOk");
        }
        finally { Environment.SetEnvironmentVariable("UNITY_ADS_RESULT", null); }
        Assert.Contains("Cash: 0", TestHost.Screen());

        TestHost.Tap("CashStore", "OnClickFreeGem");
        // A watched ad shows the five remaining for the day, and OK grants 5 cash.
        Assert.Contains("(5 left today)", TestHost.Screen());
        TestHost.Tap("Popup", "OnOk");
        Assert.Contains("Cash: 5", TestHost.Screen());

        TestHost.Tap("CashStore", "OnClickFreeGem");
        // Straight after a watched ad the 30:00 cooldown blocks the next one, with only an OK
        // button, and the cash stays at 5.
        Assert.Contains("Text: No ad is available now. 30:00", TestHost.Screen());
        Assert.False(UIManager.Instance.m_Popup.m_CancelButton.activeSelf);
        TestHost.Tap("Popup", "OnOk");
        Assert.Contains("Cash: 5", TestHost.Screen());

        // Five ads used and the cooldown pushed into the past still give no ad, so the daily count
        // blocks on its own.
        PlayerInfo.Instance.m_howManyTimeGettingFreeGem = 5;
        PlayerInfo.Instance.m_timeTobeAbleToGetFreeGem = DateTime.MinValue;
        TestHost.Tap("CashStore", "OnClickFreeGem");
        Assert.Contains("Text: No ad is available now.", TestHost.Screen());
    }

    // The achievements sign in to the platform first and keep that login type.
    [Fact]
    public void AchievementsSignInFirst()
    {
        Lobby();
        // The user is not signed in beforehand, so the tap itself signs in and records GooglePlay
        // as the login type.
        Assert.False(Social.localUser.authenticated);
        TestHost.Tap("UIManager", "OpenGoogleAchievement");
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(GameData.eLoginType.GooglePlay, PlayerInfo.Instance.m_authType);
    }

    // CheatMode asks first; OK grants materials, cash and exp and hides the cheat button.
    [Fact]
    public void CheatModeAsksThenGrants()
    {
        Lobby();
        TestHost.Tap("UIManager", "CheatMode");
        // Cancelling the prompt grants nothing; the second prompt names the 999999 cash amount
        // before OK grants it and hides the cheat button.
        TestHost.Tap("Popup", "OnCancel");
        Assert.Contains("Cash: 0", TestHost.Screen());
        TestHost.Tap("UIManager", "CheatMode");
        Assert.Contains("캐시 999999", TestHost.Screen());
        TestHost.Tap("Popup", "OnOk");
        string s = TestHost.Screen();
        Assert.Contains("Cash: 999999", s);
        Assert.DoesNotContain("cheatButton", s);
        // Every material in the item table's material list must come to 500.
        foreach (int id in TableInfoManager.m_ItemInfoTable.m_MaterialList)
            Assert.Equal(500, PlayerInfo.Instance.GetMaterial(id).nCount);
    }

    // The day's attendance reward shows once and goes to the mailbox; then the notices follow.
    [Fact]
    public void AttendancePopupShowsOncePerDay()
    {
        Lobby();
        // Day 2 with 5 days remaining shows that day's reward and puts one message in the mailbox;
        // closing leads on to the special popup.
        PlayerInfo.Instance.m_AttendCount = 2;
        PlayerInfo.Instance.m_AttendRemainDays = 5;
        TestHost.Tap("UIManager", "SetAttendCheck");
        string s = TestHost.Screen();
        Assert.Contains("Day: 2", s);
        Assert.Contains("Reward: Stamina x20", s);
        Assert.Contains("RemainDays: 5", s);
        Assert.Contains("MessageCount: 1", s);
        TestHost.Tap("AttendCheck", "OnClickClose");
        Assert.Contains("SpecialPopup", TestHost.Screen());
        TestHost.Tap("SpecialPopupClose", "OnClick");
        // A second check on the same day skips the attendance popup and goes straight to the
        // special popup.
        TestHost.Tap("UIManager", "SetAttendCheck");
        s = TestHost.Screen();
        Assert.DoesNotContain("AttendCheck", s);
        Assert.Contains("SpecialPopup", s);
    }

    // No attendance to show: no days, or a day beyond the reward sheet.
    [Theory]
    [InlineData(0)]
    [InlineData(8)]
    public void NoAttendanceLeadsToTheNotices(int days)
    {
        Lobby();
        PlayerInfo.Instance.m_AttendCount = days;
        TestHost.Tap("UIManager", "SetAttendCheck");
        string s = TestHost.Screen();
        Assert.DoesNotContain("AttendCheck", s);
        Assert.Contains("SpecialPopup", s);
        Assert.Contains("MessageCount: 0", s);
    }

    // The lobby's labels follow AddMoney, AddCash and stamina and ticket changes; its music plays.
    [Fact]
    public void LobbyLabelsFollowTheAccount()
    {
        Lobby();
        // The lobby music clip is checked by name.
        Assert.Equal("title.old", BGMManager.Instance.m_BGMAudioSource.clip.name);
        PlayerInfo info = PlayerInfo.Instance;
        info.AddMoney(1500);
        info.AddCash(30);
        info.AddStamina(-10);
        info.ConsumeSurvivalTicket();
        string s = TestHost.Screen();
        Assert.Contains("Money: 1500", s);
        Assert.Contains("Cash: 30", s);
        Assert.Contains("Stamina: 90/100", s);
        Assert.Contains("SurvivalTicket: 9/10", s);
        // PayMoney returns true when the balance covers the price and lowers Money from 1500 to
        // 1000.
        Assert.True(info.PayMoney(500));
        Assert.Contains("Money: 1000", TestHost.Screen());

        // After a restart the money and cash read the same, so these changes outlive the restart.
        TestHost.Restart();
        TestHost.ToLobby();
        s = TestHost.Screen();
        Assert.Contains("Money: 1000", s);
        Assert.Contains("Cash: 30", s);
    }
}
