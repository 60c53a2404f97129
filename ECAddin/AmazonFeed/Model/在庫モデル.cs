/*
 * One worksheet row's SKU, quantity and lead-time, handed to the feed builder.
 */
namespace ECAddin.AmazonFeed.Model
{
    public class 在庫モデル
    {
        public string SKU { get; set; }
        public int Quantity { get; set; }
        public int FulfillmentLatency { get; set; }
    }
}
