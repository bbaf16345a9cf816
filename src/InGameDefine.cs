/// <summary>
/// The in-game types shared by the game manager, the game modes, the enemies and the UI.
/// </summary>
public static class InGameDefine
{
    public enum eGameState
    {
        RoundReady,
        Run,
        FeverTimeRun,
        MonsterCutIn,
        Revival,
        GameEnd,
    }

    /// <summary>
    /// The side a skill input is aimed at.
    /// </summary>
    public enum eDirection
    {
        Left,
        Right,
    }

    /// <summary>
    /// What dealt the damage that a damage number shows.
    /// </summary>
    public enum eDamageSource
    {
        NormalAttack,
        Skill,
        Enemy,
    }

    /// <summary>
    /// Names are the type strings of the MatchEnemyToStage sheet. Normal comes first: an empty type
    /// keeps the default.
    /// </summary>
    public enum eEnemyType
    {
        Normal,
        Colour,
        Brawler,
        Boss,
    }

    /// <summary>
    /// What a spawned enemy carries: its type, the money it gives on a kill and whether it drops an
    /// item (cleared once the drop is given).
    /// </summary>
    public class EnemyMakingData
    {
        public bool bHasDropItem;
        public eEnemyType eType;
        public int nAddMoney;
    }
}
