/*
 * Talks to the order endpoints through リクエスト制御.POST. OrderSearch pages through searchOrder for a
 * date range and collects order numbers, and GetOrder fetches full order details for a list of
 * numbers. Each method reads the JSON reply into a dictionary, reserializes it, and deserializes
 * that text into typed models that each pick out their own keys. Errors come back through msg,
 * prefixed (100) for failures outside the request handling and (200) for failures while reading
 * the reply. The returned object is never null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using ECAddin.Rakuten.ConfirmOrderModel;
using ECAddin.Rakuten.CancelOrderModel;
using ECAddin.Rakuten.GetOrderModel;
using System.Runtime.Serialization.Json;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace ECAddin.Rakuten.Control
{
    public static class 注文制御
    {
        public static Model.ResponseOrderNoList OrderSearch(DORDAVIO.Model.StoreRakutenAppConfModel accountmdl, DateTime stDatetime, DateTime endDatetime, out string msg)
        {
            // Created up front so callers get an empty list, not null, when the search finds
            // nothing or fails.
            Model.ResponseOrderNoList lst = new Model.ResponseOrderNoList();
            lst.OrderNumberList = new List<string>();
            msg = "";
            try
            {
                //1000件ずつのページを総ページ数まで
                int totalPages = 1;
                // totalPages starts at 1 to force the first request, and the server's count
                // replaces it after each page. If page 1 reports 3 pages, the loop goes on to
                // pages 2 and 3; a missing count becomes 0 and ends it.
                for (int page = 1; page <= totalPages; page++)
                {
                string upCore = "{";
                upCore += " \"dateType\":1,";
                // Times are sent as local date and time with a fixed +0900 offset, so stDatetime
                // and endDatetime must already be in that zone.
                upCore += " \"startDatetime\" : \"" + stDatetime.ToString("yyyy-MM-dd") + "T" + stDatetime.ToString("HH:mm:ss") + "+0900\",";
                upCore += " \"endDatetime\" : \"" + endDatetime.ToString("yyyy-MM-dd") + "T" + endDatetime.ToString("HH:mm:ss") + "+0900\",";
                upCore += " \"PaginationRequestModel\" :";
                upCore += " {";
                upCore += " \"requestRecordsAmount\" :1000,";
                // Only requestPage changes between iterations; the rest of the body is rebuilt
                // identically each time.
                upCore += " \"requestPage\" : " + page + ",";
                upCore += " \"SortModelList\" : [";
                upCore += "       {";
                upCore += "           \"sortColumn\" : 1,";
                upCore += "           \"sortDirection\" : 1";
                upCore += "       }";
                upCore += "   ]";
                upCore += "}";
                upCore += "}";

                StreamReader sr = null;
                try
                {
                    sr = リクエスト制御.POST(accountmdl, "searchOrder", upCore, System.Text.Encoding.UTF8, out msg);

                    // If POST returned null, ReadToEnd throws and the catch below reports it with
                    // the (200) prefix, replacing POST's own message.
                    IDictionary<string, object> joResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<IDictionary<string, object>>(sr.ReadToEnd());

                    // All three models read the same reserialized text and each takes only the
                    // keys its attributes name, so one reply fills the messages, the order numbers
                    // and the paging block.
                    SearchOrderModel.MessageModelListClass errmdl = JsonConvert.DeserializeObject<SearchOrderModel.MessageModelListClass>(JsonConvert.SerializeObject(joResponse));
                    SearchOrderModel.orderNumberListClass ordermdl = JsonConvert.DeserializeObject<SearchOrderModel.orderNumberListClass>(JsonConvert.SerializeObject(joResponse));
                    SearchOrderModel.PaginationResponseModelClass paging = JsonConvert.DeserializeObject<SearchOrderModel.PaginationResponseModelClass>(JsonConvert.SerializeObject(joResponse));
                    if (ordermdl.orderno != null)
                    {
                        foreach (SearchOrderModel.MessageModel ml in errmdl.msglst)
                        {
                            msg += ml.messageCode + "(" + ml.messageType + ")" + ml.message;
                        }
                        if (ordermdl.orderno.Count > 0)
                        {
                            lst.OrderNumberList.AddRange(ordermdl.orderno);
                        }
                        // ?. and ?? turn an absent pagination block into 0, which ends the loop
                        // after this page.
                        totalPages = paging.PaginationResponseModel?.totalPages ?? 0;
                    }
                    else
                    {
                        //注文番号リストの無い応答（エラー）はそのメッセージを返す
                        foreach (SearchOrderModel.MessageModel ml in errmdl.msglst ?? new List<SearchOrderModel.MessageModel>())
                        {
                            msg += ml.messageCode + "(" + ml.messageType + ")" + ml.message;
                        }
                        if (msg == "")
                        {
                            msg = "該当データなし";
                        }
                        // A reply without orderNumberList stops paging; numbers gathered from
                        // earlier pages stay in the result.
                        break;
                    }
                }
                catch (Exception ex)
                {
                    msg = "(200)" + ex.Message;
                    break;
                }
                finally
                {
                    if (sr != null)
                    {
                        // The reader is closed on every path, including break, because finally
                        // runs before the loop is left.
                        sr.Close();
                    }
                }
                }

            }
            catch (Exception ex)
            {
                msg = "(100)" + ex.Message;
            }
            return (lst);
        }
        /// <summary>
        /// 注文情報取得
        ///     引数の注文番号リストより
        ///     注文情報を取得しリスト
        /// </summary>
        /// <param name="accountmdl"></param>
        /// <param name="ordernolist"></param>
        /// <param name="msg"></param>
        /// <param name="flgErr"></param>
        /// <returns></returns>
        public static OrderModelListClass GetOrder(DORDAVIO.Model.StoreRakutenAppConfModel accountmdl,  List<string> ordernolist, out string msg  ,out bool flgErr )
        {
            OrderModelListClass rlt = new OrderModelListClass();
            msg = "";
            flgErr = false;
            try
            {
                GetOrderModel.orderNumberListClass ocondition = new GetOrderModel.orderNumberListClass();
                ocondition.orderno = new List<string>();
                // The version is sent as the string "3" alongside the order numbers.
                ocondition.version = "3";
                // A null ordernolist throws here; the outer catch reports it with the (100) prefix
                // and sets flgErr.
                foreach (string str in ordernolist)
                {
                    ocondition.orderno.Add(str);
                }
                string upCore = JsonConvert.SerializeObject(ocondition);
                    System.IO.StreamReader sr = リクエスト制御.POST(accountmdl, "getOrder", upCore, System.Text.Encoding.UTF8, out msg);

                   try
                   {
                    IDictionary<string, object> joResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<IDictionary<string, object>>(sr.ReadToEnd());
                    GetOrderModel.OrderBaseModel model = JsonConvert.DeserializeObject<GetOrderModel.OrderBaseModel>(JsonConvert.SerializeObject(joResponse));


                    // orderlst is created only after the reply parses, so after a failure the
                    // returned object holds a null orderlst.
                    rlt.orderlst = new List<OrderModel>();
                    foreach (GetOrderModel.OrderModel order in model.orderlst)
                    {
                        rlt.orderlst.Add(order);
                    }
                    foreach (GetOrderModel.MessageModel ml in model.msglst)
                    {
                        msg += ml.messageCode + "(" + ml.messageType + ")" + ml.message;
                    }
                }
                catch (Exception ex)
                {
                    msg = "(200)" + ex.Message;
                    flgErr = true;
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                msg = "(100)" + ex.Message;
                flgErr = true;
            }
            return (rlt);
        }
    }
}
