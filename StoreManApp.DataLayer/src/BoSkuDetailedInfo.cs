/*
 * Plain data carrier for one SKU's prices, stock and on-order amounts, description, tracking flag
 * and delivery window; it has no constructor, so each field starts at its type's default.
 */
namespace StoreManApp.DataLayer
{
    using System;

    /// <summary>
    ///		Summary description for BoSkuDetailedInfo.
    /// </summary>
    public class BoSkuDetailedInfo
    {
        public decimal SellingPrice;
        public decimal DiscountPrice;
        public DateTime DiscountFrom;
        public int InStockAmt;
        public int OnOrderAmt;
        public string SkuDesc;
        public bool IsTrackable;
        public string HorzCharValue;
        public DateTime DeliveryDateFrom;
        public DateTime DeliveryDateUpto;
    }
}
