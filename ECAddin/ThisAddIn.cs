using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin
{
    /// <summary>
    /// アドイン本体（VSTO が生成するコードに相当）。ホスト（Excel）が Application を渡して作成します。
    /// </summary>
    public partial class ThisAddIn
    {
        /// <summary>
        /// ホストの Excel アプリケーション
        /// </summary>
        public Excel.Application Application { get; set; }
    }

    /// <summary>
    /// VSTO のグローバル（ホストが起動時に設定します）
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Static with a public setter, and null until the host assigns it at startup, so anything
        /// reading it earlier gets null.
        /// </summary>
        public static ThisAddIn ThisAddIn { get; set; }

        public static Microsoft.Office.Tools.Excel.ApplicationFactory Factory { get; set; }

        public static ThisRibbonCollection Ribbons { get; set; }
    }

    /// <summary>
    /// アドインのリボン一覧
    /// </summary>
    public partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
    }
}
