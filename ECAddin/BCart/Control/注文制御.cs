/*
 * Wraps the cart's REST orders endpoint. GetOrder fetches one page of orders with a given status
 * placed in the last two days. It HTML-decodes every string value in the JSON reply and maps it
 * into 注文情報Model objects with a header, per-tax-rate totals, detail lines and shipments. Along the
 * way, nulls become empty strings and failed numeric conversions become 0. Status updates go
 * through two UpdateOrderStatus overloads: the list overload calls the per-order overload, which
 * PATCHes one order and checks the returned id. Failures come back in msg, tagged with the method
 * name and a numeric code that shows which step failed.
 */
using ECAddin.BCart.Model;
using interfaceMgr;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Net.Http;
using System.Net;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Configuration;
using System.Text;
using System.Web;
using ECAddin.BCart.Control;

namespace ECAddin.BCart.Control
{
    public static class 注文制御
    {

        /// <summary>
        /// 注文取得
        /// </summary>
        public static List<注文情報Model> GetOrder(string procstatus, string accesstoken, out string msg, int offset = 0, int limit = 100)
        {
            bool r = true;
            msg = "";
            string userDomainName = System.Environment.UserDomainName;
            string userName = System.Environment.UserName;
            List<注文情報Model> retOrders = new List<注文情報Model>();
            // An empty status is rejected before any request is made, returning an empty list with
            // the message set.
            if (procstatus == "")
            {
                r = false;
                msg = "ダウンロード対象の「対応状況」を空白指定はできません。";
                return retOrders;
            }
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + accesstoken);
                    string strUrl = "";
                    string strMinDay;
                    string strMaxDay;
                    DateTime dt = DateTime.Now;
                    // The window runs from exactly 48 hours before now up to now, both in local
                    // time. It is not tied to calendar days.
                    dt = dt.AddDays(-2);
                    strMinDay = dt.ToString("yyyy-MM-dd HH:mm:ss");
                    dt = DateTime.Now;
                    strMaxDay = dt.ToString("yyyy-MM-dd HH:mm:ss");
                    // complete=1 is always sent, and every value is URL-encoded as UTF-8. offset
                    // and limit pass through unchanged, so the caller drives paging.
                    strUrl = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/orders?complete=1&status=" + HttpUtility.UrlEncode(procstatus, Encoding.UTF8) + "&ordered_at_min=" + HttpUtility.UrlEncode(strMinDay, Encoding.UTF8) + "&ordered_at_max=" + HttpUtility.UrlEncode(strMaxDay, Encoding.UTF8) + "&offset=" + offset.ToString() + "&limit=" + limit.ToString();
                    Task<HttpResponseMessage> httpResponse = httpClient.GetAsync(strUrl);
                    if (httpResponse != null)
                    {
                        // The reply is waited for synchronously through Result. The body is read
                        // whatever the HTTP status, so error replies go through the same parsing
                        // path.
                        string gstr = httpResponse.Result.Content.ReadAsStringAsync().Result;
                        // Decoding happens before any model mapping, so entity-encoded text such
                        // as &amp; reaches the models as plain characters.
                        gstr = HtmlDecodeValues(gstr);
                        //取得したオーダーが配列（オーダー情報が返却された場合）の場合
                        try
                        {
                            // The reply must carry an orders key. If it is missing, the indexer
                            // throws and control moves to the error branch below, which looks for
                            // errors or order instead.
                            dynamic dyc = JsonConvert.DeserializeObject<IDictionary<string, object>>(gstr)["orders"];
                            dynamic dym = JsonConvert.DeserializeObject<IDictionary<string, object>>(gstr)["meta"];
                            // Serialising the dynamic value and deserialising it again turns the
                            // loose JSON into typed JsonOrderModel objects. A null orders value
                            // yields an empty result with no message.
                            List<JsonOrderModel> Orders = JsonConvert.DeserializeObject<List<JsonOrderModel>>(JsonConvert.SerializeObject(dyc));
                            if (Orders != null)
                            {
                                foreach (JsonOrderModel order in Orders)
                                {
                                    // The three lists are created before filling, so an order with
                                    // empty arrays still has empty, non-null lists.
                                    注文情報Model m1 = new 注文情報Model();
                                    m1.Totals = new List<税別合計Model>();
                                    m1.DTL = new List<注文明細Model>();
                                    m1.LOGI = new List<出荷Model>();
                                    注文ヘッダModel m2 = new 注文ヘッダModel();
                                    m2.id = order.id;
                                    m2.code = order.code;
                                    // Each numeric field is converted inside its own try/catch, so
                                    // a value that fails to convert becomes 0 instead of failing
                                    // the whole order.
                                    try { m2.customer_id = Convert.ToInt32(order.customer_id); } catch { m2.customer_id = 0; }
                                    m2.customer_ext_id = order.customer_ext_id;
                                    m2.customer_parent_id = order.customer_parent_id;
                                    m2.customer_salesman_id = order.customer_salesman_id;
                                    // These text fields map null to an empty string, so the sheet
                                    // and later comparisons see "" instead of null.
                                    m2.customer_comp_name = order.customer_comp_name == null ? "" : order.customer_comp_name;
                                    m2.customer_department = order.customer_department == null ? "" : order.customer_department;
                                    m2.customer_name = order.customer_name == null ? "" : order.customer_name;
                                    m2.customer_tel = order.customer_tel == null ? "" : order.customer_tel;
                                    m2.customer_mobile_phone = order.customer_mobile_phone == null ? "" : order.customer_mobile_phone;
                                    m2.customer_email = order.customer_email == null ? "" : order.customer_email;
                                    m2.customer_price_group_id = order.customer_price_group_id == null ? "" : order.customer_price_group_id;
                                    m2.customer_zip = order.customer_zip == null ? "" : order.customer_zip;
                                    m2.customer_pref = order.customer_pref == null ? "" : order.customer_pref;
                                    m2.customer_address1 = order.customer_address1 == null ? "" : order.customer_address1;
                                    m2.customer_address2 = order.customer_address2 == null ? "" : order.customer_address2;
                                    m2.customer_address3 = order.customer_address3 == null ? "" : order.customer_address3;
                                    m2.customer_custom1 = order.customer_custom1 == null ? "" : order.customer_custom1;
                                    m2.customer_custom2 = order.customer_custom2 == null ? "" : order.customer_custom2;
                                    m2.customer_custom3 = order.customer_custom3 == null ? "" : order.customer_custom3;
                                    m2.payment = order.payment == null ? "" : order.payment;
                                    m2.payment_option = order.payment_option == null ? "" : order.payment_option;
                                    m2.payment_at = order.payment_at == null ? "" : order.payment_at;
                                    try { m2.total_price = Convert.ToDecimal(order.total_price); } catch { m2.total_price = 0; }
                                    try { m2.tax = Convert.ToDecimal(order.tax); } catch { m2.tax = 0; }
                                    try { m2.tax_rate = Convert.ToDecimal(order.tax_rate); } catch { m2.tax_rate = 0; }
                                    try { m2.COD_cost = Convert.ToDecimal(order.COD_cost); } catch { m2.COD_cost = 0; }
                                    try { m2.shipping_cost = Convert.ToDecimal(order.shipping_cost); } catch { m2.shipping_cost = 0; }
                                    try { m2.final_price = Convert.ToDecimal(order.final_price); } catch { m2.final_price = 0; }
                                    try { m2.use_point = Convert.ToDecimal(order.use_point); } catch { m2.use_point = 0; }
                                    try { m2.get_point = Convert.ToDecimal(order.get_point); } catch { m2.get_point = 0; }
                                    m2.customer_message = order.customer_message == null ? "" : order.customer_message;
                                    m2.admin_message = order.admin_message == null ? "" : order.admin_message;
                                    m2.memo = order.memo == null ? "" : order.memo;
                                    m2.enquete1 = order.enquete1 == null ? "" : order.enquete1;
                                    m2.enquete2 = order.enquete2 == null ? "" : order.enquete2;
                                    m2.enquete3 = order.enquete3 == null ? "" : order.enquete3;
                                    m2.enquete4 = order.enquete4 == null ? "" : order.enquete4;
                                    m2.enquete5 = order.enquete5 == null ? "" : order.enquete5;
                                    m2.ordered_at = order.ordered_at == null ? "" : order.ordered_at;
                                    m2.affiliate_id = order.affiliate_id == null ? "" : order.affiliate_id;
                                    m2.estimate_id = order.estimate_id == null ? "" : order.estimate_id;
                                    m2.status = order.status == null ? "" : order.status;
                                    m1.HD = m2;
                                    // Each nested array is round-tripped through JSON into its
                                    // typed model. If the array is null or absent, the list is
                                    // null and the foreach throws, which sends the whole page to
                                    // the error branch.
                                    var Totals = JsonConvert.DeserializeObject<List<JsonOrderTotals>>(JsonConvert.SerializeObject(order.order_totals));
                                    foreach (JsonOrderTotals ordtotal in Totals)
                                    {
                                        税別合計Model m21 = new 税別合計Model();
                                        // order_id comes from the parent order, not from the total
                                        // entry.
                                        m21.order_id = order.id;
                                        try { m21.tax_rate = Convert.ToDecimal(ordtotal.tax_rate); } catch { m21.tax_rate = 0; }
                                        try { m21.total = Convert.ToInt32(ordtotal.total); } catch { m21.total = 0; }
                                        try { m21.tax = Convert.ToInt32(ordtotal.tax); } catch { m21.tax = 0; }
                                        try { m21.total_incl_tax = Convert.ToInt32(ordtotal.total_incl_tax); } catch { m21.total_incl_tax = 0; }
                                        m1.Totals.Add(m21);
                                    }
                                    var DTLs = JsonConvert.DeserializeObject<List<JsonOrderDTLModel>>(JsonConvert.SerializeObject(order.order_products));
                                    foreach (JsonOrderDTLModel dtl in DTLs)
                                    {
                                        注文明細Model m3 = new 注文明細Model();
                                        m3.id = dtl.id;
                                        m3.order_id = dtl.order_id;
                                        // logistics_id is kept as received; DownloadNewOrder uses
                                        // it to find the matching shipment by id.
                                        m3.logistics_id = dtl.logistics_id;
                                        m3.product_id = dtl.product_id == null ? "" : dtl.product_id;
                                        m3.main_no = dtl.main_no == null ? "" : dtl.main_no;
                                        m3.product_no = dtl.product_no == null ? "" : dtl.product_no;
                                        m3.jan_code = dtl.jan_code == null ? "" : dtl.jan_code;
                                        m3.location_no = dtl.location_no == null ? "" : dtl.location_no;
                                        m3.product_name = dtl.product_name == null ? "" : dtl.product_name;
                                        m3.product_set_id = dtl.product_set_id;
                                        m3.set_name = dtl.set_name == null ? "" : dtl.set_name;
                                        m3.unit_price = dtl.unit_price;
                                        m3.set_quantity = dtl.set_quantity;
                                        m3.set_unit = dtl.set_unit == null ? "" : dtl.set_unit;
                                        m3.order_pro_count = dtl.order_pro_count;
                                        m3.tax_pro = dtl.tax_pro == null ? "" : dtl.tax_pro;
                                        m3.shipping_size = dtl.shipping_size == null ? "" : dtl.shipping_size;
                                        m3.pro_custom1 = dtl.pro_custom1 == null ? "" : dtl.pro_custom1;
                                        m3.pro_custom2 = dtl.pro_custom2 == null ? "" : dtl.pro_custom2;
                                        m3.pro_custom3 = dtl.pro_custom3 == null ? "" : dtl.pro_custom3;
                                        m3.set_custom1 = dtl.set_custom1 == null ? "" : dtl.set_custom1;
                                        m3.set_custom2 = dtl.set_custom2 == null ? "" : dtl.set_custom2;
                                        m3.set_custom3 = dtl.set_custom3 == null ? "" : dtl.set_custom3;
                                        try { m3.tax_rate = Convert.ToDecimal(dtl.tax_rate); } catch { m3.tax_rate = 0; }
                                        try { m3.tax_type_id = Convert.ToInt32(dtl.tax_type_id); } catch { m3.tax_type_id = 0; }
                                        try { m3.tax_incl = Convert.ToInt32(dtl.tax_incl); } catch { m3.tax_incl = 0; }
                                        m3.item_type = dtl.item_type;
                                        m1.DTL.Add(m3);
                                    }
                                    var Ships = JsonConvert.DeserializeObject<List<JsonShipModel>>(JsonConvert.SerializeObject(order.logistics));
                                    foreach (var ship in Ships)
                                    {
                                        出荷Model logi = new 出荷Model();
                                        logi.id = ship.id;
                                        logi.shipment_code = ship.shipment_code == null ? "" : ship.shipment_code;
                                        logi.delivery_code = ship.delivery_code == null ? "" : ship.delivery_code;
                                        logi.destination_code = ship.destination_code == null ? "" : ship.destination_code;
                                        logi.shipping_group_id = ship.shipping_group_id == null ? "" : ship.shipping_group_id;
                                        logi.comp_name = ship.comp_name == null ? "" : ship.comp_name;
                                        logi.department = ship.department == null ? "" : ship.department;
                                        logi.name = ship.name == null ? "" : ship.name;
                                        logi.zip = ship.zip == null ? "" : ship.zip;
                                        logi.pref = ship.pref == null ? "" : ship.pref;
                                        logi.address1 = ship.address1 == null ? "" : ship.address1;
                                        logi.address2 = ship.address2 == null ? "" : ship.address2;
                                        logi.address3 = ship.address3 == null ? "" : ship.address3;
                                        logi.tel = ship.tel == null ? "" : ship.tel;
                                        logi.due_date = ship.due_date == null ? "" : ship.due_date;
                                        logi.due_time = ship.due_time == null ? "" : ship.due_time;
                                        logi.memo = ship.memo == null ? "" : ship.memo;
                                        logi.shipment_date = ship.shipment_date == null ? "" : ship.shipment_date;
                                        logi.status = ship.status == null ? "" : ship.status;
                                        // order_id is set from the parent so each shipment can be
                                        // traced back to its order.
                                        logi.order_id = order.id;
                                        // Contains uses 出荷Model's own equality to decide whether
                                        // the shipment is already in the list.
                                        if (!m1.LOGI.Contains(logi))
                                        {
                                            m1.LOGI.Add(logi);
                                        }
                                    }
                                    // An order is added only after all its parts are mapped. An
                                    // exception mid-order therefore leaves that order out, while
                                    // earlier orders of the page stay in retOrders.
                                    retOrders.Add(m1);

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The error branch tries reply shapes in turn. An errors object gives
                            // code 600. A single order object gives 500 when it is null and 400
                            // when it parses. A failed parse of that object gives 330 or 300. A
                            // reply with neither key gives 200 with the exception text. Every
                            // branch leaves msg non-empty, which DownloadNewOrder treats as the
                            // end of paging.
                            try
                            {
                                dynamic dyc = JsonConvert.DeserializeObject<IDictionary<string, object>>(gstr)["errors"];
                                string erors = JsonConvert.SerializeObject(dyc);
                                msg = MethodBase.GetCurrentMethod().Name + "(600)オーダーなし：" + strUrl + ":" + erors;
                            }
                            catch
                            {
                                try
                                {
                                    dynamic dyc = JsonConvert.DeserializeObject<IDictionary<string, object>>(gstr)["order"];
                                    try
                                    {
                                        JsonOrderModel order1 = JsonConvert.DeserializeObject<JsonOrderModel>(JsonConvert.SerializeObject(dyc));
                                        if (order1 == null)
                                        {
                                            msg = MethodBase.GetCurrentMethod().Name + "(500)オーダーなし：" + strUrl;
                                        }
                                        else
                                        {
                                            r = false;
                                            msg = MethodBase.GetCurrentMethod().Name + "(400)オーダー取得失敗：" + strUrl;
                                        }
                                    }
                                    catch (Exception ex1)
                                    {
                                        r = false;
                                        // The check is on the raw text of the order value, so only
                                        // a literal id":null marks the reply as an empty order
                                        // (330).
                                        if (dyc.ToString().IndexOf("id\":null") >= 0)
                                        {
                                            msg = MethodBase.GetCurrentMethod().Name + "(330)オーダーなし：" + strUrl + "：" + ex1.Message;
                                        }
                                        else
                                        {
                                            msg = MethodBase.GetCurrentMethod().Name + "(300)オーダーなし：" + ex1.Message;
                                        }
                                    }
                                }
                                catch (Exception ex2)
                                {
                                    r = false;
                                    msg = MethodBase.GetCurrentMethod().Name + "(200)" + ex2.Message;
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the JSON handling, such as network errors or a faulted request
                // task, are reported with code 100 and an empty list.
                r = false;
                msg = MethodBase.GetCurrentMethod().Name + "(100)" + ex.Message;
            }
            // The list is returned in every case, so callers learn of failures only through msg.
            return retOrders;
        }

        /// <summary>
        /// JSON の文字列値ごとに HTML エンティティを戻す（JSON でない応答はそのまま返す）
        /// </summary>
        private static string HtmlDecodeValues(string json)
        {
            JContainer jc;
            try
            {
                // DateParseHandling.None keeps date-like strings as text, so ToString writes them
                // back exactly as received rather than reformatted.
                jc = JsonConvert.DeserializeObject<JToken>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) as JContainer;
            }
            catch (JsonException)
            {
                return json;
            }
            // A reply that parses to a bare value rather than an object or array is returned
            // unchanged.
            if (jc == null)
            {
                return json;
            }
            // Only string values are decoded, and only after parsing, so a decoded quote or
            // ampersand is re-escaped on output instead of breaking the JSON. For example,
            // "A&amp;B" becomes "A&B". Property names are left as they are.
            foreach (JValue v in jc.Descendants().OfType<JValue>().Where(x => x.Type == JTokenType.String))
            {
                v.Value = HttpUtility.HtmlDecode((string)v.Value);
            }
            return jc.ToString(Formatting.None);
        }

        /// <summary>
        /// ステータス変更
        /// </summary>
        public static bool UpdateOrderStatus(string accesstoken, string updatestatus, List<注文情報Model> lst, out string msg)
        {
            bool r = true;
            msg = "";
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + accesstoken);
                    // Orders are sent one at a time through the per-order overload, and the first
                    // failure stops the loop. Orders before it keep their new status, and msg
                    // holds the failing order's message. An empty list returns true without any
                    // request.
                    foreach (注文情報Model ord in lst)
                    {
                        if (!注文制御.UpdateOrderStatus(accesstoken, ord.HD.id, updatestatus, out msg))
                        {
                            r = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions the per-order overload lets escape, such as a failure while opening
                // the request stream, end up here as code 100.
                r = false;
                msg = MethodBase.GetCurrentMethod().Name + "(100)" + ex.Message;
            }
            return r;
        }

        /// <summary>
        /// カートの対応状況を更新する
        /// </summary>
        /// <param name="oid">プリムキー</param>
        /// <param name="updatestatus">更新対象status</param>
        /// <param name="msg">返却メッセージ</param>
        /// <returns>True：成功/ False: 失敗</returns>
        public static bool UpdateOrderStatus(string accesstoken, int oid, string updatestatus, out string msg)
        {
            bool r = true;
            msg = "";
            Encoding enc = Encoding.GetEncoding("utf-8");
            // The body is a single form field. UrlEncode output is plain ASCII, so ASCII bytes
            // equal the UTF-8 bytes and ContentLength matches what is written.
            string data = "status=" + HttpUtility.UrlEncode(updatestatus, enc);
            byte[] bytes = Encoding.ASCII.GetBytes(data);
            string posturl = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/orders/" + oid.ToString();
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(posturl);
            httpWebRequest.Headers.Add("Authorization", "Bearer " + accesstoken);
            httpWebRequest.Method = "PATCH";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            httpWebRequest.Accept = "application/json";
            httpWebRequest.ContentLength = bytes.Length;
            // The body is written before the try, so a connection failure here propagates to the
            // caller instead of becoming a message.
            using (System.IO.Stream stream = httpWebRequest.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse webresponse = null;
            try
            {
                // GetResponse throws WebException for HTTP error statuses, so only successful
                // replies reach the JSON check below.
                webresponse = (HttpWebResponse)httpWebRequest.GetResponse();
                System.IO.Stream st = webresponse.GetResponseStream();
                var rep = new System.IO.StreamReader(st, enc);
                // The reply must contain an order key. Without it, the indexer throws and the
                // update is reported as failed with code 100.
                dynamic dyc = JsonConvert.DeserializeObject<IDictionary<string, object>>(rep.ReadToEnd())["order"];
                JsonOrderModel order = JsonConvert.DeserializeObject<JsonOrderModel>(JsonConvert.SerializeObject(dyc));
                if (order == null)
                {
                    r = false;
                    msg = MethodBase.GetCurrentMethod().Name + "(300):指定されたカート側のオーダーID「" + oid.ToString() + "」は存在しません。";
                }
                else
                {
                    // Success requires the returned order's id to equal oid. A different id gives
                    // code 200, and a null order gives code 300.
                    if (order.id == oid) { }
                    else
                    {
                        r = false;
                        msg = MethodBase.GetCurrentMethod().Name + "(200):指定されたカート側のオーダーID「" + oid.ToString() + "」の対応状況更新に失敗しました。";
                    }
                }
                rep.Close();
            }
            catch (Exception ex)
            {
                string strms = ex.Message;
                r = false;
                msg = MethodBase.GetCurrentMethod().Name + "(100)指定されたカート側のオーダーID「" + oid.ToString() + "」の対応状況更新に失敗しました。";
                // When the WebException carries an HTTP response, the exception text is left out
                // of msg. Other exceptions, including a missing order key or bad JSON, have their
                // message appended.
                if (!(ex is System.Net.WebException we && we.Response != null))
                {
                    msg = msg + "：" + strms;
                }
            }
            finally
            {
                // The response is closed whether or not parsing succeeded.
                if (webresponse != null) webresponse.Close();
            }
            return r;
        }

    }
}
