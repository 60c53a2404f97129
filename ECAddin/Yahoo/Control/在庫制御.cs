/*
 * Reads item codes and stock counts from an Excel worksheet and sends them to the Yahoo shopping
 * setStock endpoint. The public worksheet UpdateCtrl finds the header columns on row 1 and
 * collects rows from row 2 down to the first blank code. It then hands the list to the private
 * overload, which copies the items into an InventoryListModel and sends them in batches through
 * Update. Update joins codes and quantities into form fields, posts them with a bearer token, and
 * reads the XML reply. Each level reports its result as a bool plus an out message.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using ECAddin.Yahoo.Model;
using ECAddin.DORDAVIO.Control;

namespace ECAddin.Yahoo.Control
{
    public static class 在庫制御
    {
        /// <summary>
        /// Returns false with msg set if a header column is missing or reading the sheet throws.
        /// When both headers are missing, msg holds the stock-column text because that check runs
        /// second. An empty list is never sent, so a sheet with no data rows returns true with
        /// empty outputs.
        /// </summary>
        public static bool UpdateCtrl(Microsoft.Office.Interop.Excel.Worksheet xlWSA, string sellerid, string accesstoken, out string msg, out string inventorydetail)
        {
            msg = "";
            inventorydetail = "";
            bool rtn = true;
            bool maxline = false;
            List<在庫モデル> inventorylist = new List<在庫モデル>();

            try
            {
                // The returned column text is joined with a row number to form a cell address, and
                // an empty string means the header was not found.
                string codecell = ExcelCtrl.SearchCOLPosition(xlWSA, "コード", 1, 16000);
                string stockcell = ExcelCtrl.SearchCOLPosition(xlWSA, "在庫数", 1, 16000);

                if (codecell == "")
                {
                    maxline = true;
                    rtn = false;
                    msg = "１行目に「コード」列が見つかりません。";
                }

                if (stockcell == "")
                {
                    maxline = true;
                    rtn = false;
                    msg = "１行目に「在庫数」列が見つかりません。";
                }

                int rowno = 1;
                // maxline is both the loop stop and the missing-header flag, so a missing column
                // keeps the loop from running at all.
                while (!maxline)
                {
                    rowno = rowno + 1;
                    // Appending "" turns a null cell into an empty string, so the first blank code
                    // cell ends the scan and any rows below that gap are ignored.
                    string itemcode = xlWSA.Range[codecell + rowno.ToString()].Value2 + "";

                    string stocknum = xlWSA.Range[stockcell + rowno.ToString()].Value2 + "";

                    if (itemcode == "")
                    {
                        maxline = true;
                    }
                    else
                    {
                        // A blank stock cell is sent as quantity "0". The value is never null
                        // here, because of the appended "".
                        if (stocknum == null || stocknum == "") stocknum = "0";

                        在庫モデル add = new 在庫モデル();
                        add.item_code = itemcode;
                        add.quantity = stocknum;
                        inventorylist.Add(add);
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                rtn = false;
            }

            if (rtn && msg == "" && inventorylist.Count > 0)
            {
                rtn = UpdateCtrl(sellerid, accesstoken, inventorylist, out msg, out inventorydetail);
            }

            return rtn;
        }

        /// <summary>
        /// Sends the items in batches of at most 999. devide counts the items in the current batch.
        /// When item 1000 arrives, devide becomes 1000, so the first 999 are sent, the list is
        /// cleared and devide restarts at 1 for that item. For example, 2500 items go out as 999,
        /// 999 and 502.
        /// </summary>
        private static bool UpdateCtrl(string sellerid, string access_token, List<在庫モデル> inventorylist, out string msg, out string inventorydetail)
        {
            bool res = true;
            msg = "";
            inventorydetail = "対象商品\t適用在庫";

            int devide = 0;

            try
            {

                InventoryListModel ml = new InventoryListModel();
                ml.seller_id = sellerid;
                ml.itemList = new List<在庫モデル>();
                foreach (在庫モデル stock in inventorylist)
                {
                    devide++;
                    if (devide > 999)
                    {
                        if (Update(ml, access_token, out msg))
                        {
                            devide = 1;
                            ml.itemList.Clear();
                        }
                        else
                        {
                            res = false;
                            // An empty msg here comes from the token checks in Update, which fail
                            // without writing a message, so a token hint is supplied instead. The
                            // break stops further batches, but batches already sent stay applied.
                            if (msg == "") msg = "在庫更新に失敗しました。「SetInventory」トークンが正しいか確認必要です。";
                            break;
                        }
                    }

                    在庫モデル add = new 在庫モデル();
                    add.item_code = stock.item_code;
                    add.quantity = stock.quantity.ToString();

                    // Each item is added to the detail text before its batch is posted, so after a
                    // failure the text can list items that were not updated.
                    inventorydetail += "\r\n" + add.item_code + "\t" + add.quantity;
                    ml.itemList.Add(add);
                }
                // The remaining partial batch is sent only if no earlier batch failed.
                if (ml.itemList.Count > 0 & res)
                {
                    if (Update(ml, access_token, out msg))
                    {
                        devide = 1;
                        ml.itemList.Clear();
                    }
                    else
                    {
                        res = false;
                        if (msg == "") msg = "在庫更新に失敗しました。「SetInventory」トークンが正しいか確認必要です。";
                    }
                }
            }

            catch (Exception ex)
            {
                msg = ex.Message;
                res = false;
            }


            return res;
        }

        /// <summary>
        /// The two form fields are positional lists, so the nth code pairs with the nth quantity in
        /// the same comma-separated order.
        /// </summary>
        public static bool Update(InventoryListModel mdl, string accesstoken, out string msg)
        {
            bool rtn = true;
            msg = "";

            string itemcodestr = "";
            foreach (在庫モデル item in mdl.itemList)
            {
                if (itemcodestr == "")
                {
                    itemcodestr = item.item_code;
                }
                else
                {
                    itemcodestr += ("," + item.item_code);
                }
            }

            string quantitystr = "";
            foreach (在庫モデル item in mdl.itemList)
            {
                if (quantitystr == "")
                {
                    quantitystr = item.quantity;
                }
                else
                {
                    quantitystr += ("," + item.quantity);
                }

            }
            var formCon = new FormUrlEncodedContent(new Dictionary<string, string>()
            {
                {"seller_id", mdl.seller_id } ,
                {"item_code", itemcodestr },
                {"quantity", quantitystr},
            });


            using (var httpClient = new HttpClient())
            {
                httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + accesstoken);
                string posturi = interfaceMgr.ApiHost.Base("Yahoo.URL", "https://circus.shopping.yahooapis.jp") + "/ShoppingWebService/V1/setStock";
                // Result blocks the calling thread until the reply arrives. The HTTP status is
                // never checked; success and failure are judged only from the body text.
                Task<HttpResponseMessage> response = httpClient.PostAsync(posturi, formCon);
                if (response != null)
                {
                    string body = response.Result.Content.ReadAsStringAsync().Result;
                    // Token problems are detected by substring and return false with msg left
                    // empty, so the caller writes its own message.
                    if (body.IndexOf("token_missing") >= 0 || body.IndexOf("invalid token format") >= 0)
                    {
                        rtn = false;
                    }
                    else
                    {
                        try
                        {
                            // Any body that deserializes as SetStockResponse counts as success,
                            // and rtn stays true. Parse failures fall through to the
                            // error-response attempt below.
                            XmlSerializer serializer = new XmlSerializer(typeof(SetStockResponse));
                            StringReader sr = new StringReader(body);
                            var stockresponse = serializer.Deserialize(sr) as SetStockResponse;

                            foreach (SetStockResponseResult chkitem in stockresponse.result)
                            {
                            }

                        }
                        catch (Exception)
                        {
                            //エラーレスポンス用
                            try
                            {
                                // The body is reparsed as ErrorResponse, and its code and message
                                // go into msg. If that parse also throws, that exception's message
                                // is returned instead.
                                XmlSerializer serializer2 = new XmlSerializer(typeof(ErrorResponse));
                                StringReader sr2 = new StringReader(body);
                                var errorresponse = serializer2.Deserialize(sr2) as ErrorResponse;

                                msg = "Yahoo!APIサーバーより次のエラーが返却されました。\r\nコード：" + errorresponse.Code + "\r\n内容：" + errorresponse.message + "\r\n Yahoo!ディベロッパーネットワークサービスへログインしYahoo!へお問い合わせください。";
                                rtn = false;
                            }
                            catch (Exception ex2)
                            {
                                msg = ex2.Message;
                                rtn = false;
                            }
                        }

                    }
                }
            }

            return rtn;

        }

    }
}
