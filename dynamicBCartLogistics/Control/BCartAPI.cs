using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using interfaceMgr;
using Newtonsoft.Json;
using Microsoft.Win32;


namespace dynamicBCartLogistics.Control
{
    /// <summary>
    /// BカートAPIにアクセスするファイル
    /// </summary>
    public class BCartAPI : interfaceBCartLogisticsBCartAPI
    {

        /// <summary>
        /// 対象データを指定して取得する　status = "未発送" or "発送指示"
        /// </summary>
        /// <param name="accesstoken"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public List<LogisticsModel> GetUnshipOrder(string accesstoken, out string msg)
        {
            // Both pending statuses are requested together, so GetOrder sends them as one
            // status__in filter, and the empty shipment date selects its five-day default window.
            List<string> lst = new List<string>();
            lst.Add("未発送");
            lst.Add("発送指示");
            return this.GetOrder(accesstoken, lst, "", out msg);
        }

        /// <summary>
        /// 対象データを指定して取得する　指定したステータスの出荷情報を取得
        /// </summary>
        /// <param name="accesstoken"></param>
        /// <param name="statuslist"></param>
        /// <param name="shipment_date"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public List<LogisticsModel> GetOrder(string accesstoken, List<string> statuslist, string shipment_date, out string msg)
        {
            List<LogisticsModel> rslt = new List<LogisticsModel>();
            msg = "";

            // Joins the statuses with commas, so ["未発送","発送指示"] becomes "未発送,発送指示". An empty list
            // leaves status empty and no status filter is sent.
            string status = "";
            foreach (string s in statuslist)
            {
                if (status == "")
                {
                    status = s;
                }
                else
                {
                    status = status + "," + s;
                }
            }
            // Several statuses use the status__in parameter and a single one uses status=. The
            // joined text is URL-encoded as a whole, so the separating comma is sent as %2c.
            if (statuslist.Count > 1)
            {
                status = "status__in=" + HttpUtility.UrlEncode(status);
            }
            else if (statuslist.Count == 1)
            {
                status = "status=" + HttpUtility.UrlEncode(status);
            }

            string bcartshipDt = HttpUtility.UrlEncode(shipment_date);
            // An empty date must produce no shipment_date__gte value. The URL branches below test
            // shipment_date itself rather than this variable.
            if (shipment_date == "")
            {
                bcartshipDt = "";
            }

            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + accesstoken);

                    string url = "";
                    // When only a status is given, shipments are limited to those dated from five
                    // days before now, formatted yyyy-MM-dd. Each branch caps the page at 99
                    // records with limit=99. If neither status nor date is given, url stays empty.
                    if (status != "" && shipment_date == "")
                    {
                        url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/logistics?" + status + "&shipment_date__gte=" + HttpUtility.UrlEncode(DateTime.Now.AddDays(-5d).ToString("yyyy-MM-dd")) + "&limit=99";
                    }
                    if (status == "" && shipment_date != "")
                    {
                        url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/logistics?shipment_date__gte=" + bcartshipDt + "&limit=99";
                    }

                    if (status != "" && shipment_date != "")
                    {
                        url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/logistics?" + status + "&shipment_date__gte=" + bcartshipDt + "&limit=99";
                    }


                    // The .Result calls below block the calling thread until the request and the
                    // body read finish, so this method is synchronous for its callers.
                    Task<HttpResponseMessage> response = client.GetAsync(url);

                    if (response != null)
                    {
                        string responseData = response.Result.Content.ReadAsStringAsync().Result;
                        // The body must be an object holding a "logistics" array; a missing key
                        // throws and lands in the catch, leaving rslt empty. Re-serializing the
                        // array lets Newtonsoft map it onto LogisticsModel.
                        var json = JsonConvert.DeserializeObject<IDictionary<string, object>>(responseData);

                        dynamic result = json["logistics"];

                        rslt = JsonConvert.DeserializeObject<List<LogisticsModel>>(JsonConvert.SerializeObject(result));
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure and an empty search both return an empty list, so callers can tell
                // them apart only by a non-empty msg.
                msg = ex.Message;
            }

            return rslt;
        }

        /// <summary>
        /// 配送IDから注文を取り出す
        /// </summary>
        /// <param name="accesstoken"></param>
        /// <param name="logistics_id"></param>
        /// <param name="odr"></param>
        /// <param name="dtl"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool GetOrderDetailbyShipID(string accesstoken, string logistics_id, out OrderModel odr, out List<OrderDtlModel> dtl, out string msg)
        {
            // Outputs start as empty objects so callers get non-null values even when a call
            // fails.
            bool blnProc = true;
            odr = new OrderModel();
            dtl = new List<OrderDtlModel>();
            msg = "";


            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + accesstoken);


