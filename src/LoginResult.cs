namespace Packet
{
    /// <summary>
    /// The answer to a login: the account (userid and the login ID and password to use next time),
    /// its units, the running game events, the day's missions (null when the server hands none out) and
    /// its attendance (the days attended and the days left of the attend sheet).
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
        public int attendCount;
        public int attendRemainDays;
    }
}
