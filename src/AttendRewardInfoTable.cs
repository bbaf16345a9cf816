/*
 * Keeps the attendance reward rows read asynchronously from a remote table. Load's callback
 * decodes them and raises the load-complete flag only for a non-null result.
 */
using UnityEngine;

public class AttendRewardInfo
{
    //index,type,itemID,value
    public int index;
    public string type;
    public int itemID;
    public int value;
}

public class AttendInfoTable : ITable
{
    private AttendRewardInfo[] m_AttendTable;

    public AttendInfoTable()
    {
        Reset();
    }

    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Attend] = false;
        m_AttendTable = null;
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive(DataGID.GoogleID.Attend, delegate (WWWData www)
        {
            m_AttendTable = (GameDefine.IsTableEncodedAsJson) ?
                www.GetInstanceFromJson<AttendRewardInfo[]>() : www.GetInstance<AttendRewardInfo[]>();

            if (m_AttendTable != null)
            {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Attend] = true;
            }
        });
    }

    /// <summary>
    /// Indexes the array by position, not by the rows' index field. Callers need the load flag set
    /// and an index within the array, or the lookup throws.
    /// </summary>
    public AttendRewardInfo GetAttendInfo(int index)
    {
        return m_AttendTable[index];
    }
}
