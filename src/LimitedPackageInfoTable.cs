/*
 * Holds no state; its constructor and Load do nothing.
 */
using UnityEngine;


public class LimitedPackageInfoTable
{
    public LimitedPackageInfoTable()
    {
    }

    public void Load()
    {

    }
}
