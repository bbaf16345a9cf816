/*
 * Keeps the achievement rows read from a remote spreadsheet table and reports readiness through
 * TableInfoManager's load-complete flag. Construction clears that flag. Load then starts an
 * asynchronous read whose callback decodes the rows as JSON or as the other format, depending on
 * GameDefine.IsTableEncodedAsJson.
 */
using UnityEngine;

public class AchievementInfo
{
	public int index;
	public string id;
	public string name;
	public string desc;
	public string type;
	public float step;
	public string reward;
	public int gpgsXp;
	public string icon;
    public bool bIsDone;
    public int unlockcash;

}

public class AchievementInfoTable : ITable
{
    public AchievementInfo[] m_AchievementTable;

    public AchievementInfoTable()
    {
        Reset();
    }

    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Achievement] = false;
        m_AchievementTable = null;
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive(DataGID.GoogleID.Achievement, delegate (WWWData www)
        {
            m_AchievementTable = (GameDefine.IsTableEncodedAsJson) ?
                www.GetInstanceFromJson<AchievementInfo[]>() : www.GetInstance<AchievementInfo[]>();

            // The flag turns true only when decoding produced an array, so a failed read leaves it
            // false.
            if (m_AchievementTable != null)
            {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Achievement] = true;
            }
        });
    }
}
