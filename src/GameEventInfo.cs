using System;

/// <summary>
/// A game event the server sent, valid from its start up to its end.
/// </summary>
public class GameEventInfo
{
    public eGameEventType type;
    public DateTime startDate;
    public DateTime endDate;

    public GameEventInfo(Packet.GameEventInfo a_Packet)
    {
        type = (eGameEventType)a_Packet.type;
        startDate = a_Packet.startDate;
        endDate = a_Packet.endDate;
    }

    public bool isValid()
    {
        DateTime now = DateTime.Now;
        return startDate <= now && now < endDate;
    }
}
