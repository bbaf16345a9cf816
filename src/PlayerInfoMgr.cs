using System;
using Packet;
using Serialization;
using UnityEngine;

/// <summary>
/// The player's account against the game server: login, the paid revival and the platform sign-in.
/// </summary>
public class PlayerInfoMgr
{
    static PlayerInfoMgr _instance;
    public static PlayerInfoMgr Instance
    {
        get
        {
            if (_instance == null)
                _instance = new PlayerInfoMgr();
            return _instance;
        }
    }

    // Revivals bought in the game that is running; GameManager's price rises with each.
    object m_ContinueGameMode;
    int m_nContinueCount;

    /// <summary>
    /// Needs the tables. The local record (or, for a new player, the default unit) goes to the
    /// server with the login; the account the server answers with becomes PlayerInfo's, and the
    /// callback gets (packet, true). A refused login calls back (packet, false).
    /// </summary>
    public void Login(string a_strID, string a_strPW, Action<PacketResult, bool> a_fpCallback)
    {
        PlayerInfo info = PlayerInfo.Instance;

        // The loaded record only holds the lists; the maps are built once, now that the tables are there.
        if (!info.m_bDidAfterDeserialized)
        {
            if (info.liUnit.Count > 0)
                info.OnAfterDeserialize();
            else
            {
                info.MakeDefaultUnitData();
                // From now on every Save rebuilds the lists from the maps.
                info.m_bDidAfterDeserialized = true;
            }
        }
        info.OnBeforeSerialize();
        string strData = UnitySerializer.JSONSerialize(info);

        ServerManager.Network.Login(a_strID, a_strPW, strData, (p) =>
        {
            LoginResult result = p as LoginResult;
            if (p.ERROR != 0 || result == null)
            {
                info.m_bIsLogined = false;
                a_fpCallback(p, false);
                return;
            }

            Debug.Log("login: account " + result.userid + " (" + result.loginID + ")");
            info.m_PlayerID = result.userid;
            info.m_LoginID = result.loginID;
            info.m_LoginPW = result.loginPW;

            if (result.characters != null && result.characters.Length > 0)
                info.SyncCharacterData(result.characters, result.skills, result.equips, result.nowCharacterUID);
            else
                info.AdjustNowUnit();
            info.SyncGameEventInfo(result.events ?? new Packet.GameEventInfo[0]);
            if (result.missions != null)
                info.SyncMissionInfo(result.missions);
            info.m_AttendCount = result.attendCount;
            info.m_AttendRemainDays = result.attendRemainDays;

            info.m_bIsLogined = true;

            if (info.m_firstAccessDay == DateTime.MinValue)
                info.m_firstAccessDay = DateTime.Now;
            info.ProcessTimeChange();
            // The day is checked against the last login, so this one is recorded after the check.
            info.m_LastLoginDate = DateTime.Now;
            info.Save();
            // The lobby's marks were set before the account's heroes were known.
            UI_OPMainLobby_Character.Instance.SendCheckCountInfo(false);

            a_fpCallback(p, true);
        });
    }

    /// <summary>
    /// Asks the server for a revival in the running game. It is paid in cash at the price that
    /// GameManager quotes (config continuePrice, plus continuePriceIncrement for each revival
    /// already bought in this game), or free when an ad was watched; the server refuses it when the
    /// account does not hold the price. GameManager pays on success.
    /// </summary>
    public void ContinueGame(Action<PacketResult, bool> a_fpCallback)
    {
        GameManager game = GameManager.Instance;
        if (!ReferenceEquals(m_ContinueGameMode, game.m_cGameMode))
        {
            m_ContinueGameMode = game.m_cGameMode;
            m_nContinueCount = 0;
        }

        int nPrice = 0;
        if (!game.m_bAdRevival)
        {
            nPrice = (int)TableInfoManager.m_ConfigTable.GetConfigData("continuePrice")
                + m_nContinueCount * (int)TableInfoManager.m_ConfigTable.GetConfigData("continuePriceIncrement");
        }

        ServerManager.Network.ContinueGame(PlayerInfo.Instance.m_PlayerID, nPrice, (p) =>
        {
            bool success = p.ERROR == 0;
            if (success)
                ++m_nContinueCount;
            a_fpCallback(p, success);
        });
    }

    /// <summary>
    /// Signs in to the phone's game platform (Google Play Games through Social).
    /// </summary>
    public void LoginPlatform(Action<bool> a_fpCallback)
    {
        if (Social.localUser.authenticated)
        {
            a_fpCallback(true);
            return;
        }

        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("platform sign-in " + (success ? "succeeded: " + Social.localUser.userName : "failed"));
            a_fpCallback(success);
        });
    }
}
