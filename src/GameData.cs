using System;

namespace GameData
{
    /// <summary>
    /// Equip slots of a character; the names are the classType strings of equipment items.
    /// </summary>
    public enum eEquipSlot
    {
        Glove,
        Head,
        Body,
        Belt,
        Pants,
        Shoes,
        Necklace,
        Ring,
    }

    public enum eGameMode
    {
        Adventure,
        Survival,
        DailyDungeon,
    }

    /// <summary>
    /// Names match the itemType strings of the Item sheet and the reward/price type strings of the
    /// other sheets.
    /// </summary>
    public enum eItemType
    {
        None,
        Character,
        Skill,
        Equipment,
        Material,
        Money,
        Cash,
        Stamina,
    }

    public enum eLocalMessageType
    {
        DailyMission,
        AttendReward,
        RetensionReward,
        Achievement,
        couponReward,
        CustomerService,
    }

    public enum eLoginType
    {
        Guest,
        GooglePlay,
    }

    // roundType of a stage row
    public enum eRound
    {
        Normal,
        Boss,
        Stream,
    }

    // roundEffectType of a stage row
    public enum eRoundEffect
    {
        None,
        Night,
    }

    public enum eSaveType
    {
        notServerSync,
        NormalServerSync,
        ForceServerSync,
    }

    [Serializable]
    public class ClearedStageInfo
    {
        public int stageID;
        public int starStatus;
        public int bestScore;
        public int clearCount;
        public int isPerfect;
    }
}
