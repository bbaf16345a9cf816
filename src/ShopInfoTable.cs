/*
 * Loads the shop sheet into an array of ShopInfo rows and builds from it a list of the rows whose
 * productID is not "Cash"; GetCashShopInfo searches that list by store product ID. The other
 * lookups scan the full array by position, itemID, productID or a caller's predicate, and
 * SetInAppPurchaseList swaps a row in place. The IAP classes only hold purchase receipt data as
 * strings.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class ShopInfo
{
    public int itemID;//상품ID
    public string productType;//productType
    public string productID;//productID
    public string iOSproductID;
    public string naverProductID;
    public string amount;
    public string name;//상품이름
    public string desc;//상품설명
    public float priceKr;//가격
    public float priceUs;//가격(달러)
    public int moreAmount;//더 주는 수량.
    public int morePercent;//더 주는 퍼센트
    public string iconName;//상품이미지
    public int price;//실제 구매 가격
    public int count;//구매 수량
    public int firstBuy; //첫 구매 할인 대상 인가
    public int IsShow; //상점에 표시할 상품인가
    public string currencyCode; //국가별 결제 하기 전에 코드번호 가져옴.
    public string LocalizedPrice; //국가별 상품 가격

    /// <summary>
    /// Any positive firstBuy counts as true; zero and negative values are false.
    /// </summary>
    public bool FirstBuy
    {
        get
        {
            return firstBuy > 0;
        }
    }

    public bool IsShowShop
    {
        get
        {
            return IsShow > 0;
        }
    }
}


[Serializable]
public class IAPReceipt
{
	public string Store;
	public string TransactionID;
	public string Payload;
}
[Serializable]
public class IAPPayLoad
{
	public string json;
	public string signature;
}
[Serializable]
public class IAPJsonInPayLoad
{
	public string orderId;
	public string packageName;
	public string productId;
	public string purchaseTime;
	public string purchaseState;
	public string developerPayload;
	public string purchaseToken;
	public string autoRenewing;
}



public class ShopInfoTable : ITable
{
    ShopInfo[] m_ShopInfoTable;
    /// <summary>
    /// Load appends to this list and only Reset clears it, so a second Load without Reset adds
    /// every row again.
    /// </summary>
    public List<ShopInfo> m_CashShopInfo = new List<ShopInfo>();

    public ShopInfoTable()
    {
        Reset();
    }
    public void Reset()
    {
        TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Shop] = false;
        m_ShopInfoTable = null;
        m_CashShopInfo.Clear();
    }

    public void Load()
    {
        WWWData.RequestReadFromGoogleDrive( DataGID.GoogleID.Shop, delegate(WWWData www) {
            m_ShopInfoTable  = GameDefine.IsTableEncodedAsJson ? www.GetInstanceFromJson<ShopInfo[]>() : www.GetInstance<ShopInfo[]>();
            
            // A failed parse iterates an empty array, so the list stays unchanged and the flag
            // below stays false.
            foreach(var shopInfo in m_ShopInfoTable ?? new ShopInfo[0])
            {
                if (shopInfo.productID != "Cash")
                {
                    // When the running app's bundle identifier equals this value, iOSproductID is
                    // rebuilt as that identifier, a dot and productID, replacing whatever the
                    // sheet held.
                    if(Application.bundleIdentifier == "com.example.ofdp3d")
                        shopInfo.iOSproductID = "com.example.ofdp3d." + shopInfo.productID;
                    m_CashShopInfo.Add(shopInfo);
                }
            }
            if (m_ShopInfoTable != null) {
                TableInfoManager.Instance.m_DicLoadComplete[DataGID.GoogleID.Shop] = true;
            }
        });
    }
    /// <summary>
    /// index is a position in the array, not an itemID. An out-of-range index, or a table that has
    /// not loaded, throws.
    /// </summary>
    public ShopInfo GetShopInfo(int index)
    {
        return m_ShopInfoTable[index];
    }
    public bool Isofdpm_Exists
    {
        get
        {
            // Array.Exists throws ArgumentNullException when the table has not loaded, and so do
            // the two finders below.
            return Array.Exists(m_ShopInfoTable,
            (ShopInfo obj) =>
            {
                return obj.productID == "ofdpm";
            }); 

        }
    }

    public ShopInfo[] FindAllinCondition(Predicate<ShopInfo> func)
    {
        return Array.FindAll(m_ShopInfoTable,func);
    }
    public ShopInfo FindinCondition(Predicate<ShopInfo> func)
    {
        return Array.Find(m_ShopInfoTable, func);
    }
    /// <summary>
    /// Replaces only the first row whose itemID equals index; with no match, nothing changes.
    /// m_CashShopInfo keeps its reference to the object that was replaced.
    /// </summary>
    public void SetInAppPurchaseList(int index, ShopInfo inApp)
    {
        for (int i=0; i< m_ShopInfoTable.Length; i++)
        {
            if (m_ShopInfoTable[i].itemID == index)
            {
                m_ShopInfoTable[i] = inApp;
                break;
            }
        }
    }

    /// <summary>
    /// marketType 1 matches iOSproductID, 2 matches productID, and any other value returns null.
    /// The search runs on the cash list of the instance stored in TableInfoManager.m_ShopInfoTable,
    /// and List.Find returns null when nothing matches.
    /// </summary>
    public ShopInfo GetCashShopInfo(string productID, int marketType)
    {
        switch (marketType)
        {
            case 1:
                return TableInfoManager.m_ShopInfoTable.m_CashShopInfo.Find(
                    delegate(ShopInfo info)
                    {
                        return info.iOSproductID == productID;
                    });
            case 2:
                return TableInfoManager.m_ShopInfoTable.m_CashShopInfo.Find( 
                    delegate(ShopInfo info)
                    {
                        return info.productID == productID; 
                    });
            default:
                break;
        }
        return null;
    }
}
