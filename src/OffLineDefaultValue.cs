/// <summary>
/// The values a new player starts with before the server has said anything.
/// </summary>
public static class OffLineDefaultValue
{
    public const string NickName = "Guest";

    // Stamina regenerates up to this value, the same as PlayerInfo.m_StaminaMax.
    public const int Stamina = 100;

    // The same as PlayerInfo.m_SurvivalTicketMax.
    public const int SurvivalTicket = 10;

    // Refilled each day.
    public const int DailyDungeonTicket = 3;

    // The first UIDs handed out for characters, skills and equips.
    public const int nCharacterUID = 1;
    public const int nSkillUID = 1;
    public const int nEquipUID = 1;
}
