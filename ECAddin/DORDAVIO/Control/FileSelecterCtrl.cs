/*
 * Shows a file-open dialog limited to one extension and returns the chosen path.
 */
using System.Windows.Forms;

namespace ECAddin.DORDAVIO.Control
{
    /// <summary>
    /// ファイル選択コントロールクラス
    /// </summary>
    public static class FileSelecterCtrl
    {
        /// <summary>
        /// ファイルを開くダイアログを表示し、選択されたファイルのパスを返します。キャンセル時は "" を返します。
        /// </summary>
        public static string ファイルを開く(string filter, string ext)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // Builds a single filter entry; for example, filter "CSV" and ext "csv" give
                // "CSVファイル(*.csv)|*.csv".
                dlg.Filter = filter + "ファイル(*." + ext + ")|*." + ext;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    return dlg.FileName;
                }
            }
            // Reached on cancel or close, so callers test for "" to detect that no file was
            // chosen.
            return "";
        }
    }
}
