/// <summary>
/// Row of the NormalAttack sheet: one hit of the character's normal attack combo.
/// </summary>
public class NormalAttackInfo
{
    public int itemID;
    public int comboIndex;
    public string aniName;      // animation played for the hit
    public float damageRate;    // 1 = the character's atk
}
