/*
 * Supplies the ribbon's button images: every property calls 空白, which builds a new 32 by 32
 * Bitmap, so each read returns a separate blank image that the caller owns and may dispose.
 */
using System.Drawing;

namespace ECAddin.Properties
{
    /// <summary>
    /// リボンの画像リソース（画像はリポジトリに無いため、空白のプレースホルダーを返します）
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap yahoo { get { return 空白(); } }
        internal static Bitmap amazon { get { return 空白(); } }
        internal static Bitmap rakuten { get { return 空白(); } }
        internal static Bitmap bcart { get { return 空白(); } }
        internal static Bitmap download_fileG64 { get { return 空白(); } }
        internal static Bitmap uploadg64 { get { return 空白(); } }
        internal static Bitmap boxg64 { get { return 空白(); } }
        internal static Bitmap interface64 { get { return 空白(); } }
        internal static Bitmap sort32 { get { return 空白(); } }
        internal static Bitmap files_and_folders64 { get { return 空白(); } }

        private static Bitmap 空白()
        {
            // A fresh object per call means no image instance is shared between ribbon controls.
            return new Bitmap(32, 32);
        }
    }
}
