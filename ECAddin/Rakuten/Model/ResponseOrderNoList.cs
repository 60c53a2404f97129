using System.Collections.Generic;

namespace ECAddin.Rakuten.Model
{
    /// <summary>
    /// 注文検索（searchOrder）結果 注文番号リスト
    /// </summary>
    public class ResponseOrderNoList
    {
        /// <summary>
        /// 注文番号
        /// </summary>
        public List<string> OrderNumberList { set; get; }
    }
}
