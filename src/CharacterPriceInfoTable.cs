/*
 * Loads the character price sheet and sorts each row by its type text into one of four lookups.
 * Mystique slot, artifact slot and mystique rows each get their own table, and rows of any other
 * type go into the general character price table. All four are keyed by itemID, and the mystique
 * table uses the decimal string of itemID as its key. Reset nulls the tables and clears the load
 * flag in TableInfoManager, and Load sets the flag again once the general table exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterPriceInfo
{
	public string type;//타입 (캐릭터, 슬롯)
	public int itemID;//각각 타입별 ID , 캐릭터도 슬롯 인덱스도
    
	public string limitType;
	public int limitValue;
	
	public string FrameColour;//미스틱 타입이 나올경우 미스틱의 색매칭할 정보
	
	public string buyType;
	public int buyValue;
	
	public string limitBuyType;
	public int limitBuyValue;

    public int saleFactor;    // 할인율
}


public class CharacterPriceInfoTable : ITable
{
    public Dictionary<int, CharacterPriceInfo> m_CharacterPriceTable;
    public Dictionary<int, CharacterPriceInfo> m_MystiqueSlotLimitTable;
    public Dictionary<int, CharacterPriceInfo> m_ArtifactSlotLimitTable;
    public Dictionary<string, CharacterPriceInfo> m_MystiqueLimitTable;

    public CharacterPriceInfoTable()
    {
        Reset();
    }
    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.CharacterPrice] = false;
        m_CharacterPriceTable = null;
		m_MystiqueSlotLimitTable = null;
		m_ArtifactSlotLimitTable = null;
		m_MystiqueLimitTable = null;
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.CharacterPrice, delegate( WWWData www ) {
            CharacterPriceInfo [] tempInfo = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<CharacterPriceInfo[]>() : www.GetInstance<CharacterPriceInfo[]>(); 
            if( tempInfo != null && tempInfo.Length > 0 )
            {
                m_CharacterPriceTable = new Dictionary<int, CharacterPriceInfo>();
                m_MystiqueSlotLimitTable = new Dictionary<int, CharacterPriceInfo>();
                m_ArtifactSlotLimitTable = new Dictionary<int, CharacterPriceInfo>();
                m_MystiqueLimitTable = new Dictionary<string, CharacterPriceInfo>();
                
                foreach( var characterPriceInfo in tempInfo )
                {
                    // Type matching is exact and case-sensitive. A row that shares an itemID with
                    // an earlier row in the same group replaces that earlier row.
                    if( characterPriceInfo.type == "MystiqueSlot" )
                        m_MystiqueSlotLimitTable[ characterPriceInfo.itemID ] = characterPriceInfo; 
                    else if( characterPriceInfo.type == "ArtifactSlot" )
						m_ArtifactSlotLimitTable[ characterPriceInfo.itemID ] = characterPriceInfo; 
					else if( characterPriceInfo.type == "Mystique" )
						m_MystiqueLimitTable[ characterPriceInfo.itemID.ToString() ] = characterPriceInfo; 
                    else
                        m_CharacterPriceTable[ characterPriceInfo.itemID ] = characterPriceInfo; 
                }
            }

            // The flag follows the general table alone. Any non-empty sheet sets it, even one
            // whose rows all went to the three limit tables. A null or empty sheet leaves every
            // table and the flag as they were.
            if (m_CharacterPriceTable != null) {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.CharacterPrice] = true;
            }
        });
    }
}
