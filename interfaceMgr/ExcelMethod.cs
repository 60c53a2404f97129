/*
 * Converts between 1-based Excel column numbers and column letters in bijective base 26, where no
 * digit stands for zero, so Z is 26 and AA follows it.
 */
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
            // For 27, (27-1)%26 gives 0, so "A", and col becomes 1, which gives another "A": "AA".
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
}
