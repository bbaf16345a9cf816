namespace GameData
{
    /// <summary>
    /// Skill effects that are not character stats: bonus percents on the money and exp a game
    /// gives.
    /// </summary>
    public class OtherStatus
    {
        public float moneyBonusPer;
        public float expBonusPer;

        public void Reset()
        {
            moneyBonusPer = 0;
            expBonusPer = 0;
        }

        public void Add(OtherStatus a_Other)
        {
            moneyBonusPer += a_Other.moneyBonusPer;
            expBonusPer += a_Other.expBonusPer;
        }
    }
}
