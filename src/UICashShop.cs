using System.Text;
using UnityEngine;

/// <summary>
/// The cash shop. Each tab lists the shop table's shown rows whose productType is the tab's name.
/// </summary>
public class UICashShop : MonoBehaviour
{
    public enum eShopType
    {
        Money,
        Cash,
        Stamina,
        Package,
        Special
    }

    public eShopType m_eShopType;
    public UILabel m_ListLabel;
    public UILabel m_StaminaCountLabel;
    public UILabel m_StaminaTimeLabel;

    public void Init()
    {
        gameObject.SetActive(true);

        string strType = m_eShopType.ToString();
        ShopInfo[] rows = TableInfoManager.m_ShopInfoTable.FindAllinCondition(info =>
        {
            return info.IsShowShop && info.productType == strType;
        });

        StringBuilder sb = new StringBuilder();
        foreach (ShopInfo row in rows)
        {
            if (sb.Length > 0)
                sb.Append('\n');
            sb.Append(Locale.Get(row.name)).Append(" x").Append(row.amount).Append(" : ");
            // Rows with productID "Cash" are paid with cash in the game; the others are store
            // purchases priced by the store, or by the sheet until the store answered.
            if (row.productID == "Cash")
                sb.Append(row.price);
            else
                sb.Append(string.IsNullOrEmpty(row.LocalizedPrice) ? row.priceKr.ToString() : row.LocalizedPrice);
        }
        m_ListLabel.text = sb.ToString();
    }

    // The free-gem button: the ad is offered once the cooldown after the last one is over, else the time left shows.
    public void OnClickFreeGem()
    {
        UIManager ui = UIManager.Instance;
        if (ui.CanSeeAdsForFreeGem)
            ui.ShowAdsForFreeRecharge();
        else
            ui.m_Popup.OpenOneBtnPopup(Locale.Get("~FailToShowAds") + " " + ui.CheckTimeForFreeGem(), null);
    }

    public void SetStaminaInfo(string a_strTime)
    {
        PlayerInfo info = PlayerInfo.Instance;
        m_StaminaCountLabel.text = info.m_Stamina + "/" + info.m_StaminaMax;
        m_StaminaTimeLabel.text = a_strTime;
    }
}
