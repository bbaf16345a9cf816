/// <summary>
/// Kinds of the server's timed events (Packet.GameEventInfo.type).
/// </summary>
public enum eGameEventType
{
    MiniGameRewardUp,
}
