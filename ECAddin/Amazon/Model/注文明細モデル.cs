namespace ECAddin.Amazon.Model
{
    /// <summary>
    /// Amazon注文明細モデル
    /// </summary>
    public class 注文明細モデル
    {
        /// <summary>
        /// アマゾン標準ID番号
        /// </summary>
        public string アマゾン標準ID番号 { get; set; } = "";
        /// <summary>
        /// 出品者商品番号
        /// </summary>
        public string 出品者商品番号 { get; set; } = "";
        /// <summary>
        /// アマゾン注文商品ID
        /// </summary>
        public string アマゾン注文商品ID { get; set; } = "";
        /// <summary>
        /// 商品名
        /// </summary>
        public string 商品名 { get; set; } = "";
        /// <summary>
        /// 注文商品数
        /// </summary>
        public string 注文商品数 { get; set; } = "";
        /// <summary>
        /// 発送商品数
        /// </summary>
        public string 発送商品数 { get; set; } = "";
        /// <summary>
        /// ギフトメッセージ
        /// </summary>
        public string ギフトメッセージ { get; set; } = "";
        /// <summary>
        /// ギフト包装レベル
        /// </summary>
        public string ギフト包装レベル { get; set; } = "";
        /// <summary>
        /// 商品販売価格通貨
        /// </summary>
        public string 商品販売価格通貨 { get; set; } = "";
        /// <summary>
        /// 商品販売価格
        /// </summary>
        public string 商品販売価格 { get; set; } = "";
        /// <summary>
        /// 商品配送料通貨
        /// </summary>
        public string 商品配送料通貨 { get; set; } = "";
        /// <summary>
        /// 商品配送料
        /// </summary>
        public string 商品配送料 { get; set; } = "";
        /// <summary>
        /// ギフトラッピング代通貨
        /// </summary>
        public string ギフトラッピング代通貨 { get; set; } = "";
        /// <summary>
        /// ギフトラッピング代
        /// </summary>
        public string ギフトラッピング代 { get; set; } = "";
        /// <summary>
        /// 商品代税金通貨
        /// </summary>
        public string 商品代税金通貨 { get; set; } = "";
        /// <summary>
        /// 商品代税金
        /// </summary>
        public string 商品代税金 { get; set; } = "";
        /// <summary>
        /// 配送料税金通貨
        /// </summary>
        public string 配送料税金通貨 { get; set; } = "";
        /// <summary>
        /// 配送料税金
        /// </summary>
        public string 配送料税金 { get; set; } = "";
        /// <summary>
        /// ギフトラッピング税金通貨
        /// </summary>
        public string ギフトラッピング税金通貨 { get; set; } = "";
        /// <summary>
        /// ギフトラッピング税金
        /// </summary>
        public string ギフトラッピング税金 { get; set; } = "";
        /// <summary>
        /// 配送料割引通貨
        /// </summary>
        public string 配送料割引通貨 { get; set; } = "";
        /// <summary>
        /// 配送料割引
        /// </summary>
        public string 配送料割引 { get; set; } = "";
        /// <summary>
        /// プロモーション情報
        /// </summary>
        public string プロモーション情報 { get; set; } = "";
        /// <summary>
        /// プロモーション割引合計通貨
        /// </summary>
        public string プロモーション割引合計通貨 { get; set; } = "";
        /// <summary>
        /// プロモーション割引合計
        /// </summary>
        public string プロモーション割引合計 { get; set; } = "";
        /// <summary>
        /// 代金引換決済サービス手数料通貨
        /// </summary>
        public string 代金引換決済サービス手数料通貨 { get; set; } = "";
        /// <summary>
        /// 代金引換決済サービス手数料
        /// </summary>
        public string 代金引換決済サービス手数料 { get; set; } = "";
        /// <summary>
        /// 代金引換決済手数料通貨
        /// </summary>
        public string 代金引換決済手数料通貨 { get; set; } = "";
        /// <summary>
        /// 代金引換決済手数料
        /// </summary>
        public string 代金引換決済手数料 { get; set; } = "";
        /// <summary>
        /// 商品コンディション
        /// </summary>
        public string 商品コンディション { get; set; } = "";
        /// <summary>
        /// 商品サブコンディション
        /// </summary>
        public string 商品サブコンディション { get; set; } = "";
        /// <summary>
        /// 出品者説明の商品コンディション
        /// </summary>
        public string 出品者説明の商品コンディション { get; set; } = "";
        /// <summary>
        /// 指定配送日時の開始日時
        /// </summary>
        public string 指定配送日時の開始日時 { get; set; } = "";
        /// <summary>
        /// 指定配送日時の終了日時
        /// </summary>
        public string 指定配送日時の終了日時 { get; set; } = "";
    }
}
