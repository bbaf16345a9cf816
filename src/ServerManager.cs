using System;

/// <summary>
/// Where the game server is. The address is a setting (env GAME_SERVER_ADDRESS, default this
/// machine); Network is the one client that talks to it.
/// </summary>
public static class ServerManager
{
    public static string m_strServerAddress = GetDefaultAddress();

    static NetworkClient m_Network;
    public static NetworkClient Network
    {
        get
        {
            if (m_Network == null)
                m_Network = new NetworkClient(m_strServerAddress);
            return m_Network;
        }
    }

    static string GetDefaultAddress()
    {
        string env = Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS");
        return string.IsNullOrEmpty(env) ? "127.0.0.1" : env;
    }
}
