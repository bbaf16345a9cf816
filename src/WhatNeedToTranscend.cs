/// <summary>
/// Row of the WhatNeedToTranscend sheet: the cost of transcending the character.
/// </summary>
public class WhatNeedToTranscend
{
    public int itemID;
    public int needItemID;
    public int countValue;
}
