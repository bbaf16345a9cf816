using System;
using LitJson;
using Packet;
using Services;
using UnityEngine;

/// <summary>
/// The game server's client (ServerManager.Network). Each request goes out as JSON and its answer
/// is read into the packet the request expects; the callback gets it with ERROR 0 on success. A
/// server that cannot be reached answers ERROR -1.
/// </summary>
public class NetworkClient
{
    string m_strAddress;

    public NetworkClient(string a_strAddress)
    {
        m_strAddress = a_strAddress;
    }

    // data: the player's save, kept by the server as the account's data.
    public void Login(string a_strID, string a_strPW, string a_strData, Action<PacketResult> a_fpCallback)
    {
        JsonData req = new JsonData();
        req["id"] = a_strID ?? string.Empty;
        req["pw"] = a_strPW ?? string.Empty;
        req["data"] = a_strData ?? string.Empty;
        Send<LoginResult>("login", req, a_fpCallback);
    }

    public void ContinueGame(int a_nUserID, int a_nPrice, Action<PacketResult> a_fpCallback)
    {
        JsonData req = new JsonData();
        req["userid"] = a_nUserID;
        req["price"] = a_nPrice;
        Send<PacketResult>("continue", req, a_fpCallback);
    }

    // strInfo: the player's save. The platform account signed in on this phone goes along ("0": none).
    public void Sync(string a_strInfo, Action<PacketResult> a_fpCallback)
    {
        JsonData req = new JsonData();
        req["platformId"] = Social.localUser.authenticated ? Social.localUser.id : "0";
        req["data"] = a_strInfo;
        Send<SyncResult>("sync", req, a_fpCallback);
    }

    void Send<T>(string a_strCommand, JsonData a_Request, Action<PacketResult> a_fpCallback) where T : PacketResult
    {
        PacketResult result;
        GameServer server = GameServer.Connect(m_strAddress);
        if (server == null)
        {
            result = new PacketResult();
            result.ERROR = -1;
            result.LOCALIZED_ERROR_MESSAGE = "Cannot connect to the game server (" + m_strAddress + ").";
        }
        else
        {
            result = JsonMapper.ToObject<T>(server.Handle(a_strCommand, a_Request.ToJson()));
        }

        if (result.ERROR != 0)
            Debug.LogWarning("server " + a_strCommand + " error " + result.ERROR + ": " + result.LOCALIZED_ERROR_MESSAGE);
        a_fpCallback(result);
    }
}
