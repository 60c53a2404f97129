/*
 * Column helpers for worksheets: SearchCOLPosition turns each column number into a letter through
 * R1ToA, which delegates to interfaceMgr.ExcelMethod, and reads one header cell at a time.
 */
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.DORDAVIO.Control
{
    /// <summary>
    /// Excel シート操作コントロールクラス
    /// </summary>
    public static class ExcelCtrl
    {
        /// <summary>
        /// 列番号（1始まり）を列記号に変換します。
        /// </summary>
        public static string R1ToA(int col)
        {
            return new interfaceMgr.ExcelMethod().R1ToA(col);
        }

        /// <summary>
        /// 指定行の1列目から maxColumn 列目までを検索し、title と一致するセルの列記号を返します。無ければ "" を返します。
        /// </summary>
        public static string SearchCOLPosition(Excel.Worksheet sheet, string title, int row, int maxColumn)
        {
            // Linear scan with one COM read per column; a header that is missing, with maxColumn
            // 16000, costs 16000 reads before "" is returned.
            for (int col = 1; col <= maxColumn; col++)
            {
                string colnm = R1ToA(col);
                // An empty cell compares as "", so searching for an empty title returns the first
                // blank column.
                if ((sheet.Range[colnm + row].Value2 + "") == title)
                {
                    return colnm;
                }
            }
            return "";
        }
    }
}
