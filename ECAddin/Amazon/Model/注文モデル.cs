namespace ECAddin.Amazon.Model
{
    /// <summary>
    /// Amazon注文モデル
    /// </summary>
    public class 注文モデル
    {
        /// <summary>
        /// 出品者注文ID
        /// </summary>
        public string 出品者注文ID { get; set; } = "";
        /// <summary>
        /// 注文日
        /// </summary>
        public string 注文日 { get; set; } = "";
        /// <summary>
        /// 最終更新日
        /// </summary>
        public string 最終更新日 { get; set; } = "";
        /// <summary>
        /// 受注ステータス
        /// </summary>
        public string 受注ステータス { get; set; } = "";
        /// <summary>
        /// 出荷方法
        /// </summary>
        public string 出荷方法 { get; set; } = "";
        /// <summary>
        /// 初期商品販売チャネル
        /// </summary>
        public string 初期商品販売チャネル { get; set; } = "";
        /// <summary>
        /// 初期商品注文チャネル
        /// </summary>
        public string 初期商品注文チャネル { get; set; } = "";
        /// <summary>
        /// 出荷サービスレベル
        /// </summary>
        public string 出荷サービスレベル { get; set; } = "";
        /// <summary>
        /// 配送先名
        /// </summary>
        public string 配送先名 { get; set; } = "";
        /// <summary>
        /// 配送先郵便番号
        /// </summary>
        public string 配送先郵便番号 { get; set; } = "";
        /// <summary>
        /// 配送先都道府県
        /// </summary>
        public string 配送先都道府県 { get; set; } = "";
        /// <summary>
        /// 配送先市
        /// </summary>
        public string 配送先市 { get; set; } = "";
        /// <summary>
        /// 配送先国
        /// </summary>
        public string 配送先国 { get; set; } = "";
        /// <summary>
        /// 配送先市区町村
        /// </summary>
        public string 配送先市区町村 { get; set; } = "";
        /// <summary>
        /// 配送先住所１
        /// </summary>
        public string 配送先住所１ { get; set; } = "";
        /// <summary>
        /// 配送先住所２
        /// </summary>
        public string 配送先住所２ { get; set; } = "";
        /// <summary>
        /// 配送先住所３
        /// </summary>
        public string 配送先住所３ { get; set; } = "";
        /// <summary>
        /// 配送先国コード
        /// </summary>
        public string 配送先国コード { get; set; } = "";
        /// <summary>
        /// 配送先電話番号
        /// </summary>
        public string 配送先電話番号 { get; set; } = "";
        /// <summary>
        /// 注文合計金額通貨
        /// </summary>
        public string 注文合計金額通貨 { get; set; } = "";
        /// <summary>
        /// 注文合計金額
        /// </summary>
        public string 注文合計金額 { get; set; } = "";
        /// <summary>
        /// 発送商品数
        /// </summary>
        public string 発送商品数 { get; set; } = "";
        /// <summary>
        /// 未発送商品数
        /// </summary>
        public string 未発送商品数 { get; set; } = "";
        /// <summary>
        /// 支払方法
        /// </summary>
        public string 支払方法 { get; set; } = "";
        /// <summary>
        /// 支払情報
        /// </summary>
        public string 支払情報 { get; set; } = "";
        /// <summary>
        /// 出荷期間の開始日
        /// </summary>
        public string 出荷期間の開始日 { get; set; } = "";
        /// <summary>
        /// 出荷期間の終了日
        /// </summary>
        public string 出荷期間の終了日 { get; set; } = "";
        /// <summary>
        /// マーケットプレイスID
        /// </summary>
        public string マーケットプレイスID { get; set; } = "";
        /// <summary>
        /// 購入者名
        /// </summary>
        public string 購入者名 { get; set; } = "";
        /// <summary>
        /// 購入者メールアドレス
        /// </summary>
        public string 購入者メールアドレス { get; set; } = "";
        /// <summary>
        /// 配送サービスレベル
        /// </summary>
        public string 配送サービスレベル { get; set; } = "";
        /// <summary>
        /// CBA
        /// </summary>
        public string CBA { get; set; } = "";
        /// <summary>
        /// ATFM
        /// </summary>
        public string ATFM { get; set; } = "";
        /// <summary>
        /// ATFMStatus
        /// </summary>
        public string ATFMStatus { get; set; } = "";
        /// <summary>
        /// 注文タイプ
        /// </summary>
        public string 注文タイプ { get; set; } = "";
    }
}
