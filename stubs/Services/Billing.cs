// Stand-in for the store app's in-app billing (Google Play billing as Unity IAP reaches it). An app registers
// its products with the price of its store listing; the store answers each with its listing (currency from env
// BILLING_CURRENCY, default USD) and no receipt: nothing here is ever paid.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Services
{
    public class BillingProduct
    {
        public string id;
        public string isoCurrencyCode;
        public string localizedPriceString;
    }

    public static class Billing
    {
        static readonly Dictionary<string, BillingProduct> s_products = new Dictionary<string, BillingProduct>();

        public static BillingProduct Register(string productId, decimal listedPrice)
        {
            BillingProduct product;
            if (!s_products.TryGetValue(productId, out product))
            {
                string currency = Environment.GetEnvironmentVariable("BILLING_CURRENCY");
                product = new BillingProduct
                {
                    id = productId,
                    isoCurrencyCode = string.IsNullOrEmpty(currency) ? "USD" : currency,
                };
                product.localizedPriceString = product.isoCurrencyCode + " " + listedPrice.ToString("0.00", CultureInfo.InvariantCulture);
                s_products[productId] = product;
            }
            return product;
        }
    }
}
