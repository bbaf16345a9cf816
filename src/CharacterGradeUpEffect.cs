/// <summary>
/// Row of the CharacterGradeUpEffect sheet: the percents that the character's grade (plus
/// transcendence) adds to its summed stats.
/// </summary>
public class CharacterGradeUpEffect
{
    public int itemID;
    public int grade;
    public int atkPer;
    public int defPer;
    public int hpPer;

    public CharacterStatus AdjustStatGradeUpEffect(CharacterStatus a_Stat)
    {
        a_Stat.atk += a_Stat.atk * atkPer / 100;
        a_Stat.def += a_Stat.def * defPer / 100;
        a_Stat.hp += a_Stat.hp * hpPer / 100;
        return a_Stat;
    }
}
