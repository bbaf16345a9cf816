/// <summary>
/// Ids of the sheets the tables load. Each id names its export in the sheet folder:
/// &lt;id&gt;.csv, or &lt;id&gt;.json when GameDefine.IsTableEncodedAsJson is set.
/// </summary>
public class DataGID
{
    public enum GoogleID
    {
        Achievement,
        Attend,
        CharacterPrice,
        Config,
        Coupon,
        LevelInfo,
        Localization,
        MatchEnemyToStage,
        NewSkill,
        Ranking,
        RestricName,
        Shop,
        Stage,
        Survival,
        WeekDay,
        DailyMission,

        // item database
        Item,
        Ability,
        CharacterSkill,
        CharacterEquip,
        CharacterStatus,
        CharacterGradeUpEffect,
        NormalAttack,
        Equip,
        WhatNeedToEnchant,
        WhatNeedToEvolve,
        WhatNeedToTranscend,
        WhatNeedToPromote,
    }
}
