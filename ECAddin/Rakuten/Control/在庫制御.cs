namespace ECAddin.Rakuten.Control
{
    public static class 在庫制御
    {
        /// <summary>
        /// 在庫更新
        /// </summary>
        /// <param name="xlWSA"></param>
        /// <param name="accesstoken"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool UpdateCtrl(Microsoft.Office.Interop.Excel.Worksheet xlWSA, string accesstoken, out string msg)
        {
            // msg is assigned before returning, so callers always receive a non-null string.
            msg = "";
            bool flgErr = true;    // true : エラーなし
            return (flgErr);
        }
    }
}
