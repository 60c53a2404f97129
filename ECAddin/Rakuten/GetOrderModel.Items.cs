/*
 * Plain JSON shapes for the item, shipping, convenience-store, coupon, change-reason and
 * tax-summary parts of an order reply. Newtonsoft maps each key named in a JsonProperty attribute
 * to the property beneath it, so the keys must match the reply exactly while the C# names are
 * free. The models hold no logic; ItemModel is the type that 取得データ展開 walks for each package.
 */
using Newtonsoft.Json;
using System;

namespace ECAddin.Rakuten.GetOrderModel
{
    public class ItemModel
    {
        [JsonProperty("itemDetailId")]
        public int itemDetailId { get; set; }
        [JsonProperty("itemName")]
        public string itemName { get; set; }
        [JsonProperty("itemId")]
        public int itemId { get; set; }
        [JsonProperty("itemNumber")]
        public string itemNumber { get; set; }
        [JsonProperty("manageNumber")]
        public string manageNumber { get; set; }
        /// <summary>
        /// price and units are separate ints, so any line total must be computed by the reader; for
        /// example, price 1200 and units 3 give 3600.
        /// </summary>
        [JsonProperty("price")]
        public int price { get; set; }
        [JsonProperty("units")]
        public int units { get; set; }
        /// <summary>
        /// Flag fields such as includeTaxFlag are plain ints. A missing key reads as 0, so absence
        /// cannot be told apart from zero.
        /// </summary>
        [JsonProperty("includePostageFlag")]
        public int includePostageFlag { get; set; }
        [JsonProperty("includeTaxFlag")]
        public int includeTaxFlag { get; set; }
        [JsonProperty("includeCashOnDeliveryPostageFlag")]
        public int includeCashOnDeliveryPostageFlag { get; set; }
        [JsonProperty("selectedChoice")]
        public string selectedChoice { get; set; }
        [JsonProperty("pointRate")]
        public int pointRate { get; set; }
        [JsonProperty("inventoryType")]
        public int inventoryType { get; set; }
        [JsonProperty("delvdateInfo")]
        public string delvdateInfo { get; set; }
        [JsonProperty("restoreInventoryFlag")]
        public int restoreInventoryFlag { get; set; }
        [JsonProperty("deleteItemFlag")]
        public int deleteItemFlag { get; set; }
        /// <summary>
        /// taxRate and priceTaxIncl are nullable, so a reply without them leaves null instead of 0.
        /// Readers must handle null before doing arithmetic.
        /// </summary>
        [JsonProperty("taxRate")]
        public decimal? taxRate { get; set; }
        [JsonProperty("priceTaxIncl")]
        public int? priceTaxIncl { get; set; }
    }
    /// <summary>
    /// 配送モデル
    /// </summary>
    public class ShippingModel
    {
        /// <summary>
        /// Int64 gives room for detail IDs beyond the int range.
        /// </summary>
        [JsonProperty("shippingDetailId")]
        public Int64 shippingDetailId { get; set; }
        [JsonProperty("shippingNumber")]
        public string shippingNumber { get; set; }
        [JsonProperty("deliveryCompany")]
        public string deliveryCompany { get; set; }
        [JsonProperty("deliveryCompanyName")]
        public string deliveryCompanyName { get; set; }
        /// <summary>
        /// Dates here and in the coupon and change-reason models stay as the raw strings from the
        /// reply; no format is parsed or checked.
        /// </summary>
        [JsonProperty("shippingDate")]
        public string shippingDate { get; set; }
    }
    /// <summary>
    /// コンビニ情報
    /// </summary>
    public class DeliveryCvsModel
    {
        [JsonProperty("cvsCode")]
        public string cvsCode { get; set; }
    }
    /// <summary>
    /// クーポン利用情報モデル
    /// </summary>
    public class CouponModel
    {
        [JsonProperty("couponCode")]
        public string couponCode { get; set; }
        [JsonProperty("itemId")]
        public int itemId { get; set; }
        [JsonProperty("couponName")]
        public string couponName { get; set; }
        [JsonProperty("couponSummary")]
        public string couponSummary { get; set; }
        [JsonProperty("couponCapital")]
        public string couponCapital { get; set; }
        [JsonProperty("couponCapitalCode")]
        public int couponCapitalCode { get; set; }
        [JsonProperty("expiryDate")]
        public string expiryDate { get; set; }
        [JsonProperty("couponPrice")]
        public int couponPrice { get; set; }
        [JsonProperty("couponUnit")]
        public int couponUnit { get; set; }
        [JsonProperty("couponTotalPrice")]
        public int couponTotalPrice { get; set; }
    }
    public class ChangeReasonModel
    {
        [JsonProperty("changeId")]
        public int changeId { get; set; }
        [JsonProperty("changeType")]
        public string changeType { get; set; }
        [JsonProperty("changeTypeDetail")]
        public string changeTypeDetail { get; set; }
        [JsonProperty("changeReason")]
        public string changeReason { get; set; }
        [JsonProperty("changeReasonDetail")]
        public string changeReasonDetail { get; set; }
        [JsonProperty("changeApplyDatetime")]
        public string changeApplyDatetime { get; set; }
        [JsonProperty("changeFixDatetime")]
        public string changeFixDatetime { get; set; }
        [JsonProperty("changeCmplDatetime")]
        public string changeCmplDatetime { get; set; }
    }
    public class TaxSummaryModel
    {
        /// <summary>
        /// Unlike ItemModel.taxRate, this taxRate is a non-nullable decimal. A missing key reads as
        /// 0, and a JSON null fails deserialization.
        /// </summary>
        [JsonProperty("taxRate")]
        public decimal taxRate { get; set; }
        [JsonProperty("reqPrice")]
        public int reqPrice { get; set; }
        [JsonProperty("reqPriceTax")]
        public int reqPriceTax { get; set; }
        [JsonProperty("totalPrice")]
        public int totalPrice { get; set; }
        [JsonProperty("paymentCharge")]
        public int paymentCharge { get; set; }
        [JsonProperty("couponPrice")]
        public int couponPrice { get; set; }
        [JsonProperty("point")]
        public int point { get; set; }
    }
}
