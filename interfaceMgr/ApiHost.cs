namespace interfaceMgr
{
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
