using System;

/// <summary>
/// A stack of one booster (instant) item in the player's inventory; PlayerInfo.AddBoosterItem adds
/// to the amount of the stack with the same instantItemID.
/// </summary>
[Serializable]
public class BoosterItemInfo
{
    public int instantItemID;
    public int amount;

    public BoosterItemInfo()
    {
    }

    public BoosterItemInfo(int a_nInstantItemID, int a_nAmount)
    {
        instantItemID = a_nInstantItemID;
        amount = a_nAmount;
    }
}
