namespace ECAddin.Amazon.Model
{
    /// <summary>
    /// 配送業者モデル
    /// </summary>
    public class CarrierModel
    {
        /// <summary>
        /// ShipperTrackingNumber
        /// </summary>
        public string ShipperTrackingNumber { get; set; } = "";
        /// <summary>
        /// CarrierName
        /// </summary>
        public string CarrierName { get; set; } = "";
    }
}
