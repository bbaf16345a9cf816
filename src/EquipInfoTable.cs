using System.Collections.Generic;

/// <summary>
/// The Equip sheet, one row per equipment itemID and grade.
/// </summary>
public class EquipInfoTable : ITable
{
    Dictionary<int, Dictionary<int, NewEquip>> m_dicEquip;   // itemID -> grade -> row

    public EquipInfoTable()
    {
        Reset();
    }

    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Equip] = false;
        m_dicEquip = null;
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive(DataGID.GoogleID.Equip, delegate(WWWData www)
        {
            NewEquip[] table = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<NewEquip[]>() : www.GetInstance<NewEquip[]>();
            if (table == null)
                return;

            m_dicEquip = new Dictionary<int, Dictionary<int, NewEquip>>();
            foreach (NewEquip equip in table)
            {
                if (!m_dicEquip.ContainsKey(equip.itemID))
                    m_dicEquip[equip.itemID] = new Dictionary<int, NewEquip>();
                m_dicEquip[equip.itemID][equip.grade] = equip;
            }
            TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Equip] = true;
        });
    }

    /// <summary>
    /// The equipment's stats and skills at the grade and enchant level; null when the sheet has no
    /// row for the item at the grade.
    /// </summary>
    public NewEquip GetEquipInfo(int a_nItemId, int a_nGrade, int a_nEnchantLevel)
    {
        Dictionary<int, NewEquip> grades;
        NewEquip equip;
        if (!m_dicEquip.TryGetValue(a_nItemId, out grades) || !grades.TryGetValue(a_nGrade, out equip))
            return null;
        return equip.AtEnchantLevel(a_nEnchantLevel);
    }
}
