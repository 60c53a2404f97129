namespace ECAddin.DORDAVIO.Model
{
    /// <summary>
    /// このモデルはアプリケーションの設定用で、(app.config)モデルではありません。
    /// </summary>
    public class StoreRakutenAppConfModel
    {
        /// <summary>
        /// ストア番号
        /// </summary>
        public string ストア番号 { get; set; }
        /// <summary>
        /// ストア名
        /// </summary>
        public string ストア名 { get; set; }
        /// <summary>
        /// ストアURL
        /// </summary>
        public string ストアURL { get; set; }
        /// <summary>
        /// サービスシークレット
        /// </summary>
        public string サービスシークレット { get; set; }
        /// <summary>
        /// ライセンスキー
        /// </summary>
        public string ライセンスキー { get; set; }
        /// <summary>
        /// 更新日
        /// </summary>
        public string 更新日 { get; set; }
    }
}
