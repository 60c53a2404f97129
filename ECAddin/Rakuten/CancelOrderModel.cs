/*
 * JSON shapes for a cancel-order call. cancelOrderClass is serialized as the request body, and
 * MessageModelListClass reads the MessageModelList array of result messages, each tied to an order
 * number.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ECAddin.Rakuten.CancelOrderModel
{
    /// <summary>
    /// 注文キャンセルモデル
    /// </summary>
    [JsonObject]
    public class cancelOrderClass
    {
        [JsonProperty("orderNumber")]
        public string orderNumber { get; set; }
        /// <summary>
        /// Sent as a plain integer code; no values for it are defined in this code.
        /// </summary>
        [JsonProperty("inventoryRestoreType")]
        public int inventoryRestoreType { get; set; }
        [JsonProperty("changeReasonDetailApply")]
        public int changeReasonDetailApply { get; set; }
    }
    /// <summary>
    /// メッセージモデル
    /// </summary>
    public class MessageModelListClass
    {
        [JsonProperty("MessageModelList")]
        public List<MessageModel> msglst { get; set; }
    }
    public class MessageModel
    {
        [JsonProperty("messageType")]
        public string messageType { get; set; }
        [JsonProperty("messageCode")]
        public string messageCode { get; set; }
        [JsonProperty("message")]
        public string message { get; set; }
        [JsonProperty("orderNumber")]
        public string orderNumber { get; set; }
    }
}
