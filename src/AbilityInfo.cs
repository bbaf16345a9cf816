/// <summary>
/// Row of the Ability sheet: a skill effect kind (NewSkill.SE_n_Kind) and the stat it adds to, a
/// field name of CharacterStatus or GameData.OtherStatus.
/// </summary>
public class AbilityInfo
{
    public int kind;
    public string stat;
}
