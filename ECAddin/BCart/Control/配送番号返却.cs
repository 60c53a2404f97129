/*
 * Fills the B-cart order ID, order number and shipment ID columns of an Excel sheet by matching
 * each row's phone-number cell against a list of unshipped shipments fetched from the B-cart API.
 * The entry method reads column positions from header row 1 through a user-control interface
 * created from the supplied assembly, and colors the header cells. It then loads the unshipped
 * list, but only if the list is still empty, and scans data rows from row 2 until it meets a blank
 * matching cell. Each order is looked up in the cached order and detail lists first, and fetched
 * by shipment ID only on a miss; the fetch also adds its results to those caches. The same caches
 * are handed to the order-info form, so the form sees orders fetched during the sheet pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using interfaceMgr;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.BCart.Control
{
    //--------------------------------
    //配送番号返却
    //--------------------------------

    public class 配送番号返却
    {
        /// <summary>
        /// Cached orders. They are looked up through the first cached detail's order_id and filled
        /// by the per-shipment API fetch.
        /// </summary>
        public List<interfaceMgr.OrderModel> 受注 { set; get; }
        /// <summary>
        /// Cached order details, linked to shipments by logistics_id and to orders by order_id.
        /// </summary>
        public List<interfaceMgr.OrderDtlModel> 受注明細 { set; get; }
        /// <summary>
        /// Unshipped shipments matched by tel. They are loaded only while the list is empty, so
        /// later calls on the same instance reuse the first result.
        /// </summary>
        public List<interfaceMgr.LogisticsModel> 未配送リスト { set; get; }
        public interfaceMgr.列タイトルModel title { set; get; }

        /// <summary>
        /// All three lists start empty, so the first sheet pass always queries the API for the
        /// unshipped list.
        /// </summary>
        public 配送番号返却()
        {
            this.受注 = new List<interfaceMgr.OrderModel>();
            this.受注明細 = new List<interfaceMgr.OrderDtlModel>();
            this.未配送リスト = new List<interfaceMgr.LogisticsModel>();
        }

        /// <summary>
        /// アルカンBカート配送番号返却
        /// </summary>
        /// <param name="plugindynamicBCartLogistics">アセンブリ</param>
        /// <param name="xlWSA">Worksheet</param>
        /// <param name="storename">ストア名</param>
        /// <param name="matchingtitle">紐づけデータ</param>
        /// <param name="基準日">基準日</param> 
        public void アルカンBカート配送番号返却(Assembly plugindynamicBCartLogistics, Excel.Worksheet xlWSA, string storename, string matchingtitle, string 基準日)
        {
            string errcd = "";
            // Row 1 is the header row used to resolve column letters; data rows start below it.
            int row = 1;

            //エラーチェック
            if (storename == "")
            {
                //ストア名が未選択の場合終了
                return;
            }

            //BカートのロジIFのインスタンス生成
            interfaceMgr.interfaceBCartLogisticsUserCtrl impBCart = ECAddin.OBIC.Control.Common.CreateInstanceBCartLogisticsUserCtrl(plugindynamicBCartLogistics, out errcd);

            //列情報取得
            this.title = impBCart.CreateTitle(xlWSA, row, matchingtitle);

            //Bカート情報を取得
            List<DORDAVIO.Model.StoreBCartAppConfModel> storeBCartinfo = new List<DORDAVIO.Model.StoreBCartAppConfModel>();
            // Store settings are read on every call; the store is then picked by an exact name
            // match.
            storeBCartinfo = DORDAVIO.Control.AppConfigStoreCtrl.GetStoreInfoBCart();
            DORDAVIO.Model.StoreBCartAppConfModel item = storeBCartinfo.Find(x => x.ストア名 == storename);

            // If no configured store has this name, the sheet is left untouched.
            if (item != null)
            {
                //色付け
                if (this.title.COLMatchingTitle != "")
                {
                    //--取得情報見出し付け----------------------------------
                    if (this.title.COLBカート受注ID != "")
                    {
                        // A cell address is built by appending the row number to a column letter,
                        // e.g. "C" and 1 give "C1".
                        xlWSA.Range[this.title.COLBカート受注ID + row.ToString()].Interior.Color = ColorTranslator.ToOle(Color.Yellow);
                    }
                    if (this.title.COLBカート受注番号 != "")
                    {
                        xlWSA.Range[this.title.COLBカート受注番号 + row.ToString()].Interior.Color = ColorTranslator.ToOle(Color.Yellow);
                    }
                    if (this.title.COLBカート発送ID != "")
                    {
                        xlWSA.Range[this.title.COLBカート発送ID + row.ToString()].Interior.Color = ColorTranslator.ToOle(Color.Yellow);
                    }
                    //------------------------------------------------------

                    //--紐づけ情報見出し付け----------------------------------
                    if (this.title.COLBカート受注ID != "")
                    {
                        // The matching column header is colored yellow-green, setting it apart
                        // from the yellow output headers.
                        xlWSA.Range[this.title.COLMatchingTitle + row.ToString()].Interior.Color = ColorTranslator.ToOle(Color.YellowGreen);
                    }
                    //------------------------------------------------------                   

                    if (this.未配送リスト.Count == 0)
                    {
                        //未配送リスト取得
                        this.Bカート未配送情報取得(plugindynamicBCartLogistics, item.トークン, 基準日);
                    }

                    // The scan has no fixed end row; it stops at the first blank matching cell, so
                    // rows after a gap are not processed.
                    bool wEndFlg = false;
                    string TEL = "";
                    int i = 1;
                    while (wEndFlg != true)
                    {
                        // i is incremented before the read, so the first row checked is 2.
                        i = i + 1;
                        // An empty cell yields null for Value2, and appending "" turns it into an
                        // empty string, which ends the loop.
                        TEL = xlWSA.Range[this.title.COLMatchingTitle + i.ToString()].Value2 + "";
                        if (TEL == "")
                        {
                            //終了
                            wEndFlg = true;
                        }
                        else
                        {
                            // Only the first shipment whose tel equals the cell text exactly is
                            // used; later shipments with the same number are ignored.
                            LogisticsModel logi = this.未配送リスト.Find(x => x.tel == TEL);
                            if (logi != null)
                            {
                                //受注情報取得
                                bool wBoo = false;
                                OrderModel ordInfo = new OrderModel();
                                List<OrderDtlModel> dtl = new List<OrderDtlModel>();
                                // The shipment id is held as a string and converted to int to
                                // compare with logistics_id; Convert.ToInt32 throws if it is not
                                // numeric.
                                dtl = this.受注明細.FindAll(x => x.logistics_id == Convert.ToInt32(logi.id));
                                if (dtl.Count > 0)
                                {
                                    // The order is taken from the first matching detail only.
                                    ordInfo = this.受注.Find(x => x.id == dtl[0].order_id);
                                    if (ordInfo != null)
                                    {
                                        // All three output cells are written on the same row as
                                        // the matched phone number.
                                        xlWSA.Range[this.title.COLBカート受注ID + i.ToString()].Value2 = ordInfo.id;
                                        xlWSA.Range[this.title.COLBカート受注番号 + i.ToString()].Value2 = ordInfo.code;
                                        xlWSA.Range[this.title.COLBカート発送ID + i.ToString()].Value2 = logi.id;
                                        wBoo = true;
                                    }
                                }
                                // Falls back to the API when no cached detail exists or the cached
                                // order is missing.
                                if (wBoo != true)
                                {
                                    //APIで取得
                                    ordInfo = this.Bカート受注情報取得(plugindynamicBCartLogistics, logi.id, item.トークン);
                                    if (ordInfo != null)
                                    {
                                        xlWSA.Range[this.title.COLBカート受注ID + i.ToString()].Value2 = ordInfo.id;
                                        xlWSA.Range[this.title.COLBカート受注番号 + i.ToString()].Value2 = ordInfo.code;
                                        xlWSA.Range[this.title.COLBカート発送ID + i.ToString()].Value2 = logi.id;
                                    }
                                }
                            }
                        }
                    }
                }                
            }
        }

        /// <summary>
        /// Bカート未配送情報取得
        /// </summary>
        /// <param name="plugindynamicBCartLogistics">アセンブリ</para>
        /// <param name="accesstoken">access_token</param>
        /// <param name="基準日">基準日</param>
        private void Bカート未配送情報取得(Assembly plugindynamicBCartLogistics, string accesstoken, string 基準日)
        {
            string errcd = "";
            //Bカートのインスタンス生成
            interfaceMgr.interfaceBCartLogisticsBCartAPI bCartapi = ECAddin.OBIC.Control.Common.CreateInstanceBCartLogisticsBCartAPI(plugindynamicBCartLogistics, out errcd);
            // An empty reference date selects the plain unshipped query.
            if (基準日 != "")
            {
                try
                {
                    // Convert.ToDateTime throws on an unparsable date. The catch below then uses
                    // the unshipped query instead, and it does the same if GetOrder itself throws.
                    DateTime idt = Convert.ToDateTime(基準日);
                    List<string> FindStatus = new List<string>();
                    // The date is passed as year-month-day with dashes, together with an empty
                    // status filter.
                    this.未配送リスト = bCartapi.GetOrder(accesstoken, FindStatus, idt.ToString("yyyy-MM-dd"), out errcd);
                }
                catch
                {
                    this.未配送リスト = bCartapi.GetUnshipOrder(accesstoken, out errcd);
                }
            }
            else
            {
                this.未配送リスト = bCartapi.GetUnshipOrder(accesstoken, out errcd);
            }
            // errcd holds the error text set by whichever API call ran last; any non-empty value
            // is raised as an exception, leaving the list as that call returned it.
            if (errcd != "")
            {
                throw new Exception(errcd);
            }
        }

        /// <summary>
        /// Bカート受注情報取得
        /// </summary>
        /// <param name="plugindynamicBCartLogistics">アセンブリ</para>
        /// <param name="logistics_id">logistics_id</param>
        /// <param name="accesstoken">access_token</param>
        private OrderModel Bカート受注情報取得(Assembly plugindynamicBCartLogistics, string logistics_id, string accesstoken)
        {
            string errcd = "";
            // Replaced by the out value of the API call; it is returned even when the call reports
            // failure.
            OrderModel ordInfo = new OrderModel();
            List<OrderDtlModel> orderDtl = new List<OrderDtlModel>();

            //Bカートのインスタンス生成
            interfaceMgr.interfaceBCartLogisticsBCartAPI bCartapi = ECAddin.OBIC.Control.Common.CreateInstanceBCartLogisticsBCartAPI(plugindynamicBCartLogistics, out errcd);

            //Bカート情報取得
            if (bCartapi.GetOrderDetailbyShipID(accesstoken, logistics_id, out ordInfo, out orderDtl, out errcd))
            {
                if (ordInfo != null)
                {
                    // List.Contains skips entries already in the cache, so repeat fetches do not
                    // add duplicates.
                    if (!this.受注.Contains(ordInfo))
                    {
                        this.受注.Add(ordInfo);
                    }
                }
                // The details are merged too, so later cache lookups for the same shipment can
                // succeed without another API call.
                foreach (OrderDtlModel item in orderDtl)
                {
                    if (!this.受注明細.Contains(item))
                    {
                        this.受注明細.Add(item);
                    }
                }
            }
            // May be null if the API returned no order; the caller then leaves the row's output
            // cells empty.
            return ordInfo;
        }

        /// <summary>
        /// 未配送リストフォーム呼出
        /// </summary>
        /// <param name="plugindynamicBCartLogistics">アセンブリ</para>
        /// <param name="rgBCartID">受注ID配置セル</param>
        /// <param name="rgBCartCD">受注コード配置セル</param>
        /// <param name="rgShipID">発送ID配置セル</param>
        /// <param name="ReferenceInfo">出荷・返品用情報</param>
        public void 未配送リストフォーム呼出(Assembly plugindynamicBCartLogistics, Excel.Range rgBCartID, Excel.Range rgBCartCD, Excel.Range rgShipID, interfaceMgr.参照元お届先情報 ReferenceInfo)
        {
            // Opens the order-info form with the current caches and the three target cells, so the
            // form shows only orders cached so far.
            string errcd = "";

            //Bカートネクストのインスタンス生成
            interfaceMgr.interfaceBCartLogisticsUserCtrl impBCart = ECAddin.OBIC.Control.Common.CreateInstanceBCartLogisticsUserCtrl(plugindynamicBCartLogistics, out errcd);

            //配送番号取得フォーム起動
            impBCart.ShowBCartOrderInfo(this.受注, this.受注明細, rgBCartID, rgBCartCD, rgShipID, ReferenceInfo);
        }
    }
}
