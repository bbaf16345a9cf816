/// <summary>
/// Row of the NormalAttack sheet: one hit of the character's normal attack combo.
/// </summary>
public class NormalAttackInfo
{
    public int itemID;
    public int comboIndex;
}
