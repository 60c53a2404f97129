/*
 * Moves orders between the cart API wrapper 注文制御 and an Excel worksheet. One method pushes a
 * status change for a list of orders in batches. The other pages through orders of a given status
 * and writes them to the sheet, one row per order detail line. Both pause for intervalsecond
 * seconds after every 300 orders and show the resume time on Excel's status bar. Errors are
 * reported through msg, which callers should read as well as the return value.
 */
using ECAddin.BCart.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ECAddin.BCart.Control;
using interfaceMgr;
using Microsoft.Office.Interop.Excel;

namespace ECAddin.BCart.Control
{
    public static class 取得データ展開
    {
        /// <summary>
        /// Sends orders to 注文制御.UpdateOrderStatus in batches of 300, because a batch is flushed
        /// once its count passes 299, and waits after each full batch. The remainder is sent after
        /// the loop with no wait. For example, 650 orders give batches of 300 and 300, each
        /// followed by a wait, then 50. The method stops at the first failing batch and returns
        /// false with that batch's message; orders already sent keep their new status. An empty
        /// list makes no calls and returns true.
        /// </summary>
        public static bool UpdateOrderStatus(Worksheet xlWSA, string updatestatus, string token, int intervalsecond, List<注文情報Model> lst, out string msg, int upcnt = 100)
        {
            bool r = true;
            msg = "";
            List<注文情報Model> rowords = new List<注文情報Model>();
            foreach (var ord in lst)
            {
                rowords.Add(ord);
                if (rowords.Count > 299)
                {
                    try
                    {
                        if (!注文制御.UpdateOrderStatus(token, updatestatus, rowords, out msg))
                        {
                            r = false;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        r = false;
                        msg = ex.Message;
                        break;
                    }
                    rowords.Clear();
                    // DoEvents lets Excel repaint the status bar before Thread.Sleep blocks this
                    // thread for the whole wait.
                    xlWSA.Application.StatusBar = "ロック回避のため" + intervalsecond.ToString() + "秒間待機します。" + DateTime.Now.AddSeconds(intervalsecond).ToString("yyyy-MM-dd HH:mm:ss") + "に再開します。";
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(intervalsecond * 1000);
                    xlWSA.Application.StatusBar = "";
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            // The final partial batch is sent only if no earlier batch failed, so msg keeps the
            // first failure's text.
            if (r)
            {
                if (rowords.Count > 0)
                {
                    try
                    {
                        r = 注文制御.UpdateOrderStatus(token, updatestatus, rowords, out msg);
                    }
                    catch (Exception ex)
                    {
                        r = false;
                        msg = ex.Message;
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// 指定した対応状況の受注を取得し、シートへ展開する（1行目：タイトル、2行目以降：受注明細1件につき1行）
        /// </summary>
        public static bool DownloadNewOrder(Worksheet xlWSA, string targetstatus, string token, int intervalsecond, out string msg, out List<注文情報Model> orders, int maxcount = 100)
        {
            msg = "";
            orders = new List<注文情報Model>();
            try
            {
                // limit is clamped to 1..100 and also serves as the page size, so maxcount 0
                // becomes 1 and 250 becomes 100.
                int limit = maxcount < 1 ? 1 : (maxcount > 100 ? 100 : maxcount);
                int offset = 0;
                int waitcnt = 0;
                while (true)
                {
                    List<注文情報Model> page = 注文制御.GetOrder(targetstatus, token, out msg, offset, limit);
                    // A non-empty msg ends the download at once and still returns true. orders
                    // then holds only the earlier pages, and nothing is written to the sheet.
                    if (msg != "")
                    {
                        return true;
                    }
                    orders.AddRange(page);
                    waitcnt += page.Count;
                    // A page shorter than limit is the last one. When the total is an exact
                    // multiple of limit, one more request returns an empty page and ends the loop.
                    if (page.Count < limit)
                    {
                        break;
                    }
                    offset += limit;
                    // waitcnt counts orders fetched since the last pause, so with limit 100 the
                    // wait comes after every third full page.
                    if (waitcnt >= 300)
                    {
                        waitcnt = 0;
                        xlWSA.Application.StatusBar = "ロック回避のため" + intervalsecond.ToString() + "秒間待機します。" + DateTime.Now.AddSeconds(intervalsecond).ToString("yyyy-MM-dd HH:mm:ss") + "に再開します。";
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(intervalsecond * 1000);
                        xlWSA.Application.StatusBar = "";
                        System.Windows.Forms.Application.DoEvents();
                    }
                }

                if (orders.Count > 0)
                {
                    // These names are read back as property names by reflection below, so each
                    // must match a property of 注文ヘッダModel, 注文明細Model or 出荷Model exactly. An
                    // unknown name makes GetProperty return null, and the resulting exception ends
                    // the method with false.
                    string[] hd = { "id", "code", "customer_id", "customer_ext_id", "customer_parent_id", "customer_salesman_id", "customer_comp_name", "customer_department", "customer_name", "customer_tel", "customer_mobile_phone", "customer_email", "customer_price_group_id", "customer_zip", "customer_pref", "customer_address1", "customer_address2", "customer_address3", "customer_custom1", "customer_custom2", "customer_custom3", "payment", "payment_option", "payment_at", "total_price", "tax", "tax_rate", "COD_cost", "shipping_cost", "final_price", "use_point", "get_point", "customer_message", "admin_message", "memo", "enquete1", "enquete2", "enquete3", "enquete4", "enquete5", "ordered_at", "affiliate_id", "estimate_id", "status" };
                    string[] dt = { "id", "order_id", "logistics_id", "product_id", "main_no", "product_no", "jan_code", "location_no", "product_name", "product_set_id", "set_name", "unit_price", "set_quantity", "set_unit", "order_pro_count", "tax_pro", "shipping_size", "pro_custom1", "pro_custom2", "pro_custom3", "set_custom1", "set_custom2", "set_custom3", "tax_rate", "tax_type_id", "tax_incl", "item_type" };
                    string[] sp = { "id", "shipment_code", "delivery_code", "destination_code", "shipping_group_id", "comp_name", "department", "name", "zip", "pref", "address1", "address2", "address3", "tel", "due_date", "due_time", "memo", "shipment_date", "status" };

                    //タイトル
                    int col = 0;
                    // Row 1 gets the header names in columns 1–44, the detail names prefixed 明細_
                    // in columns 45–71, and the shipment names prefixed 出荷_ in columns 72–90. col
                    // is pre-incremented, so the first column is 1.
                    foreach (string n in hd) { xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(++col) + "1"].Value2 = n; }
                    foreach (string n in dt) { xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(++col) + "1"].Value2 = "明細_" + n; }
                    foreach (string n in sp) { xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(++col) + "1"].Value2 = "出荷_" + n; }

                    //明細
                    int row = 1;
                    foreach (注文情報Model ord in orders)
                    {
                        // An order with no detail lines gets a null placeholder, so it still
                        // produces one row that holds only the header columns.
                        List<注文明細Model> lines = new List<注文明細Model>(ord.DTL);
                        if (lines.Count == 0)
                        {
                            lines.Add(null);
                        }
                        foreach (注文明細Model line in lines)
                        {
                            row++;
                            col = 0;
                            foreach (string n in hd) { xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(++col) + row.ToString()].Value2 = typeof(注文ヘッダModel).GetProperty(n).GetValue(ord.HD); }
                            if (line == null)
                            {
                                continue;
                            }
                            foreach (string n in dt) { xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(++col) + row.ToString()].Value2 = typeof(注文明細Model).GetProperty(n).GetValue(line); }
                            // The shipment is the first LOGI entry whose id equals the line's
                            // logistics_id. With no match, the shipment columns stay empty.
                            出荷Model logi = ord.LOGI.Find(x => x.id == line.logistics_id);
                            if (logi == null)
                            {
                                continue;
                            }
                            foreach (string n in sp) { xlWSA.Range[ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(++col) + row.ToString()].Value2 = typeof(出荷Model).GetProperty(n).GetValue(logi); }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including COM errors while writing cells, is returned as its
                // message with false; rows already written stay on the sheet.
                msg = ex.Message;
                return false;
            }
            return true;
        }
    }
}
