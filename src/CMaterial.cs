/*
 * Wraps a stacked material's server record. The item id also serves as the UID, so materials of
 * one kind share an identity, and nCount edits the record's count.
 */
using UnityEngine;

public class CMaterial : Item
{
    Packet.ServerMaterial m_ServerVal;

    public CMaterial(Packet.ServerMaterial a_stData)
    :base(a_stData.nItemId, a_stData.nItemId)
    {
        m_ServerVal = a_stData;
    }

    public int nCount
    {
        get{ return m_ServerVal.nCount;}
        set{m_ServerVal.nCount = value;}
    }

    // for networking data
    public Packet.ServerMaterial GetServerValue()
    {
        return m_ServerVal;
    }
}
