/// <summary>
/// Row of the WhatNeedToEnchant sheet, shared by every item of the itemType. Equipment: the cost
/// of enchanting an item of the grade to the level. Skill (grade empty): the cost of enchanting it
/// at the level.
/// </summary>
public class WhatNeedToEnchant
{
    public string itemType;
    public int grade;
    public int level;
    public int needItemID;
    public int countValue;
}
