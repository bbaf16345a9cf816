/*
 * Base class for owned items. It holds the UID and item id, resolves the item table entry and item
 * type, and routes nLevel and bIsMaxLevel to virtual methods that each subclass maps onto its own
 * server field.
 */
using UnityEngine;

public class Item
{
    protected int m_nUID;
    protected int m_nItemId;
    public ItemInfo m_Info;
    public GameData.eItemType m_ItemType = GameData.eItemType.None;

    // for client method
    public NewEquip m_EquipInfo;
    public NewSkill m_SkillInfo;
    
    /// <summary>
    /// This public constructor leaves the UID at zero. Passing false skips the table lookup,
    /// leaving m_Info null.
    /// </summary>
    public Item(int a_nItemId, bool bMakeItemTable = true)
    {
        m_nItemId = a_nItemId;
        if(bMakeItemTable)
            MakeItemTable(a_nItemId);
    }

    /// <summary>
    /// Subclasses pass the server UID here, and the chained call always performs the table lookup.
    /// </summary>
    protected Item(int a_nUID, int a_nItemId)
    :this(a_nItemId, true)
    {
        m_nUID = a_nUID;
    }

    protected void MakeItemTable(int a_nItemId)
    {
        if(TableInfoManager.m_ItemInfoTable.TryGetValue(a_nItemId, out m_Info))
        {
            // Enum.Parse throws when itemType names no eItemType member.
            m_ItemType = (GameData.eItemType)System.Enum.Parse( typeof(GameData.eItemType), m_Info.itemType);
        }
        else
        {
            // A missing entry only logs, leaving m_ItemType at its previous value.
            Debug.LogError("error");
        }
    }

    public int nUID
    {
        get{return m_nUID;}
    }

    public int nItemId
    {
        get{return m_nItemId;}
        set{m_nItemId = value;}
    }

    public ItemInfo info
    {
        get{return m_Info;}
    }

    public GameData.eItemType type
    {
        set{m_ItemType = value;}
        get{return m_ItemType;}
    }

    public bool bHasServerData
    {
        // Zero marks an item built without a server record.
        get{return nUID != 0;}
    }

    public int nLevel
    { 
        set{SetLevelValue(value);}
        get{return GetLevelValue();} 
    }
    public bool bIsMaxLevel { get {return IsMaxLevel();}}


    public virtual void SetLevelValue(int a_nVal){}
    /// <summary>
    /// The base default level is 1, for items that track no level.
    /// </summary>
    public virtual int GetLevelValue(){return 1;}
    public virtual bool IsMaxLevel(){return false;}

}
