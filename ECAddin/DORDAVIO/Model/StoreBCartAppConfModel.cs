namespace ECAddin.DORDAVIO.Model
{
    /// <summary>
    /// Every value is a string, and unset properties stay null.
    /// </summary>
    public class StoreBCartAppConfModel
    {
        /// <summary>
        /// ストア名
        /// </summary>
        public string ストア名 { get; set; }
        /// <summary>
        /// トークン
        /// </summary>
        public string トークン { get; set; }
        /// <summary>
        /// ステータス変更値
        /// </summary>
        public string ステータス変更値 { get; set; }
    }
}
