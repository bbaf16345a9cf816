/// <summary>
/// Battle stats. Also the row of the CharacterStatus sheet: one row per character itemID and
/// level.
/// </summary>
public class CharacterStatus
{
    /// <summary>
    /// itemID and level together name the sheet row; ItemInfoTable files each row under its itemID,
    /// keyed by level.
    /// </summary>
    public int itemID;
    public int level;

    public int atk;
    public int def;
    public int hp;
    public float dodge;
    public float criDamage;
    public float criProbability;
    public float DmgReduce;
    public float atkSpeed;
    public float atkDistance;
    public float additionalDamage;
    public float additionalDamagePer;
    public float moveDistance;
    public float moveSpeed;

    /// <summary>
    /// Copying from a fresh instance sets every field to its default, itemID and level included. So
    /// a reset status no longer names any row.
    /// </summary>
    public void Reset()
    {
        Copy(new CharacterStatus());
    }

    /// <summary>
    /// Copies field by field, so later changes to a_Stat do not reach this object. A new field must
    /// be added here, in Add, and in the field list, or Reset and Copy will skip it. A null a_Stat
    /// throws NullReferenceException.
    /// </summary>
    public void Copy(CharacterStatus a_Stat)
    {
        itemID = a_Stat.itemID;
        level = a_Stat.level;
        atk = a_Stat.atk;
        def = a_Stat.def;
        hp = a_Stat.hp;
        dodge = a_Stat.dodge;
        criDamage = a_Stat.criDamage;
        criProbability = a_Stat.criProbability;
        DmgReduce = a_Stat.DmgReduce;
        atkSpeed = a_Stat.atkSpeed;
        atkDistance = a_Stat.atkDistance;
        additionalDamage = a_Stat.additionalDamage;
        additionalDamagePer = a_Stat.additionalDamagePer;
        moveDistance = a_Stat.moveDistance;
        moveSpeed = a_Stat.moveSpeed;
    }

    /// <summary>
    /// Adds the other's stats; itemID and level stay.
    /// </summary>
    public void Add(CharacterStatus a_Stat)
    {
        // Each sum is a plain +=, with no clamping. For example, atk 10 plus a bonus atk 5 gives
        // 15, and dodge 0.1 plus 0.05 gives 0.15.
        atk += a_Stat.atk;
        def += a_Stat.def;
        hp += a_Stat.hp;
        dodge += a_Stat.dodge;
        criDamage += a_Stat.criDamage;
        criProbability += a_Stat.criProbability;
        DmgReduce += a_Stat.DmgReduce;
        atkSpeed += a_Stat.atkSpeed;
        atkDistance += a_Stat.atkDistance;
        additionalDamage += a_Stat.additionalDamage;
        additionalDamagePer += a_Stat.additionalDamagePer;
        moveDistance += a_Stat.moveDistance;
        moveSpeed += a_Stat.moveSpeed;
    }
}
