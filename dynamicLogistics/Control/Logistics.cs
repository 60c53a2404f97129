/*
 * Reads shipping requests, and the order data behind them, from the Bカート REST API, and writes
 * tracking numbers back to it. The read methods use HttpClient with a bearer token. Each one pulls
 * one named array out of the JSON reply and converts it into model lists. Writing is a two-step
 * path: the list overload of UpdateShippingNo builds a form-encoded body, and the string overload
 * PATCHes it and turns the returned records into models. Every public method reports errors
 * through an out message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;

using Newtonsoft.Json;
using interfaceMgr;
using System.Net.Http.Headers;

namespace dynamicLogistics.Control
{
    /// <summary>
    /// Implements interfaceLogistics. It holds no fields, so each call builds its own client and
    /// reads the token only from its arguments.
    /// </summary>
    public class Logistics : interfaceLogistics
    {

        /// <summary>
        ///　未配送のデータを全て取得
        /// </summary>
        /// <param name="accesstoken">Bカートトークン</param>
        /// <returns>発送リストまたはemptyのListset</returns>
        public List<LogisticsModel> GetUnshipOrder(string accesstoken, out string msg)
        {

            // Passes a fixed status value and an empty date, so GetOrder adds only the status
            // filter to the query.
            return GetOrder(accesstoken, "未発送", "",out msg);

        }


        /// <summary>
        /// 発送依頼データを取得
        /// </summary>
        /// <param name="accesstoken"></param>
        /// <param name="status">""-->すべて、それ以外-->指定したステータス</param>
        /// <param name="shipment_date">yyyy/mm/dd</param>
        /// <returns></returns>
        public List<LogisticsModel> GetOrder(string accesstoken,string status, string shipment_date, out string msg)
        {
            // Starts as an empty list so callers get a list, never null, when the request or
            // parsing throws.
            List<LogisticsModel> dat = new List<LogisticsModel>();
            msg = "";
            try
            {
                //発送依頼を取得
                using (var client = new System.Net.Http.HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + accesstoken);

                    // With both filters empty this URL is sent unchanged, with no query string,
                    // and all shipping records are returned.
                    string url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/logistics";

                    // The three checks that follow cover the other filter combinations, and at
                    // most one of them matches. Only the status is URL-encoded; shipment_date is
                    // appended exactly as given.
                    if (status!="" && shipment_date=="")
                    {
                        url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/logistics?status=" + System.Web.HttpUtility.UrlEncode(status);
                    }
                    if (status == "" && shipment_date != "")
                    {
                       url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/logistics?shipment_date__gte=" + shipment_date;
                    }
                    if (status != "" && shipment_date != "")
                    {
                        // With both filters set the query becomes
                        // "?status=<encoded>&shipment_date__gte=<date>", which asks for records on
                        // or after that date.
                        url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/logistics?status=" + System.Web.HttpUtility.UrlEncode(status) + "&shipment_date__gte=" + shipment_date;
                    }

                    // GetAsync returns a task; the .Result calls below block until the response
                    // and its body are ready.
                    var response = client.GetAsync(url);
                    if (response != null)
                    {
                        // レスポンスの受取
                        var responseData = response.Result.Content.ReadAsStringAsync().Result;


                        // The HTTP status is not checked. A body with no "logistics" key makes
                        // this indexer throw, and the catch then leaves dat empty and sets msg.
                        var logi = JsonConvert.DeserializeObject<IDictionary<string, object>>(responseData)["logistics"];

                        // The untyped "logistics" value is serialized back to JSON and read again,
                        // so that it deserializes into the typed model list.
                        dat = JsonConvert.DeserializeObject<List<LogisticsModel>>(JsonConvert.SerializeObject(logi));
                    }

                }

            }
            catch (Exception e)
            {
                // Only the exception text is kept; the caller tells failure apart from "no
                // records" by whether msg is empty.
                msg = e.Message;
            }
            return dat;
        }


        /// <summary>
        /// 配送IDから注文と紐づく受注、注文詳細のデータを全て取得
        /// </summary>
        /// <param name="accesstoken">Bカートトークン</param>
        /// <param name="logistics_id">配送ID</param>
        /// <returns>受注TBLのモデル、注文TBLのモデルリスト</returns>
        public bool GetOrderDetailbyShipID(string accesstoken,string logistics_id,out interfaceMgr.OrderModel odr,out List<interfaceMgr.OrderDtlModel> dtl,out string msg)
        {
            // Stays true whenever no exception occurs, even if no products or no order are found.
            // In that case odr keeps its freshly constructed default.
            bool rslt = true;
            odr = new interfaceMgr.OrderModel();
            dtl = new List<interfaceMgr.OrderDtlModel>();
            msg = "";
            try
            {
                //発送依頼を取得
                using (var client = new System.Net.Http.HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + accesstoken);

                    //idを配送IDから配送ID指定し、商品注文データを取得
                    string url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/order_products?logistics_id=" + System.Web.HttpUtility.UrlEncode(logistics_id);

                    var response = client.GetAsync(url);
                    if (response != null)
                    {
                        // レスポンスの受取
                        var responseData = response.Result.Content.ReadAsStringAsync().Result;


                        var ordProv = JsonConvert.DeserializeObject<IDictionary<string, object>>(responseData)["order_products"];

                        // If this step fails, dtl keeps the empty list, so the order lookup is
                        // skipped.
                        dtl = JsonConvert.DeserializeObject<List<interfaceMgr.OrderDtlModel>>(JsonConvert.SerializeObject(ordProv));
                    }

                    //取得した商品注文の注文IDをもちいて注文情報を取得
                    if (dtl.Count > 0)
                    {
                        // Only the order_id of the first product is used, and the field list
                        // limits the order reply to those columns.
                        url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/orders?fields=id,code,customer_id,customer_comp_name,customer_department,customer_name,customer_tel,customer_address1,customer_address2,customer_address3,total_price,ordered_at&id=" + dtl[0].order_id.ToString();

                        response = client.GetAsync(url);
                        if (response != null)
                        {
                            // レスポンスの受取
                            var responseData = response.Result.Content.ReadAsStringAsync().Result;


                            var ordProv = JsonConvert.DeserializeObject<IDictionary<string, object>>(responseData)["orders"];

                            List<interfaceMgr.OrderModel> orders = JsonConvert.DeserializeObject<List<interfaceMgr.OrderModel>>(JsonConvert.SerializeObject(ordProv));

                            if (orders.Count > 0)
                            {
                                // Only the first order returned is used.
                                odr = orders[0];
                            }
                        }
                    }

                }

            }
            catch(Exception e)
            {
                // dtl may already be filled when the second request fails, so callers should check
                // the return value before using either out parameter.
                rslt = false;
                msg = e.Message;
            }
            return rslt;
        }

        /// <summary>
        /// 配送IDに対して送り状番号をBカートに反映
        /// </summary>
        /// <param name="accesstoken">Bカートトークン</param>
        /// <param name="datList">送り状番号を設定した配送データ</param>
        /// <returns>正常にBカセットで更新できたかどうか</returns>
        public bool UpdateShippingNo(string accesstoken, List<LogisticsModel> datList, out List<LogisticsModel> rslt, out string msg)
        {
            bool rtn = true;
            string postData = "";
            rslt = new List<LogisticsModel>();
            msg = "";


            // An empty input list returns false without any network call.
            if (datList.Count == 0)
            {
                rtn = false;
                msg = "対象データなし";
            }
            else
            {
                try
                {


                    // Starts at -1 so the first item that has a code gets index 0. Items without a
                    // code are skipped without using an index, so the indexes stay contiguous. For
                    // example, items A (code), B (blank), C (code) produce logistics[0] for A and
                    // logistics[1] for C, plus a warning for B.
                    int i = -1;
                    //注文情報作成
                    foreach (var item in datList)
                    {
                        if (item.delivery_code != "" && item.delivery_code != null)
                        {
                            i++;
                            if (i == 0)
                            {  //初回のみ
                                // The first entry has no leading "&"; later entries append with
                                // one.
                                postData = "logistics[" + i.ToString() + "][id]=" + item.id;
                            }
                            else
                            {
                                postData = postData + "&logistics[" + i.ToString() + "][id]=" + item.id;
                            }

                            postData = postData + "&logistics[" + i.ToString() + "][delivery_code]=" + item.delivery_code;
                            // The status text is percent-encoded as UTF-8. This keeps the body
                            // ASCII-only, which the string overload needs because it encodes with
                            // ASCII. id and delivery_code are appended without encoding.
                            postData = postData + "&logistics[" + i.ToString() + "][status]=" + System.Web.HttpUtility.UrlEncode("発送済", System.Text.Encoding.UTF8);
                        }
                        else
                        {
                            // Items with a blank code add a warning line but do not make the
                            // method return false.
                            msg = msg + "\r\nBカート用の配送ID[ " + item.id + " ]の送付状番号が空欄です。確定データを確認ください。必要に応じてカート側へ手動で登録ください。";
                        }
                    }
                }
                catch (Exception e)
                {
                    rtn = false;
                    msg = msg + "\r\n" + e.Message;
                }


                rslt = new List<LogisticsModel>();
                // The warnings are kept aside because the overload overwrites msg through its out
                // parameter; they are put back in front of its message afterwards.
                string warn = msg;
                msg = "";

                // Short-circuits: the PATCH is sent only if building the body did not throw and at
                // least one item had a code. Otherwise it returns false with rslt empty.
                rtn = rtn && postData != "" && UpdateShippingNo(accesstoken, postData, out rslt, out msg);
                msg = warn + msg;
            }

            return rtn;
        }

        /// <summary>
        /// 配送IDに対して送り状番号をBカートに反映
        /// </summary>
        /// <param name="accesstoken">Bカートトークン</param>
        /// <param name="postData">送信するパラメータ文字列</param>
        /// <returns>正常にBカセットで更新できたかどうか</returns>
        public bool UpdateShippingNo(string accesstoken,string postData,out List<LogisticsModel> rslt,out string msg)
        {
            bool rtn = true;
            rslt = new List<LogisticsModel>();
            // Used to decode the response body.
            var utf8 = System.Text.Encoding.GetEncoding("utf-8");
            msg = "";

            if (rtn)
            {
                
                // Encoding.ASCII replaces any non-ASCII character with '?', so the caller must
                // have percent-encoded such text already.
                byte[] postDataBytes = System.Text.Encoding.ASCII.GetBytes(postData);

                //配送確定作業を実行
                string url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/logistics";
                //web requestインスタンスを生成
                //AuthorizationパラメータをHttpWebRequestのインスタンスに登録

                var request = (HttpWebRequest)WebRequest.Create(url);
                // The token goes on every request as a bearer header.
                request.Headers.Add("Authorization", "Bearer " + accesstoken);

                // メソッドにPATCHを指定(仕様書の指定に合わせる)
                request.Method = "PATCH";

                // ヘッダ情報のContent-Typeにapplication/x-www-form-urlencodedを指定
                request.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
                // The request asks for a JSON reply, which is parsed below.
                request.Accept = "application/json";

                // ヘッダ情報のContent-Lengthにパラメータのバイト数を指定
                request.ContentLength = postDataBytes.Length;

                HttpWebResponse response = null;

                try
                {
                    // パラメータの書き込む
                    using (var stream = request.GetRequestStream())
                    {
                        // All bytes are written in one call; disposing the stream finishes the
                        // request body.
                        stream.Write(postDataBytes, 0, postDataBytes.Length);
                    }

                    // HTTP通信を行い、レスポンスを取得
                    response = (HttpWebResponse)request.GetResponse();

                    var receiveStream = response.GetResponseStream();
                    var readStream = new StreamReader(receiveStream, utf8);

                    // レスポンスの受取
                        var dat = JsonConvert.DeserializeObject<IDictionary<string, object>>(readStream.ReadToEnd())["logistics"];

                        // A JSON null under "logistics" deserializes to a null list, which is
                        // handled as a failure below.
                        List<LogisticsModel> logisticsList = JsonConvert.DeserializeObject<List<LogisticsModel>>(JsonConvert.SerializeObject(dat));

                        if (logisticsList != null)
                        {
                            foreach (var item in logisticsList)
                            {
                                // Each returned record is copied field by field into a new model,
                                // so rslt contains only these listed properties.
                                LogisticsModel rslset = new LogisticsModel();
                                rslset.id = item.id;
                                rslset.shipment_code = item.shipment_code;
                                rslset.delivery_code = item.delivery_code;
                                rslset.destination_code = item.destination_code;
                                rslset.shipping_group_id = item.shipping_group_id;
                                rslset.comp_name = item.comp_name;
                                rslset.department = item.department;
                                rslset.name = item.name;
                                rslset.zip = item.zip;
                                rslset.pref = item.pref;
                                rslset.address1 = item.address1;
                                rslset.address2 = item.address2;
                                rslset.address3 = item.address3;
                                rslset.tel = item.tel;
                                rslset.due_date = item.due_date;
                                rslset.due_time = item.due_time;
                                rslset.memo = item.memo;
                                rslset.shipment_date = item.shipment_date;
                                rslset.status = item.status;
                                rslt.Add(rslset);
                            }
                        }
                        else
                        {
                            //作業失敗
                            rtn = false;
                            // Asks the user to check the cart side and to run the update again if
                            // the cart was not updated.
                            msg = "BカートAPIからの返却値が正常に取得できませんでした。カート側の情報が更新されいているか確認ください。更新されていない場合は再度実行ください。";
                        }

                    // Closed only on this path. The response itself is closed in finally whatever
                    // the outcome.
                    readStream.Close();

                }
                catch (Exception e)
                {
                    rtn = false;
                    // The sent form body is added to the error text so the affected IDs and codes
                    // can be seen.
                    msg = e.Message+"\r\n\r\n"+postData;
                }
                finally
                {
                    if (response != null)
                    {
                        // Closing the response releases the connection even after an exception.
                        response.Close();
                    }
                }
            }
            return rtn;
        }
    }
}
