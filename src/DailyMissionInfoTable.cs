using Packet;

/// <summary>
/// The DailyMission sheet. Its rows are the day's missions when no server hands them out.
/// </summary>
public class DailyMissionInfoTable : ITable
{
    public DailyMissionInfo[] m_DailyMissionTable;

    public DailyMissionInfoTable()
    {
        Reset();
    }

    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.DailyMission] = false;
        m_DailyMissionTable = null;
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive(DataGID.GoogleID.DailyMission, delegate(WWWData www)
        {
            m_DailyMissionTable = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<DailyMissionInfo[]>() : www.GetInstance<DailyMissionInfo[]>();

            if (m_DailyMissionTable != null)
            {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.DailyMission] = true;
            }
        });
    }

    /// <summary>
    /// The mission list a server would send, made from the sheet: one mission per row, numbered by
    /// the row's index.
    /// </summary>
    public MissionInfo[] GetDailyMissionLocalPacket()
    {
        MissionInfo[] missions = new MissionInfo[m_DailyMissionTable.Length];
        for (int i = 0; i < missions.Length; ++i)
        {
            missions[i] = new MissionInfo();
            missions[i].m = m_DailyMissionTable[i].index;
        }
        return missions;
    }
}
