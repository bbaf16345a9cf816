/// <summary>
/// Row of the CharacterEquip sheet: an equipment of the character; its slot is the equipment's
/// classType.
/// </summary>
public class CharacterEquipInfo
{
    public int itemID;
    public int equip_ItemID;
}
