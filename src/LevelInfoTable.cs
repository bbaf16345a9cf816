/*
 * Holds the level sheet as an array and looks rows up by position, with level n at index n − 1,
 * rather than by searching the level field; the current level comes from the selected character.
 */
using UnityEngine;

public class LevelInfo
{
	public int level;
	public int nextExp;
	public int scoreBonusRate;
	public int rewardValueMoney;
	public int rewardValueCash;
}
public class LevelInfoTable : ITable
{
	LevelInfo[] m_LevelTable;
	
	public LevelInfoTable()
	{
		Reset();
	}
	public void Reset()
	{
		TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.LevelInfo] = false;
		m_LevelTable = null;
	}

	public void Load()
	{
		WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.LevelInfo, delegate(WWWData levelInfoData) {
			m_LevelTable = GameDefine.IsTableEncodedAsJson ? levelInfoData.GetInstanceFromJson<LevelInfo[]>() : levelInfoData.GetInstance<LevelInfo[]>();

            if (m_LevelTable != null) {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.LevelInfo] = true;
            }
        });
	}

	public LevelInfo CurrentLevelInfo
	{
		get
		{
			// Defaults to level 1 when no character is selected. Before the sheet loads, both
			// lookups return null; a level of 0, or one above the row count, throws
			// IndexOutOfRangeException.
			int nCurLevel = 1;
			if ( PlayerInfo.Instance.m_NowCharacter != null )
				nCurLevel = PlayerInfo.Instance.m_NowCharacter.nLevel;
			return m_LevelTable != null ? m_LevelTable[nCurLevel - 1] : null; 
		}
	}

	public LevelInfo GetLevelInfo( int iLevel )
	{
		return m_LevelTable != null ? m_LevelTable[iLevel - 1] : null; 
	}
}
