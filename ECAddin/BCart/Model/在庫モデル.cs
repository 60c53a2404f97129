/*
 * Data shapes for product stock: a plain record of number, set id and stock count, and a
 * JSON-bound record whose string properties map one-to-one to API field names.
 */
using Newtonsoft.Json;

namespace ECAddin.BCart.Model
{
    public class 在庫モデル
    {
        public string no { get; set; }
        public int setid { get; set; }
        public int stock { get; set; }
    }
    public class ProductStockModel
    {
        [JsonProperty("id")]
        public string id { get; set; }
        [JsonProperty("product_id")]
        public string product_id { get; set; }
        [JsonProperty("product_no")]
        public string product_no { get; set; }
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("stock")]
        public string stock { get; set; }
        [JsonProperty("stock_flag")]
        public string stock_flag { get; set; }
        [JsonProperty("stock_parent")]
        public string stock_parent { get; set; }
        /// <summary>
        /// Every property starts as an empty string, so fields absent from parsed JSON stay empty
        /// rather than null.
        /// </summary>
        public ProductStockModel()
        {
            id = "";
            product_id = "";
            product_no = "";
            name = "";
            stock = "";
            stock_flag = "";
            stock_parent = "";
        }
    }
}
