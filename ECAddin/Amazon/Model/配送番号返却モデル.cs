using System.Collections.Generic;

namespace ECAddin.Amazon.Model
{
    /// <summary>
    /// Amazon配送番号返却モデル
    /// </summary>
    public class 配送番号返却モデル
    {
        /// <summary>
        /// AmazonOrderID
        /// </summary>
        public string AmazonOrderID { get; set; } = "";
        /// <summary>
        /// FulfillmentDate
        /// </summary>
        public string FulfillmentDate { get; set; } = "";
        /// <summary>
        /// ShipperTrackingNumber
        /// </summary>
        public string ShipperTrackingNumber { get; set; } = "";
        /// <summary>
        /// CarrierName
        /// </summary>
        public string CarrierName { get; set; } = "";
        /// <summary>
        /// 配送業者リスト
        /// </summary>
        public List<CarrierModel> CarrierLst { get; set; } = new List<CarrierModel>();
    }
}
