/*
 * Loads the ranking reward sheet into an array of RankRewardInfo rows, decoding JSON or the
 * default format as GameDefine.IsTableEncodedAsJson selects, and marks the Ranking flag in
 * TableInfoManager.
 */
using UnityEngine;
using System;

public class RankRewardInfo
{
    public Int32 index;         
    public string rankIcon;
    public string name;
    public string first;
    public string second;
    public string third;
    public string tenthOver;
    public string fiftiethOver;
    public string hundredthOver;
    public Int32 up;     
    public Int32 down;     
}
public class RankingInfoTable : ITable
{
    public RankRewardInfo[] m_RankInfoTable;

    public RankingInfoTable()
    {
        Reset();
    }
    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Ranking] = false;
        m_RankInfoTable = null;
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.Ranking, delegate(WWWData www) {
            m_RankInfoTable = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<RankRewardInfo[]>() : www.GetInstance<RankRewardInfo[]>();

            // A null parse leaves the flag false, while an empty array still counts as loaded.
            if (m_RankInfoTable != null) {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Ranking] = true;
            }
        });
    }
}
