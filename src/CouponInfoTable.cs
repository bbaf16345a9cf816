/*
 * Groups coupon reward rows by coupon index after an asynchronous table read, so each coupon maps
 * to the list of items and amounts it grants.
 */
using UnityEngine;
using System.Collections.Generic;

public class CouponInfo
{
    public int couponIndex;
    public int itemID;	
    public int amount;
}

public class CouponInfoTable : ITable
{
    private Dictionary<int, List<CouponInfo>> m_dicCouponInfoTable;

    public CouponInfoTable()
    {
        Reset();
    }

    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Coupon] = false;
        m_dicCouponInfoTable = null;
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive(DataGID.GoogleID.Coupon, delegate (WWWData www)
        {
            CouponInfo[] couponTable = (GameDefine.IsTableEncodedAsJson) ?
                www.GetInstanceFromJson<CouponInfo[]>() : www.GetInstance<CouponInfo[]>();

            // Rows are grouped by runs of equal couponIndex, so the table must keep each coupon's
            // rows adjacent. A coupon that reappears later replaces its earlier group. For
            // example, indexes 7, 7, 8 give coupon 7 the list [row0, row1] and coupon 8 the list
            // [row2].
            if (couponTable != null && couponTable.Length > 0)
            {
                List<CouponInfo> couponInfoList = new List<CouponInfo>();
                m_dicCouponInfoTable = new Dictionary<int, List<CouponInfo>>();
                int couponIndex = couponTable[0].couponIndex;

                for (int i = 0; i < couponTable.Length; ++i)
                {
                    couponInfoList.Add(couponTable[i]);

                    // The end-of-table test comes first, so the lookahead at i + 1 never reads
                    // past the last row.
                    if (couponTable.Length - 1 == i || couponTable[i + 1].couponIndex != couponIndex)
                    {
                        m_dicCouponInfoTable[couponIndex] = couponInfoList;

                        // A new list is started only when rows remain, so the last group's list
                        // stays stored.
                        if (i < couponTable.Length - 1)
                        {
                            couponInfoList = new List<CouponInfo>();
                            couponIndex = couponTable[i + 1].couponIndex;
                        }
                    }
                }
            }

            if (m_dicCouponInfoTable != null)
            {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Coupon] = true;
            }
        });
    }

    /// <summary>
    /// Returns null for an unknown coupon. The table must be loaded first.
    /// </summary>
    public List<CouponInfo> GetCouponInfo(int index)
    {
        if(m_dicCouponInfoTable.ContainsKey(index))
        {   
            return m_dicCouponInfoTable[index];
        }

        return null;
    }
}
