namespace Packet
{
    /// <summary>
    /// The answer to a login: the account (userid and the login ID and password to use next time),
    /// its units, the running game events and the day's missions (null when the server hands none out).
    /// </summary>
    public class LoginResult : PacketResult
    {
        public int userid;
        public string loginID;
        public string loginPW;
        public int nowCharacterUID;
        public ServerCharacter[] characters;
        public ServerSkill[] skills;
        public ServerEquipment[] equips;
        public GameEventInfo[] events;
        public MissionInfo[] missions;
    }
}