                    // First request: the order lines attached to this logistics ID.
                    string url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/order_products?logistics_id=" + HttpUtility.UrlEncode(logistics_id);

                    Task<HttpResponseMessage> response = client.GetAsync(url);

                    if (response != null)
                    {
                        string responseData = response.Result.Content.ReadAsStringAsync().Result;
                        var json = JsonConvert.DeserializeObject<IDictionary<string, object>>(responseData);
                        dynamic result = json["order_products"];

                        dtl = JsonConvert.DeserializeObject<List<OrderDtlModel>>(JsonConvert.SerializeObject(result));

                    }


                    // Only the first line's order_id is used to fetch the order header. The fields
                    // parameter restricts the response to the customer, total and order-date
                    // columns.
                    if (dtl.Count > 0)
                    {
                        url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/orders?fields=id,code,customer_id,customer_comp_name,customer_department,customer_name,customer_tel,customer_address1,customer_address2,customer_address3,total_price,ordered_at&id=" + dtl[0].order_id.ToString();

                        response = client.GetAsync(url);

                        if (response != null)
                        {
                            string responseData = response.Result.Content.ReadAsStringAsync().Result;
                            var json = JsonConvert.DeserializeObject<IDictionary<string, object>>(responseData);
                            dynamic result = json["orders"];

                            List<OrderModel> orders = JsonConvert.DeserializeObject<List<OrderModel>>(JsonConvert.SerializeObject(result));
                            // With no matching order, odr keeps its blank default and the method
                            // still returns true.
                            if (orders.Count > 0)
                            {
                                odr = orders[0];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // False is returned only when an exception is thrown; empty results still count as
                // success.
                blnProc = false;
                msg = ex.Message;
            }

            return blnProc;
        }

        /// <summary>
        /// 追跡番号を更新する
        /// </summary>
        /// <param name="accesstoken"></param>
        /// <param name="datList"></param>
        /// <returns></returns>
        public bool UpdateShippingNo(string accesstoken, List<LogisticsModel> datList, out List<LogisticsModel> rslt, out string msg)
        {
            bool blnProc = true;
            string postData = "";
            rslt = new List<LogisticsModel>();
            msg = "";

            // An empty list sends no request and fails with a fixed message.
            if (datList.Count == 0)
            {
                blnProc = false;
                msg = "対象データなし";
            }
            else
            {
                try
                {
                    // i counts only rows that have a delivery code, so indices stay contiguous.
                    // For rows A, B (no code) and C, the body holds logistics[0] for A and
                    // logistics[1] for C.
                    int i = -1;
                    foreach (LogisticsModel dat in datList)
                    {
                        if (dat.delivery_code != "" && dat.delivery_code != null)
                        {
                            i++;
                            if (i == 0)
                            {
                                // The first entry starts the body without a leading &. The id is
                                // appended as-is, while the text fields are UTF-8 URL-encoded.
                                postData = "logistics[" + i.ToString() + "][id]=" + dat.id;
                            }
                            else
                            {
                                postData = postData + "&logistics[" + i.ToString() + "][id]=" + dat.id;
                            }
                            postData = postData + "&logistics[" + i.ToString() + "][shipment_code]=" + HttpUtility.UrlEncode(dat.shipment_code, Encoding.UTF8);
                            postData = postData + "&logistics[" + i.ToString() + "][delivery_code]=" + HttpUtility.UrlEncode(dat.delivery_code, Encoding.UTF8);
                            // Every submitted row is set to status 発送済, whatever its current
                            // status.
                            postData = postData + "&logistics[" + i.ToString() + "][status]=" + HttpUtility.UrlEncode("発送済", Encoding.UTF8);

                            if (dat.memo != "" && dat.memo != null)
                            {
                                postData = postData + "&logistics[" + i.ToString() + "][memo]=" + HttpUtility.UrlEncode(dat.memo, Encoding.UTF8);
                            }

                            try
                            {
                                // shipment_date is sent only when it parses and lies within the
                                // last 90 days. An unparseable date is silently dropped, and the
                                // row's other fields are still sent.
                                DateTime shipdt = Convert.ToDateTime(dat.shipment_date);
                                if (shipdt >= DateTime.Now.AddDays(-90))
                                {
                                    postData = postData + "&logistics[" + i.ToString() + "][shipment_date]=" + HttpUtility.UrlEncode(shipdt.ToString("yyyy-MM-dd"), Encoding.UTF8);
                                }
                            }
                            catch
                            {
                            }


                        }
                        else
                        {
                            // Rows without a delivery code are skipped and reported in msg, one
                            // warning line each.
                            msg = msg + "\r\nBカート用の配送ID[ " + dat.id + " ]の送付状番号が空欄です。確定データを確認ください。必要に応じてカート側へ手動で登録ください。";
                        }

                    }


                }
                catch (Exception ex)
                {
                    blnProc = false;
                    msg = msg + "\r\n" + ex.Message;
                }

                rslt = new List<LogisticsModel>();
                // Warnings are held aside because the overload resets msg, then prefixed to its
                // message. The && chain short-circuits, so no PATCH is sent if building failed or
                // every row lacked a code; the result is then false and msg holds only the
                // warnings.
                string warn = msg;
                msg = "";
                blnProc = blnProc && postData != "" && this.UpdateShippingNo(accesstoken, postData, out rslt, out msg);
                msg = warn + msg;
            }

            return blnProc;
        }


        /// <summary>
        /// 追跡番号を更新する
        /// </summary>
        /// <param name="postData"></param>
        /// <returns></returns>
        public bool UpdateShippingNo(string accesstoken, string postData, out List<LogisticsModel> rslt, out string msg)
        {
            bool blnProc = true;
            rslt = new List<LogisticsModel>();
            Encoding encode = Encoding.GetEncoding("UTF-8");
            msg = "";

            if (blnProc)
            {
                // postData must already be percent-encoded, as the list overload builds it,
                // because ASCII encoding cannot carry other characters.
                byte[] data = System.Text.Encoding.ASCII.GetBytes(postData);

                string url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/logistics";
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);

                request.Headers.Add("Authorization", "Bearer " + accesstoken);
                // ContentLength is set from the same byte array that is written to the request
                // stream below, so the two always match.
                request.Method = "PATCH";
                request.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
                request.Accept = "application/json";
                request.ContentLength = data.Length;
                System.Net.HttpWebResponse response = null;

                try
                {
                    using (System.IO.Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }

                    // Error status codes make GetResponse throw, which sends control to the catch
                    // with the post body appended to msg.
                    response = (System.Net.HttpWebResponse)request.GetResponse();
                    System.IO.Stream st = response.GetResponseStream();
                    StreamReader readStream = new System.IO.StreamReader(st, encode);


                    // The response is read as UTF-8 and must contain a "logistics" array of the
                    // updated records.
                    var json = JsonConvert.DeserializeObject<IDictionary<string, object>>(readStream.ReadToEnd());
                    dynamic result = json["logistics"];

                    List<LogisticsModel> mdl = JsonConvert.DeserializeObject<List<LogisticsModel>>(JsonConvert.SerializeObject(result));
                    if (mdl != null)
                    {
                        // Each returned record is copied field by field into a new LogisticsModel.
                        // Fields not listed here are left at their defaults.
                        foreach (LogisticsModel ejm in mdl)
                        {
                            LogisticsModel ret = new LogisticsModel();
                            ret.id = ejm.id;
                            ret.shipment_code = ejm.shipment_code;
                            ret.delivery_code = ejm.delivery_code;
                            ret.destination_code = ejm.destination_code;
                            ret.shipping_group_id = ejm.shipping_group_id;
                            ret.comp_name = ejm.comp_name;
                            ret.department = ejm.department;
                            ret.name = ejm.name;
                            ret.zip = ejm.zip;
                            ret.pref = ejm.pref;
                            ret.address1 = ejm.address1;
                            ret.address2 = ejm.address2;
                            ret.address3 = ejm.address3;
                            ret.tel = ejm.tel;
                            ret.due_date = ejm.due_date;
                            ret.due_time = ejm.due_time;
                            ret.memo = ejm.memo;
                            ret.shipment_date = ejm.shipment_date;
                            ret.status = ejm.status;

                            rslt.Add(ret);
                        }
                    }
                    else
                    {
                        // A null array is treated as failure even though the PATCH may already
                        // have been applied, hence the message asking the user to check the cart
                        // side.
                        blnProc = false;
                        msg = "BカートAPIからの返却値が正常に取得できませんでした。カート側の情報が更新されいているか確認ください。更新されていない場合は再度実行ください。";
                    }
                    readStream.Close();

                }
                catch (Exception ex)
                {
                    blnProc = false; //配送済みのため更新失敗するはずはある
                    // The body that was sent is included so the user can see which ids and codes
                    // were submitted.
                    msg = ex.Message + "\r\n\r\n" + postData;
                }
                finally
                {
                    // Closing the response in finally releases the connection whether reading
                    // succeeded or not.
                    if (response != null)
                    {
                        response.Close();
                    }
                }
            }

            return blnProc;
        }




    }
}
