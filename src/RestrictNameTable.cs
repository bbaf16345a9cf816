/*
 * Keeps a lowercased set of restricted name fragments loaded from a sheet and reports whether a
 * nickname contains any of them. Unlike the ITable loaders, it sets no load flag and starts
 * loading from its own constructor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class RestrictNameInfo
{
	public string RestrictName;
}

public class RestrictNameTable
{
	HashSet<string> m_HashSetRestrictName = null;

	public RestrictNameTable()
	{
		m_HashSetRestrictName = null;
		Load();
	}

	public void Load()
	{
		WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.RestricName, delegate(WWWData www) {

            RestrictNameInfo[] tempInfo  = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<RestrictNameInfo[]>() : www.GetInstance<RestrictNameInfo[]>();
            if( tempInfo != null && tempInfo.Length > 0 )
            {
                m_HashSetRestrictName = new HashSet<string>();
                    
                foreach( var restrictNameInfo in tempInfo )
                {
                    // Each entry is lowercased before it is stored, and duplicate entries collapse
                    // into one in the set.
                    m_HashSetRestrictName.Add( restrictNameInfo.RestrictName.ToLower() );
                }
            }
        });
	}

	public bool IsRestrictNickName( string nickName )
	{
		// Before a successful load, or after an empty sheet, every name passes.
		if( m_HashSetRestrictName == null )
			return false;

		foreach( var keyName in m_HashSetRestrictName )
		{
			// The match is by substring, so a fragment found anywhere inside the nickname counts.
			if( nickName.Contains( keyName ) == true )
				return true;
		}

		return false;
	}
}
