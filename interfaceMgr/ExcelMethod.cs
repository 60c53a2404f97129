using System;

namespace interfaceMgr
{
    /// <summary>
    /// Excel 列番号・列記号の変換
    /// </summary>
    public class ExcelMethod
    {
        /// <summary>
        /// 列番号（1始まり）を列記号に変換します。1 → "A"、27 → "AA"
        /// </summary>
        public string R1ToA(int col)
        {
            if (col < 1 || col > 16384) throw new ArgumentOutOfRangeException("col");
            string s = "";
            for (; col > 0; col = (col - 1) / 26)
            {
                s = (char)('A' + (col - 1) % 26) + s;
            }
            return s;
        }

        /// <summary>
        /// 列記号を列番号（1始まり）に変換します。"AA" → 27
        /// </summary>
        public int AToR1(string col)
        {
            int n = 0;
            foreach (char c in col.ToUpper())
            {
                n = n * 26 + (c - 'A' + 1);
            }
            return n;
        }
    }

    /// <summary>
    /// WebAPI の接続先ホスト（設定で置き換え可能）
    /// </summary>
    public static class ApiHost
    {
        /// <summary>
        /// 設定 key の値（末尾の "/" を除く）を返します。未設定・空の場合は literal を返します。
        /// </summary>
        public static string Base(string key, string literal)
        {
            string s = System.Configuration.ConfigurationManager.AppSettings[key];
            if (string.IsNullOrWhiteSpace(s)) return literal;
            s = s.Trim();
            return s.EndsWith("/") ? s.Substring(0, s.Length - 1) : s;
        }
    }
}
