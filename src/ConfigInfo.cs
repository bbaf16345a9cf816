/*
 * Loads key and value configuration rows from a remote table into a dictionary and serves lookups
 * by key. The load flag is raised once a non-empty table is decoded.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Config
{
    public string key;
    public float value;
    public int eventFactor;
    public int configID;
}

public class ConfigTable : ITable
{
    private Dictionary<string, float> m_ConfigTable;

    public ConfigTable()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Config] = false;
    }

    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Config] = false;
        m_ConfigTable = null;
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive(DataGID.GoogleID.Config, delegate (WWWData www)
            {
                Config[] table = (GameDefine.IsTableEncodedAsJson) ?
                    www.GetInstanceFromJson<Config[]>() : www.GetInstance<Config[]>();

                // An empty or failed read leaves the dictionary as it was. When keys repeat, the
                // last row wins.
                if (table != null && table.Length > 0)
                {
                    m_ConfigTable = new Dictionary<string, float>();
                    foreach (Config c in table)
                        m_ConfigTable[c.key] = c.value;
                }

                if (m_ConfigTable != null)
                {
                    TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Config] = true;
                }
            });
    }

    /// <summary>
    /// A missing key logs an error and yields 0. The dictionary must already be built.
    /// </summary>
    public float GetConfigData(string key)
    {
        if (m_ConfigTable.ContainsKey(key))
        {
            return m_ConfigTable[key];
        }
        else
        {
            Debug.LogError(string.Format("{0} : key is not found ", key));
            return 0;
        }
    }

    public float GetSlowDodgeCount()
    {
        // Both bounds are floats, so the float overload returns any value in the inclusive range.
        // With min 2 and max 4, the result lies between 2 and 5.
        return UnityEngine.Random.Range(GetConfigData("slowDodgeMinCount"), GetConfigData("slowDodgeMaxCount") + 1);
    }
}
