/// <summary>
/// Row of the WhatNeedToPromote sheet, shared by every item of the itemType: the cost of promoting
/// an equipment to the grade.
/// </summary>
public class WhatNeedToPromote
{
    public string itemType;
    public int grade;
    public int needItemID;
    public int countValue;
}
