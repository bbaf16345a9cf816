using System.Collections.Generic;

/// <summary>
/// The stage the player has picked and is playing: the mode, the map index within the difficulty
/// (m_iMapStart when picked, wave once the game has started) and the difficulty. The stage lists
/// and the cleared lists are those of the tables and of PlayerInfo.
/// </summary>
public static class CurrentStage
{
    public static GameData.eGameMode m_eGameMode = GameData.eGameMode.Adventure;
    public static int m_iMapStart;
    public static bool m_bIsHard;
    public static int wave;

    /// <summary>
    /// The normal stages; hard stage n is wave n + m_Stages.Count of the stage table.
    /// </summary>
    public static List<StageInfo_n> m_Stages
    {
        get { return TableInfoManager.m_StageInfoTable.m_Stages; }
    }

    /// <summary>
    /// The cleared stages of the current difficulty.
    /// </summary>
    public static List<GameData.ClearedStageInfo> m_ClearedStages
    {
        get
        {
            return m_bIsHard ? PlayerInfo.Instance.m_ClearedStages_Hard
                             : PlayerInfo.Instance.m_ClearedStages_Nomal;
        }
    }

    /// <summary>
    /// The index of the last stage of the current difficulty.
    /// </summary>
    public static int maxStageIndex
    {
        get
        {
            List<StageInfo_n> stages = m_bIsHard ? TableInfoManager.m_StageInfoTable.m_HardStages : m_Stages;
            return stages.Count - 1;
        }
    }

    /// <summary>
    /// The stars earned on the cleared stages of the current difficulty. A stage's starStatus has
    /// one bit per star (PlayerInfo.GetStarRewardStatus).
    /// </summary>
    public static int GetStarCount()
    {
        int nCount = 0;
        foreach (GameData.ClearedStageInfo info in m_ClearedStages)
        {
            for (int i = 0; i < 3; ++i)
            {
                if ((info.starStatus & (1 << i)) != 0)
                    nCount++;
            }
        }
        return nCount;
    }
}
