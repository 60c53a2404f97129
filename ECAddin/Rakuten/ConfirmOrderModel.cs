/*
 * JSON shapes for a confirm-order call. The request carries only the order numbers under
 * orderNumberList, and the reply's MessageModelList is read into MessageModel entries.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ECAddin.Rakuten.ConfirmOrderModel
{
    /// <summary>
    /// 注文確認モデル
    /// </summary>
    [JsonObject]
    public class orderNumberListClass
    {
        /// <summary>
        /// The C# name differs from the JSON key. Serialization goes by the attribute, so renaming
        /// the property is harmless but changing the key is not.
        /// </summary>
        [JsonProperty("orderNumberList")]
        public List<string> orderno { get; set; }
    }
    public class MessageModelListClass
    {
        [JsonProperty("MessageModelList")]
        public List<MessageModel> msglst { get; set; }
    }

    /// <summary>
    /// Messageモデル
    /// </summary>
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
