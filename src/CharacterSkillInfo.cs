/// <summary>
/// Row of the CharacterSkill sheet: a skill of the character, in slot order.
/// </summary>
public class CharacterSkillInfo
{
    public int itemID;
    public int skill_ItemID;
}
