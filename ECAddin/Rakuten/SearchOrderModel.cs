using System.Collections.Generic;

namespace ECAddin.Rakuten.SearchOrderModel
{
    // 注文検索 注文番号リスト
    public class orderNumberListClass
    {
        /// <summary>
        /// 注文番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderNumberList")]
        public List<string> orderno { set; get; }
    }

    // 注文検索 メッセージモデルリスト
    public class MessageModelListClass
    {
        /// <summary>
        /// メッセージモデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("MessageModelList")]
        public List<MessageModel> msglst { set; get; }
    }

    // メッセージモデル
    public class MessageModel
    {
        /// <summary>
        /// メッセージタイプ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("messageType")]
        public string messageType { set; get; }

        /// <summary>
        /// メッセージコード
        /// </summary>
        [Newtonsoft.Json.JsonProperty("messageCode")]
        public string messageCode { set; get; }

        /// <summary>
        /// メッセージ本文
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { set; get; }
    }

    // 注文検索 ページングレスポンスモデル
    public class PaginationResponseModelClass
    {
        /// <summary>
        /// ページングレスポンスモデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PaginationResponseModel")]
        public PaginationResponseModel PaginationResponseModel { set; get; }
    }

    // ページングレスポンスモデル
    public class PaginationResponseModel
    {
        /// <summary>
        /// 総ページ数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("totalPages")]
        public int? totalPages { set; get; }
    }
}
