using System.Collections;
using Services;
using UnityEngine;

/// <summary>
/// In-app purchases: registers the shop's cash products with the store's billing once the tables
/// are loaded, and takes each product's price and currency from the store's listing into the shop
/// table.
/// </summary>
public class IAPManager : MonoBehaviour
{
    static IAPManager _instance;
    public static IAPManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<IAPManager>();
                if (_instance == null)
                    _instance = new GameObject("IAPManager").AddComponent<IAPManager>();
            }
            return _instance;
        }
    }

    bool m_bInitStarted;

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void InitUnityIAP()
    {
        if (m_bInitStarted)
            return;
        m_bInitStarted = true;
        StartCoroutine(RegisterProducts());
    }

    IEnumerator RegisterProducts()
    {
        while (!TableInfoManager.Instance.IsLoaded)
            yield return null;

        ShopInfoTable shop = TableInfoManager.m_ShopInfoTable;
        foreach (ShopInfo info in shop.m_CashShopInfo)
        {
            BillingProduct product = Billing.Register(info.productID, (decimal)info.priceUs);

            // The store answers by product id; the row it names takes the listing.
            ShopInfo row = shop.GetCashShopInfo(product.id, 2);
            row.currencyCode = product.isoCurrencyCode;
            row.LocalizedPrice = product.localizedPriceString;
        }
        Debug.Log("IAP: " + shop.m_CashShopInfo.Count + " products registered");
    }
}
