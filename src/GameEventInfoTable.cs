using System.Collections.Generic;

/// <summary>
/// The game events the server sent (PlayerInfo.SyncGameEventInfo), by type.
/// </summary>
public class GameEventInfoTable
{
    public Dictionary<eGameEventType, GameEventInfo> m_dicGameEvent = new Dictionary<eGameEventType, GameEventInfo>();
}
