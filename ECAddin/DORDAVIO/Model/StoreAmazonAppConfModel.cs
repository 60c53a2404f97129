namespace ECAddin.DORDAVIO.Model
{
    /// <summary>
    /// このモデルはアプリケーションの設定用で、(app.config)モデルではありません。
    /// </summary>
    public class StoreAmazonAppConfModel
    {
        /// <summary>
        /// ストアアカウント
        /// </summary>
        public string ストアアカウント { get; set; }
        /// <summary>
        /// AWSアクセスキー
        /// </summary>
        public string AWSアクセスキー { get; set; }
        /// <summary>
        /// シークレットキー
        /// </summary>
        public string シークレットキー { get; set; }
        /// <summary>
        /// マーチャントID
        /// </summary>
        public string マーチャントID { get; set; }
        /// <summary>
        /// マーケットプレイスID
        /// </summary>
        public string マーケットプレイスID { get; set; }
        /// <summary>
        /// サービスURL
        /// </summary>
        public string サービスURL { get; set; }
    }
}
