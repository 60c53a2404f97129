namespace ECAddin.Amazon.Model
{
    /// <summary>
    /// Amazon注文状態モデル
    /// </summary>
    public class 状態モデル
    {
        /// <summary>
        /// AmazonOrderID
        /// </summary>
        public string AmazonOrderID { get; set; } = "";
        /// <summary>
        /// OrderStatus
        /// </summary>
        public string OrderStatus { get; set; } = "";
    }
}
