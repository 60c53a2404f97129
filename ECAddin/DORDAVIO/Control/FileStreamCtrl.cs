/*
 * Reads the whole file into memory at once; exceptions such as a missing file propagate to the
 * caller.
 */
using System.IO;

namespace ECAddin.DORDAVIO.Control
{
    /// <summary>
    /// ファイル読込コントロールクラス
    /// </summary>
    public static class FileStreamCtrl
    {
        /// <summary>
        /// ファイルの内容をバイト配列で返します。
        /// </summary>
        public static byte[] ReadFileAsBytes(string path)
        {
            return File.ReadAllBytes(path);
        }
    }
}
