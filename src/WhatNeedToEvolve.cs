/// <summary>
/// Row of the WhatNeedToEvolve sheet: the cost of raising the character to the grade.
/// </summary>
public class WhatNeedToEvolve
{
    public int itemID;
    public int grade;
    public int needItemID;
    public int countValue;
}
