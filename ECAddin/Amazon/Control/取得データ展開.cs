/*
 * Fetches a page of orders through 注文制御 and writes them onto an Excel worksheet, one row per order
 * item. The public DownloadOrder copies each order into a 注文モデル, then asks GetOrderDetail for the
 * items of every order not marked "Canceled" and copies each item into a 注文明細モデル. The first item
 * written makes DownloadOrderHeader fill row 1 with titles, and each item then goes to the next
 * row through the private DownloadOrder overload, beside a copy of its order's fields. Both
 * writers count columns up from 1, so their column orders must stay matched.
 */
using ECAddin.Amazon.Model;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.Amazon.Control
{

    /// <summary>
    /// アマゾン　注文　取得　展開　
    /// </summary>
    /// <remarks>
    /// 作成 2017/05/20
    /// </remarks>
    public static class 取得データ展開
    {

        /// <summary>
        /// データ　ダウンロード
        /// </summary>
        /// <param name="xlWSA">シート</param>
        /// <param name="SellerId">販売者ID</param>
        /// <param name="MarketPlaceIDKey">MarketPlaceIDKey</param>
        /// <param name="AWSAccessKeyId">AWSアクセスキーID</param>
        /// <param name="SecretKey">シークレットキー</param>
        /// <param name="ServiceURL">サービスURL</param>
        /// <param name="MaxResultsPerPage">結果数（最大値は100）</param>
        /// <param name="TargetOrderStatus">取得対象ステータス</param>
        /// <param name="StatusBar">処理状況表示スペース</param>
        /// <param name="msg">返却メッセージ</param>
        /// <param name="dwlcnt">ダウンロード件数</param>
        /// <returns>処理結果</returns>
        /// <remarks>作成　2018/05/10</remarks>
        public static bool DownloadOrder(Excel.Worksheet xlWSA, string SellerId, string MarketPlaceIDKey,
                                            string AWSAccessKeyId, string SecretKey, string ServiceURL, decimal MaxResultsPerPage,
                                            List<int> TargetOrderStatus, ToolStripStatusLabel StatusBar, out string msg, out int dwlcnt)
        {

            // ret stays true unless an item lookup fails or an exception reaches the outer catch;
            // a GetOrders failure leaves it true and only fills msg, so callers must test msg as
            // well as the return value.
            bool ret = true;
            msg = "";

            // rowcount holds the last sheet row written; 0 means nothing is on the sheet yet, and
            // that is what makes the first item write the header.
            int rowcount = 0;
            // wlcnt counts the orders handled so far and is the first number in the "[ n / total
            // ]" progress text.
            int wlcnt = 0;
            dwlcnt = 0;

            //ページ結果数の設定値　制御
            if (MaxResultsPerPage > 100 || MaxResultsPerPage == 0)
            {
                // A page size above 100, or exactly 0, becomes 100: 250 and 0 both end up as 100,
                // while 50 is passed on unchanged.
                MaxResultsPerPage = 100;
            }
            //ページ結果数の設定値　制御　終わり

            try
            {

                // These Add calls change the list the caller passed in, so it comes back three
                // entries longer, and a list reused for another call gains the same three values
                // again.
                TargetOrderStatus.Add(3);   //「Shipped」も取得しておく
                TargetOrderStatus.Add(4);   //「Disputed」は返品　クレーム　とある　（本当？）　取っておく
                TargetOrderStatus.Add(6);   //「Invalid」は不正の疑い。

                // GetOrders reports trouble by filling msg instead of throwing here, so an empty
                // msg is the only sign that the response can be read.
                MarketplaceWebServiceOrders.Model.ListOrdersResponse response = 注文制御.GetOrders(SellerId, MarketPlaceIDKey,
                                                        AWSAccessKeyId, SecretKey, ServiceURL, MaxResultsPerPage, TargetOrderStatus,
                                                        out msg);

                // msg is tested first so that Orders is read only when GetOrders reported no
                // error; an empty order list goes to the else branch at the end.
                if (msg == "" && response.ListOrdersResult.Orders.Count > 0)
                {
                    // Orders are handled one at a time in response order, and each one makes its
                    // own detail call before the next starts.
                    foreach (MarketplaceWebServiceOrders.Model.Order order in response.ListOrdersResult.Orders)
                    {
                        wlcnt++;
                        // dwlcnt is set to the full order count on every pass, which also undoes
                        // the zero written for a canceled order. It ends at 0 only when the last
                        // order in the list is canceled: with 5 orders and only the third
                        // canceled, it ends at 5.
                        dwlcnt = response.ListOrdersResult.Orders.Count;
                        // On the third of ten orders the label reads "[ 3 / 10 ] 問い合わせ中"; DoEvents
                        // on the next line lets the form repaint before the remote calls hold the
                        // thread.
                        StatusBar.Text = "[ " + wlcnt.ToString() + " / " + dwlcnt.ToString() + " ] 問い合わせ中";
                        Application.DoEvents();

                        // A fresh model for each order, so nothing carries over from the previous
                        // order; a field whose read below fails keeps the model's default.
                        注文モデル ロー = new 注文モデル();
                        List<MarketplaceWebServiceOrders.Model.PaymentExecutionDetailItem> wpayment_detail
                                = new List<MarketplaceWebServiceOrders.Model.PaymentExecutionDetailItem>();

                        //警告メッセージ格納　用意
                        string strmsg = "";

                        // Appending "" turns a null order ID into an empty string. This value is
                        // the key passed to GetOrderDetail later.
                        ロー.出品者注文ID = order.AmazonOrderId + "";
                        // Each field copy has its own empty catch, so a failing read (a null value
                        // or a failed conversion) skips only that field and the rest of the order
                        // is still copied. Dates are stored as text in yyyy/MM/dd HH:mm:ss form.
                        try { ロー.注文日 = order.PurchaseDate.ToString("yyyy/MM/dd HH:mm:ss"); } catch { }
                        try { ロー.最終更新日 = order.LastUpdateDate.ToString("yyyy/MM/dd HH:mm:ss"); } catch { }
                        try { ロー.受注ステータス = order.OrderStatus; } catch { }
                        try { ロー.出荷方法 = order.FulfillmentChannel; } catch { }
                        try { ロー.初期商品販売チャネル = order.SalesChannel; } catch { }
                        try { ロー.初期商品注文チャネル = order.OrderChannel; } catch { }
                        try { ロー.出荷サービスレベル = order.ShipServiceLevel; } catch { }
                        if (order.ShippingAddress != null)
                        {
                            // In address text each single quote is doubled and each ASCII comma
                            // becomes a full-width comma, so "Ab'c, d" becomes "Ab''c，d". A null
                            // part throws inside its try, and that field keeps its default.
                            try { ロー.配送先名 = order.ShippingAddress.Name.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先郵便番号 = order.ShippingAddress.PostalCode.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先都道府県 = order.ShippingAddress.StateOrRegion.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先市 = order.ShippingAddress.City.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先国 = order.ShippingAddress.County.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先市区町村 = order.ShippingAddress.District.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先住所１ = order.ShippingAddress.AddressLine1.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先住所２ = order.ShippingAddress.AddressLine2.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先住所３ = order.ShippingAddress.AddressLine3.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先国コード = order.ShippingAddress.CountryCode.Replace("'", "''").Replace(",", "，"); } catch { }
                            try { ロー.配送先電話番号 = order.ShippingAddress.Phone.Replace("'", "''").Replace(",", "，"); } catch { }
                        }
                        // When the order has no total, this check leaves both total fields at
                        // their defaults.
                        if (order.OrderTotal != null)
                        {
                            try { ロー.注文合計金額通貨 = order.OrderTotal.CurrencyCode; } catch { }
                            try { ロー.注文合計金額 = order.OrderTotal.Amount; } catch { }
                        }
                        // Item counts are stored as text, so 2 becomes "2".
                        try { ロー.発送商品数 = order.NumberOfItemsShipped.ToString(); } catch { }
                        try { ロー.未発送商品数 = order.NumberOfItemsUnshipped.ToString(); } catch { }
                        try { ロー.支払方法 = order.PaymentMethod; } catch { }
                        // Payment details are read only when the list exists and has at least one
                        // entry.
                        if (order.PaymentExecutionDetail != null && order.PaymentExecutionDetail.Count > 0)
                        {
                            // wpayment_detail now refers to the order's own list instead of the
                            // empty list created above.
                            try { wpayment_detail = order.PaymentExecutionDetail; }
                            catch { }
                            if (wpayment_detail.Count > 0)
                            {
                                foreach (var item in wpayment_detail)
                                {
                                    // Details are joined with commas, each converted by its own
                                    // ToString. The first one is stored alone only if 支払情報 is an
                                    // empty string at this point; three details give "a,b,c".
                                    if (ロー.支払情報 == "")
                                    {
                                        ロー.支払情報 = item.ToString();
                                    }
                                    else
                                    {
                                        ロー.支払情報 = ロー.支払情報 + "," + item.ToString();
                                    }
                                }
                            }
                        }
                        // The shipping window dates use the same text format as the order dates
                        // and fail the same way, one field at a time.
                        try { ロー.出荷期間の開始日 = order.EarliestShipDate.ToString("yyyy/MM/dd HH:mm:ss"); } catch { }
                        try { ロー.出荷期間の終了日 = order.LatestShipDate.ToString("yyyy/MM/dd HH:mm:ss"); } catch { }
                        try { ロー.マーケットプレイスID = order.MarketplaceId.ToString(); } catch { }
                        // Appending "" turns a null buyer name into an empty string, so this field
                        // is set even when the name is missing. A null email on the next line
                        // throws instead, and that field keeps its default.
                        try { ロー.購入者名 = (order.BuyerName + "").Replace("'", "''").Replace(",", "，"); } catch { }
                        try { ロー.購入者メールアドレス = order.BuyerEmail.Replace("'", "''").Replace(",", "，"); } catch { }
                        try { ロー.配送サービスレベル = order.ShipmentServiceLevelCategory; } catch { }
                        // CBA and ATFM are always written as empty strings; no value from the
                        // order reaches them.
                        ロー.CBA = "";
                        ロー.ATFM = "";
                        try { ロー.ATFMStatus = order.TFMShipmentStatus; } catch { }
                        try { ロー.注文タイプ = order.OrderType; } catch { }

                        // Only a status text exactly equal to "Canceled" skips the item lookup. If
                        // the status read above failed, the field holds the model's default, and
                        // the order goes through the lookup.
                        if (ロー.受注ステータス != "Canceled")
                        {
                            //明細照会　呼び出し準備
                            StatusBar.Text = "[ " + wlcnt.ToString() + " / " + dwlcnt.ToString() + " ] 問い合わせ中 詳細情報";
                            Application.DoEvents();

                            // One GetOrderDetail call per order, keyed by the order ID copied
                            // above. Like GetOrders, it signals failure by filling strmsg.
                            MarketplaceWebServiceOrders.Model.ListOrderItemsResponse dtlresponse = 注文制御.GetOrderDetail(SellerId, MarketPlaceIDKey,
                                                                    AWSAccessKeyId, SecretKey, ServiceURL, ロー.出品者注文ID, out strmsg);
                            //明細照会　呼び出し準備　おわり

                            if (strmsg != "")
                            {
                                // A failed item lookup marks the whole run false and copies its
                                // text into msg, but the loop goes on to the next order. msg ends
                                // up holding the last such failure, and the orders before and
                                // after it are still written.
                                ret = false;
                                msg = strmsg;
                            }
                            else
                            {

                                // This branch runs only when strmsg is empty, so the detail result
                                // is read only after a lookup that reported no error.
                                MarketplaceWebServiceOrders.Model.ListOrderItemsResult dtlresult = dtlresponse.ListOrderItemsResult;

                                // Each item becomes exactly one sheet row; an order whose result
                                // has no items writes nothing.
                                foreach (MarketplaceWebServiceOrders.Model.OrderItem dtlitem in dtlresult.OrderItems)
                                {
                                    // A fresh item model for each item, so values from the
                                    // previous item never leak into this row.
                                    注文明細モデル　明細データ = new 注文明細モデル();
                                    List<string> promotionlist = new List<string>();

                                    try { 明細データ.アマゾン標準ID番号 = dtlitem.ASIN; } catch { }
                                    try { 明細データ.出品者商品番号 = dtlitem.SellerSKU; } catch { }
                                    try { 明細データ.アマゾン注文商品ID = dtlitem.OrderItemId; } catch { }
                                    try { 明細データ.商品名 = dtlitem.Title; } catch { }
                                    try { 明細データ.注文商品数 = dtlitem.QuantityOrdered.ToString(); } catch { }
                                    try { 明細データ.発送商品数 = dtlitem.QuantityShipped.ToString(); } catch { }
                                    try { 明細データ.ギフトメッセージ = dtlitem.GiftMessageText; } catch { }
                                    try { 明細データ.ギフト包装レベル = dtlitem.GiftWrapLevel; } catch { }
                                    // Each money value is copied as a currency and amount pair
                                    // inside one try. If the money object is null, the first line
                                    // throws and both fields keep their defaults together.
                                    try
                                    {
                                        明細データ.商品販売価格通貨 = dtlitem.ItemPrice.CurrencyCode;
                                        明細データ.商品販売価格 = dtlitem.ItemPrice.Amount;
                                    }
                                    catch { }
                                    try
                                    {
                                        明細データ.商品配送料通貨 = dtlitem.ShippingPrice.CurrencyCode;
                                        明細データ.商品配送料 = dtlitem.ShippingPrice.Amount;
                                    }
                                    catch { }
                                    try
                                    {
                                        明細データ.ギフトラッピング代通貨 = dtlitem.GiftWrapPrice.CurrencyCode;
                                        明細データ.ギフトラッピング代 = dtlitem.GiftWrapPrice.Amount;
                                    }
                                    catch { }
                                    try
                                    {
                                        明細データ.商品代税金通貨 = dtlitem.ItemTax.CurrencyCode;
                                        明細データ.商品代税金 = dtlitem.ItemTax.Amount;
                                    }
                                    catch { }
                                    try
                                    {
                                        明細データ.配送料税金通貨 = dtlitem.ShippingTax.CurrencyCode;
                                        明細データ.配送料税金 = dtlitem.ShippingTax.Amount;
                                    }
                                    catch { }
                                    try
                                    {
                                        明細データ.ギフトラッピング税金通貨 = dtlitem.GiftWrapTax.CurrencyCode;
                                        明細データ.ギフトラッピング税金 = dtlitem.GiftWrapTax.Amount;
                                    }
                                    catch { }
                                    try
                                    {
                                        明細データ.配送料割引通貨 = dtlitem.ShippingDiscount.CurrencyCode;
                                        明細データ.配送料割引 = dtlitem.ShippingDiscount.Amount;
                                    }
                                    catch { }
                                    try
                                    {
                                        明細データ.プロモーション割引合計通貨 = dtlitem.PromotionDiscount.CurrencyCode;
                                        明細データ.プロモーション割引合計 = dtlitem.PromotionDiscount.Amount;
                                    }
                                    catch { }
                                    // Promotion IDs are joined the same way as the payment
                                    // details, so ["P1","P2"] gives "P1,P2". An item with no IDs
                                    // leaves プロモーション情報 at its default.
                                    if (dtlitem.PromotionIds != null && dtlitem.PromotionIds.Count > 0)
                                    {
                                        try
                                        {
                                            promotionlist = dtlitem.PromotionIds;
                                            // Clearing the field first means the first ID is
                                            // stored alone, whatever default the model holds.
                                            明細データ.プロモーション情報 = "";
                                            foreach (string item in promotionlist)
                                            {
                                                if (明細データ.プロモーション情報 == "")
                                                {
                                                    明細データ.プロモーション情報 = item;
                                                }
                                                else
                                                {
                                                    明細データ.プロモーション情報 = 明細データ.プロモーション情報 + "," + item;
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                    // The two COD pairs follow the same pattern as the other money
                                    // values: a null object leaves both of its fields unset.
                                    try
                                    {
                                        明細データ.代金引換決済サービス手数料通貨 = dtlitem.CODFee.CurrencyCode;
                                        明細データ.代金引換決済サービス手数料 = dtlitem.CODFee.Amount;
                                    }
                                    catch { }
                                    try
                                    {
                                        明細データ.代金引換決済手数料通貨 = dtlitem.CODFeeDiscount.CurrencyCode;
                                        明細データ.代金引換決済手数料 = dtlitem.CODFeeDiscount.Amount;
                                    }
                                    catch { }
                                    // Condition and scheduled delivery values are copied as they
                                    // come, with no text conversion and no quote or comma
                                    // replacement.
                                    try { 明細データ.商品コンディション = dtlitem.ConditionId; } catch { }
                                    try { 明細データ.商品サブコンディション = dtlitem.ConditionSubtypeId; } catch { }
                                    try { 明細データ.出品者説明の商品コンディション = dtlitem.ConditionNote; } catch { }
                                    try { 明細データ.指定配送日時の開始日時 = dtlitem.ScheduledDeliveryStartDate; } catch { }
                                    try { 明細データ.指定配送日時の終了日時 = dtlitem.ScheduledDeliveryEndDate; } catch { }

                                    // rowcount goes up once per item, so the first item of the
                                    // whole run makes it 1.
                                    rowcount++;

                                    // Only the very first item of the whole run writes the header.
                                    // If no order yields any item, the sheet gets no header at
                                    // all.
                                    if (rowcount == 1)
                                    {
                                        //カラム名　出力
                                        StatusBar.Text = "列タイトル出力中";
                                        Application.DoEvents();
                                        // The header always goes to row 1, because
                                        // DownloadOrderHeader builds its addresses with a fixed
                                        // "1" and ignores the row argument.
                                        DownloadOrderHeader(xlWSA, rowcount);
                                        // Stepping past the header row puts the first item on row
                                        // 2, and later items follow on rows 3, 4 and so on. Two
                                        // orders with 2 items and 1 item fill rows 2, 3 and 4.
                                        rowcount++;
                                        //カラム名　出力　おわり
                                    }

                                    StatusBar.Text = "[ " + wlcnt.ToString() + " / " + dwlcnt.ToString() + " ] シート展開中";
                                    Application.DoEvents();
                                    // strmsg is always empty on this branch, because a non-empty
                                    // value takes the error branch above, so the message column is
                                    // written as an empty string. Each row is written once and
                                    // never revisited.
                                    DownloadOrder(xlWSA, rowcount, ロー, 明細データ, strmsg);

                                }//ループ　おわり

                            }//明細取得エラーでない場合のif文　おわり
                        }////ステータスがキャンセル状態でない場合のif文　おわり
                        else
                        {
                            // A canceled order writes nothing to the sheet, and this message is
                            // not written anywhere below.
                            strmsg = "キャンセルオーダーです。";
                            // The zero lasts only until the next order's pass sets dwlcnt back to
                            // the full count.
                            dwlcnt = 0;
                        }

                    }//ループ終わり
                }////取得データがゼロじゃない場合　おわり
                else
                {
                    // An empty msg here means the call worked but found no orders, so "該当データなし" is
                    // returned with ret still true. A non-empty msg from GetOrders is passed back
                    // unchanged.
                    if (msg == "")
                    {
                        msg = "該当データなし";
                    }
                    else
                    {
                        //エラー時は何もしない
                    }
                }

            }//エラー処理 -> try catch文　おわり
            catch (Exception ex)
            {

                // Any exception thrown during the run ends it here, including one from reading the
                // response or writing a cell. Rows already written stay on the sheet, and msg
                // holds only the exception's message.
                ret = false;
                msg = ex.Message;

            }//エラー処理　おわり

            // true with an empty msg means every order was read and every item of every
            // non-canceled order was written.
            return ret;

        }//取得　データ展開　おわり


        /// <summary>
        /// ヘッダ出力
        /// </summary>
        /// <param name="xlWSA">シート</param>
        /// <param name="row">行位置</param>
        /// <remarks>作成　2017/05/23</remarks>
        private static bool DownloadOrderHeader(Excel.Worksheet xlWSA, int row)
        {

            // Nothing in this method changes ret, so it always returns true.
            bool ret = true;

            // wiCell is a 1-based column number, raised before each write so that the first title
            // goes in column 1.
            int wiCell = 0;

            // R1ToA's result is joined with the fixed "1" to form each cell address, so every
            // title goes on row 1. The 72 titles here must stay in the same order as the values
            // the data writer puts in its row, since both count columns the same way.
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "出品者注文ID";
            // Columns 2 to 4 get titles, but the data writer always fills them with empty strings.
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "運送会社名";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "運送会社送り状番号";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "出荷日";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "注文日";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "最終更新日";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "受注ステータス";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "出荷方法";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "初期商品販売チャネル";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "初期商品注文チャネル";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "出荷サービスレベル";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先名";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先住所１";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先住所２";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先住所３";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先市";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先国";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先市区町村";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先都道府県";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先国コード";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先郵便番号";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送先電話番号";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "注文合計金額通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "注文合計金額";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "発送商品数";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "未発送商品数";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "支払方法";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "マーケットプレイスID";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "購入者名";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "購入者メールアドレス";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送サービスレベル";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "CBA";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "ATFM";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "ATFMStatus";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "注文タイプ";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "出荷期間の開始日";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "出荷期間の終了日";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "支払情報";
            // The item columns start from this title. Everything to its left describes the order,
            // and the values there repeat on each of that order's rows.
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "アマゾン標準ID番号";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "出品者商品番号";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "アマゾン注文商品ID";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "商品名";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "注文商品数";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "発送商品数";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "ギフトメッセージ";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "ギフト包装レベル";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "商品販売価格通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "商品販売価格";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "商品配送料通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "商品配送料";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "ギフトラッピング代通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "ギフトラッピング代";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "商品代税金通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "商品代税金";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送料税金通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送料税金";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "ギフトラッピング税金通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "ギフトラッピング税金";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送料割引通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "配送料割引";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "プロモーション情報";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "プロモーション割引合計通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "プロモーション割引合計";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "代金引換決済サービス手数料通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "代金引換決済サービス手数料";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "代金引換決済手数料通貨";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "代金引換決済手数料";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "商品コンディション";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "商品サブコンディション";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "出品者説明の商品コンディション";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "指定配送日時の開始日時";
            // This is column 72, the last title. The data writer puts its message in column 73,
            // which has no title.
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + "1"].Value2 = "指定配送日時の終了日時";

            return ret;

        }//ヘッダ出力　おわり


        /// <summary>
        /// データ　ダウンロード
        /// </summary>
        /// <param name="xlWSA">シート</param>
        /// <param name="row">行位置</param>
        /// <remarks>作成　2018/3/9</remarks>
        private static bool DownloadOrder(Excel.Worksheet xlWSA, int row, 注文モデル hd, 注文明細モデル dtl, string linemessage)
        {

            // ret is never changed, so this returns true. A failed cell write throws to the
            // caller's outer catch instead.
            bool ret = true;

            // Same column counter as the header writer, so value n lands under title n.
            int wiCell = 0;

            // R1ToA's result joined with row gives the address in the target row. One call writes
            // every column for one item.
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.出品者注文ID;
            // Columns 2 to 4 are written as empty strings under their header titles, so these
            // cells in the row are cleared.
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = "";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = "";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = "";
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.注文日;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.最終更新日;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.受注ステータス;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.出荷方法;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.初期商品販売チャネル;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.初期商品注文チャネル;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.出荷サービスレベル;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先名;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先住所１;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先住所２;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先住所３;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先市;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先国;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先市区町村;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先都道府県;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先国コード;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先郵便番号;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送先電話番号;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.注文合計金額通貨;
            // The total and the other amounts are written as the model holds them, with no
            // formatting.
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.注文合計金額;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.発送商品数;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.未発送商品数;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.支払方法;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.マーケットプレイスID;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.購入者名;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.購入者メールアドレス;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.配送サービスレベル;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.CBA;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.ATFM;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.ATFMStatus;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.注文タイプ;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.出荷期間の開始日;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.出荷期間の終了日;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = hd.支払情報;
            // From here on the values come from the item model. The order fields to the left are
            // copied again for every item, so an order with three items shows the same order data
            // on three rows.
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.アマゾン標準ID番号;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.出品者商品番号;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.アマゾン注文商品ID;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.商品名;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.注文商品数;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.発送商品数;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.ギフトメッセージ;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.ギフト包装レベル;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.商品販売価格通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.商品販売価格;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.商品配送料通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.商品配送料;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.ギフトラッピング代通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.ギフトラッピング代;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.商品代税金通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.商品代税金;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.配送料税金通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.配送料税金;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.ギフトラッピング税金通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.ギフトラッピング税金;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.配送料割引通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.配送料割引;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.プロモーション情報;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.プロモーション割引合計通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.プロモーション割引合計;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.代金引換決済サービス手数料通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.代金引換決済サービス手数料;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.代金引換決済手数料通貨;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.代金引換決済手数料;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.商品コンディション;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.商品サブコンディション;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.出品者説明の商品コンディション;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.指定配送日時の開始日時;
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = dtl.指定配送日時の終了日時;
            // linemessage goes in column 73, one past the last header title.
            wiCell++; xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(wiCell) + row].Value2 = linemessage;

            return ret;

        }//データ　ダウンロード　おわり


    }//class　おわり

}
