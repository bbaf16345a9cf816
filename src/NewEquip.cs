/// <summary>
/// Row of the Equip sheet: an equipment at a grade, with its stats at enchant level 0, what each
/// enchant level adds (AtkUp, DefUp, HpUp) and up to five skills it carries.
/// </summary>
public class NewEquip
{
    public int itemID;
    public int grade;

    public int Atk;
    public int Def;
    public int Hp;
    public float Dodge;
    public float CriDamage;
    public float CriProbability;
    public float DmgReduce;

    public int AtkUp;
    public int DefUp;
    public int HpUp;

    public int Skill_ID_1;
    public int Skill_LEVEL_1;
    public int Skill_ID_2;
    public int Skill_LEVEL_2;
    public int Skill_ID_3;
    public int Skill_LEVEL_3;
    public int Skill_ID_4;
    public int Skill_LEVEL_4;
    public int Skill_ID_5;
    public int Skill_LEVEL_5;

    /// <summary>
    /// A copy of the row with the stats of the enchant level.
    /// </summary>
    public NewEquip AtEnchantLevel(int a_nLevel)
    {
        NewEquip equip = (NewEquip)MemberwiseClone();
        equip.Atk += AtkUp * a_nLevel;
        equip.Def += DefUp * a_nLevel;
        equip.Hp += HpUp * a_nLevel;
        return equip;
    }
}
