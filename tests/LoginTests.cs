/*
 * Checks login, saving and the in-process game server: first and later runs, forced syncs, refused
 * logins, notifications, stamina refilled while away, missions, achievements and server events.
 * GameServer.Local holds the accounts, events and daily missions the game talks to. Tests edit it
 * directly between TestHost.Restart calls to play the server's part. PlayerInfo.Instance is read
 * through Info on each use, and rewards arrive in its LocalMessageList, which HasMessage searches.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Services;
using UnityEngine;
using Xunit;

public class LoginTests
{
    /// <summary>
    /// Read on every access, so after a Restart this follows the new PlayerInfo.
    /// </summary>
    static PlayerInfo Info { get { return PlayerInfo.Instance; } }

    /// <summary>
    /// A message matches only if both its item id and its amount agree.
    /// </summary>
    static bool HasMessage(int itemID, int amount)
    {
        return Info.LocalMessageList.localMessage.Any(m => m.itemID == itemID && m.amount == amount);
    }

    // A new player taps through the title to the lobby and is logged in with the default hero.
    [Fact]
    public void NewPlayerIsLoggedInWithTheDefaultHero()
    {
        TestHost.Boot();
        TestHost.ToLobby();

        // Single throws unless exactly one account exists, so the first login must have created
        // one.
        GameServer.Account account = GameServer.Local.Accounts.Single();
        Assert.True(Info.m_bIsLogined);
        Assert.Equal(account.USER_ID, Info.m_PlayerID);
        Assert.Equal(1001, Info.m_NowCharacter.nItemId);
        // The server copy of the save must already include the selected hero.
        Assert.Contains("\"m_nNowSelCharacterUID\"", account.DATA);
        Assert.Equal((1, 6), (Info.m_AttendCount, Info.m_AttendRemainDays));
        Assert.DoesNotContain("LiUnit error", TestHost.Screen());
    }

    // A second run loads the same account, hero, wallet, materials and mailbox; the lobby shows the mail count and the upgrade mark.
    [Fact]
    public void SecondRunLoadsTheSameHeroAndWallet()
    {
        TestHost.Boot();
        TestHost.ToLobby();
        // Adding 500 of every material listed in the item table is what lets the lobby show the
        // upgrade mark after the restart.
        foreach (int id in TableInfoManager.m_ItemInfoTable.m_MaterialList)
            Info.AddMeterialItem(id, 500);
        Info.AddCash(30);
        Info.AddMoney(70);
        Info.SendLocalMessage(GameData.eLocalMessageType.CustomerService, 0, 1);
        int player = Info.m_PlayerID, hero = Info.m_nNowSelCharacterUID;

        TestHost.Restart();
        TestHost.ToLobby();

        Assert.True(Info.m_bIsLogined);
        Assert.Equal(player, Info.m_PlayerID);
        Assert.Equal(hero, Info.m_NowCharacter.nUID);
        Assert.Equal(30, Info.m_Cash);
        Assert.Equal(70, Info.m_Money);
        Assert.Contains("MessageCount: 1", TestHost.Screen());
        Assert.Contains("UpgradeMark", TestHost.Screen());
        // Still one account, so the second run logged into the existing one instead of creating
        // another.
        Assert.Single(GameServer.Local.Accounts);
    }

    // A forced sync reaches the server, and its answer (a platform's other account) is loaded; back in the lobby from the title, one GameManager quits.
    [Fact]
    public void ForceServerSyncReachesTheServerAndItsAnswerIsApplied()
    {
        TestHost.Boot();
        TestHost.ToLobby();
        Info.AddCash(40);
        Info.Save(GameData.eSaveType.ForceServerSync);
        string save = GameServer.Local.Accounts[0].DATA;
        // The server's stored JSON is parsed to show that the forced sync wrote the 40 cash.
        Assert.Equal(40, (long)JObject.Parse(save)["m_Cash"]);

        // Before Authenticate, the local user's id is still "0"; afterwards it is the env id or
        // "1000", which the added account is given as its platform id.
        Social.localUser.Authenticate(null);
        GameServer.Local.Accounts.Add(new GameServer.Account { USER_ID = 9, LoginID = "old", PLATFORM_ID = Social.localUser.id, DATA = save });
        // Locally the cash is now 45, but the sync answers with account 9's save, so 40 and player
        // 9 must come back.
        Info.AddCash(5);
        Info.Save(GameData.eSaveType.ForceServerSync);

        Assert.Equal(9, Info.m_PlayerID);
        Assert.Equal(40, Info.m_Cash);
        // Confirming the popup returns to the title, where SplashManager exists again.
        TestHost.Tap("Popup", "OnOk");
        Assert.NotNull(GameObject.Find("SplashManager"));

        TestHost.ToLobby();
        StringWriter log = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(log);
        try { EngineHost.Quit(); }
        finally { Console.SetOut(old); }
        // Exactly one captured line may contain "Application Quit" after the trip back through the
        // title.
        Assert.Single(log.ToString().Split('\n'), line => line.Contains("Application Quit"));
    }

    // A refused login (wrong password) goes back to the title.
    [Fact]
    public void RefusedLoginGoesBackToTheTitle()
    {
        TestHost.Boot();
        TestHost.ToLobby();
        // Changing the stored password makes the next login fail.
        GameServer.Local.Accounts[0].Password = "changed";

        TestHost.Restart();
        TestHost.ToLobby();

        Assert.False(Info.m_bIsLogined);
        Assert.NotNull(GameObject.Find("SplashManager"));
        // The lobby's UIManager must not exist when the login is refused.
        Assert.Null(GameObject.Find("UIManager"));
    }

    // Pause and quit schedule the reminders; a received one sends its message, one not yet due does not.
    [Fact]
    public void PauseAndQuitScheduleNotificationsAndAReceivedOneSendsItsMessage()
    {
        TestHost.Boot();
        TestHost.ToLobby();
        Info.m_Stamina = 50;
        // Stamina and the first access day are set before the pause, so the scheduled reminders
        // depend on them.
        Info.m_firstAccessDay = DateTime.Now.AddDays(-2);
        StringWriter log = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(log);
        try
        {
            EngineHost.Pause(true);
            Assert.Contains("notification 1 scheduled", log.ToString());
            Assert.Contains("notification 3 scheduled in 10 s", log.ToString());
            Assert.Contains("notification 5 scheduled in 10800 s", log.ToString());

            // Eleven simulated seconds pass the 10 s reminder but not the 10800 s one, so only the
            // first's message (1100 x 1) arrives.
            EngineHost.Run(11f);
            Assert.True(Info.gotStomjinEvent);
            Assert.True(HasMessage(1100, 1));
            Assert.False(HasMessage(50, 10000));

            // The log is cleared so that the checks below see only what Quit writes.
            log.GetStringBuilder().Clear();
            EngineHost.Quit();
        }
        finally { Console.SetOut(old); }
        Assert.Contains("notification 1 scheduled", log.ToString());
        Assert.DoesNotContain("notification 3 scheduled", log.ToString());
        // Quitting also saved to the server, which still holds the 50 stamina.
        Assert.Equal(50, (int)JObject.Parse(GameServer.Local.Accounts[0].DATA)["m_Stamina"]);
    }

    // At login the stamina refilled while away is given once, for the whole time away.
    [Fact]
    public void StaminaRefilledWhileAwayIsGivenOnce()
    {
        TestHost.Boot();
        TestHost.ToLobby();
        Info.m_Stamina = 0;
        // The gen time is set 26 x 300 + 10 = 7810 s back, and the login processing must turn that
        // into exactly 26 stamina.
        Info.m_StaminaGenTime = DateTime.Now.AddSeconds(-(26 * 300 + 10));
        Info.ProcessTimeChange();
        Assert.Equal(26, Info.m_Stamina);
        // A second call must add nothing, so the time away is counted only once.
        Info.ProcessTimeChange();
        Assert.Equal(26, Info.m_Stamina);
    }

    // The app's version reads the same on a phone whose numbers take a decimal comma.
    [Fact]
    public void ClientVersionReadsTheSameWithADecimalComma()
    {
        CultureInfo old = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma; the old culture is restored in finally so other
        // tests parse as before.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // The getter must give 1.0 even right after 0 is assigned.
            GameInfo.ClientVersion = 0f;
            Assert.Equal(1.0f, GameInfo.ClientVersion);
        }
        finally { CultureInfo.CurrentCulture = old; }
    }

    /// <summary>
    /// Without an ad revival, ContinueGame needs its price: it fails with no cash, succeeds after
    /// 10 cash is added and synced, then fails again once that cash is spent. ok starts as null, so
    /// the first Assert.False also fails if the callback never runs.
    /// </summary>
    [Fact]
    public void ContinueGameIsRefusedWithoutThePrice()
    {
        TestHost.Boot();
        TestHost.ToLobby();
        GameManager.Instance.m_bAdRevival = false;
        bool? ok = null;
        PlayerInfoMgr.Instance.ContinueGame((p, success) => ok = success);
        Assert.False(ok);

        Info.AddCash(10);
        Info.Save(GameData.eSaveType.ForceServerSync);
        PlayerInfoMgr.Instance.ContinueGame((p, success) => ok = success);
        Assert.True(ok);
        PlayerInfoMgr.Instance.ContinueGame((p, success) => ok = success);
        Assert.False(ok);
    }

    /// <summary>
    /// Mission 1 must not count a Survival try. Four Adventure tries stop at 3 with a single reward
    /// message (50 x 500). Two rounds of 10 Brawler kills bring KillBrawler to 20, put reward 5 in
    /// the taken list and send one message (51 x 10).
    /// </summary>
    [Fact]
    public void MissionsAndAchievementsCountToTheirTargetsAndRewardOnce()
    {
        TestHost.Boot();
        TestHost.ToLobby();
        GameManager.Instance.m_eGameMode = GameData.eGameMode.Survival;
        MissionManager.Instance.CheckOutGameMission(MissionManager.eMissionType2.Try, null);
        Assert.False(Info.m_MissionInfos.ContainsKey(1));

        GameManager.Instance.m_eGameMode = GameData.eGameMode.Adventure;
        for (int i = 0; i < 4; ++i)
            MissionManager.Instance.CheckOutGameMission(MissionManager.eMissionType2.Try, null);
        Assert.Equal(3, Info.m_MissionInfos[1]);
        Assert.Single(Info.LocalMessageList.localMessage, m => m.itemID == 50 && m.amount == 500);

        for (int i = 0; i < 2; ++i)
        {
            for (int k = 0; k < 10; ++k)
                AchieveManager.AddKillCount(InGameDefine.eEnemyType.Brawler);
            AchieveManager.AddAchievementStep(AchieveManager.eType.KillBrawler, AchieveManager.KillBrawler);
        }
        Assert.Equal(20, Info.m_AchievementInfos["KillBrawler"]);
        Assert.Contains(5, Info.m_Achievement_TakeRewardList);
        Assert.Single(Info.LocalMessageList.localMessage, m => m.itemID == 51 && m.amount == 10);
    }

    // The server's running events and the day's missions come with the login; only those missions count.
    [Fact]
    public void ServerEventsAndMissionsComeWithTheLogin()
    {
        TestHost.Boot();
        // This event spans from a day ago to a day ahead, so it is running at login; the server
        // also names mission 3 as the day's only mission.
        GameServer.Local.GameEvents.Add(new GameServer.GameEvent { type = (int)eGameEventType.MiniGameRewardUp,
            startDate = DateTime.Now.AddDays(-1), endDate = DateTime.Now.AddDays(1) });
        GameServer.Local.DailyMissions = new[] { 3 };
        try
        {
            TestHost.ToLobby();
            Assert.True(UIManager.Instance.MiniGameEventCheck(eGameEventType.MiniGameRewardUp));
            GameManager.Instance.m_eGameMode = GameData.eGameMode.Adventure;
            MissionManager.Instance.CheckOutGameMission(MissionManager.eMissionType2.Try, null);
            // Mission 1 is not among the day's missions, so an Adventure try leaves it uncounted.
            Assert.False(Info.m_MissionInfos.ContainsKey(1));

            // Once the event's end is moved to yesterday, the next login must no longer report it.
            GameServer.Local.GameEvents[0].endDate = DateTime.Now.AddDays(-1);
            TestHost.Restart();
            TestHost.ToLobby();
            Assert.False(UIManager.Instance.MiniGameEventCheck(eGameEventType.MiniGameRewardUp));
        }
        finally { MissionManager.Instance.SetMissionNum(null); }
    }
}
