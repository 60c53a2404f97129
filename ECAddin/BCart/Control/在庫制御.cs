/*
 * Reads product codes, set IDs and stock counts from an Excel sheet and sends the stock counts to
 * a REST endpoint as form-encoded PATCH requests. The public UpdateCtrl finds the header columns
 * in row 1 and builds one model per data row. It passes that list to the private overload, which
 * splits it into batches of at most 100 rows. Each batch goes to Update, which builds the indexed
 * form body, sends it with the bearer token and turns the JSON reply into result models. Each step
 * reports failure as a false return plus a message, and a non-empty message alone also counts as
 * failure.
 */
using System;
using System.Collections.Generic;
using ECAddin.BCart.Model;
using System.Threading;
using ECAddin.DORDAVIO.Control;
using Excel = Microsoft.Office.Interop.Excel;
using System.Net;
using System.IO;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace ECAddin.BCart.Control
{
    public static class 在庫制御
    {
        /// <summary>
        /// Excelシートを読み込んで在庫情報を更新する
        /// </summary>
        /// <param name="xlWSA">読み込むExcelシート</param>
        /// <param name="accesstoken">アクセストークン</param>
        /// <param name="msg">表示させるメッセージ</param>
        /// <returns>処理状態 True:正常</returns>
        public static bool UpdateCtrl(Excel.Worksheet xlWSA, string accesstoken, out string msg)
        {
            // msg starts empty because the checks below treat any non-empty msg as failure, even
            // while blRslt is still true.
            msg = "";

            bool blRslt = true;
            bool blOwari = false;

            List<在庫モデル> lstStock = new List<在庫モデル>();

            try
            {
                string strCol1 = ECAddin.DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "コード", 1, 16000);
                string strCol2 = ECAddin.DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "セットID", 1, 16000);
                string strCol3 = ECAddin.DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "在庫数", 1, 16000);
                // The three checks run in order and each overwrites msg, so if several headers are
                // missing the message names the last one checked; setting blOwari skips the row
                // loop.
                if (strCol1 == "")
                {
                    blOwari = true;
                    blRslt = false;
                    msg = "１行目に「コード」列が見つかりません。";
                }
                if (strCol2 == "")
                {
                    blOwari = true;
                    blRslt = false;
                    msg = "１行目に「セットID」列が見つかりません。";
                }
                if (strCol3 == "")
                {
                    blOwari = true;
                    blRslt = false;
                    msg = "１行目に「在庫数」列が見つかりません。";
                }

                // Row 1 holds the headers, so the counter is increased before its first use and
                // reading starts at row 2.
                int i = 1;
                while (!blOwari)
                {
                    i++;

                    // Appending "" turns the null Value2 of an empty cell into an empty string, so
                    // blank cells compare equal to "".
                    string strNo = xlWSA.Range[strCol1 + i.ToString()].Value2 + "";
                    string strSetID = xlWSA.Range[strCol2 + i.ToString()].Value2 + "";
                    string strStock = xlWSA.Range[strCol3 + i.ToString()].Value2 + "";
                    // The first row with an empty code ends the read, so rows below a gap are
                    // never collected.
                    if(strNo == "")
                    {
                        blOwari = true;
                    }
                    else
                    {
                        在庫モデル m = new 在庫モデル();
                        m.no = strNo;
                        // A blank set ID or stock becomes 0; other text that is not an integer
                        // makes Convert.ToInt32 throw, and the catch reports that message without
                        // sending anything.
                        if (strSetID == "")
                        {
                            strSetID = "0";
                        }
                        m.setid = Convert.ToInt32(strSetID);
                        if (strStock == null || strStock == "")
                        {
                            strStock = "0";
                        }
                        m.stock = Convert.ToInt32(strStock);
                        lstStock.Add(m);
                    }
                }

            }
            catch(Exception ex)
            {
                blRslt = false;
                msg = ex.Message;
            }

            // Only a clean read with at least one row reaches the network; a sheet with no data
            // rows returns true without a request.
            if (blRslt && msg == "")
            {
                if (lstStock.Count > 0)
                {
                    List<ProductStockModel> oRslt = new List<ProductStockModel>();
                    blRslt = UpdateCtrl(lstStock, out oRslt, accesstoken, out msg);
                }
            }

            return blRslt;
        }

        /// <summary>
        /// Sends the rows in batches of up to 100 through Update and gathers every batch's result
        /// models into rslt, including those of batches sent before a failure.
        /// </summary>
        private static bool UpdateCtrl(List<在庫モデル> lst, out List<ProductStockModel> rslt, string accesstoken, out string msg)
        {
            bool blRslt = true;

            msg = "";
            rslt = new List<ProductStockModel>();

            List<在庫モデル> lstActive = new List<在庫モデル>();
            List<ProductStockModel> lstRslt;
            int iActiveCnt = 0;

            try
            {
                foreach (在庫モデル m in lst)
                {
                    // With 250 rows, the 101st row finds the counter at 100, so the first 100 are
                    // sent; the same happens at row 201, and the last 50 go out after the loop.
                    if (iActiveCnt>99)
                    {
                        if (lstActive.Count > 0)
                        {
                            blRslt = Update(lstActive, out lstRslt, accesstoken, out msg);
                            rslt.AddRange(lstRslt);
                            // A failed batch stops the loop, so later rows are never sent while
                            // earlier batches stay applied.
                            if ( !blRslt || msg != "" )
                            {
                                break;
                            }
                        }
                        lstActive = new List<在庫モデル>();
                        iActiveCnt = 0;
                    }
                    iActiveCnt = iActiveCnt + 1;
                    lstActive.Add(m);
                }

                // Sends the remaining partial batch, but only if no earlier batch failed.
                if (blRslt && msg == "" && lstActive.Count > 0)
                {
                    blRslt = Update(lstActive, out lstRslt, accesstoken, out msg);
                    rslt.AddRange(lstRslt);
                }

            }

            catch (Exception ex)
            {
                blRslt = false;
                msg = ex.Message;
            }

            return blRslt;
        }

        /// <summary>
        /// Sends one batch as a PATCH form body and copies the product stock entries from the JSON
        /// reply into rslt.
        /// </summary>
        private static bool Update(List<在庫モデル> lst, out List<ProductStockModel> rslt, string accesstoken, out string msg)
        {
            bool blRslt = true;

            msg = "";
            rslt = new List<ProductStockModel>();

            Encoding objEncoding = System.Text.Encoding.GetEncoding("utf-8");

            // Pauses 99 ms before every request, so consecutive batches are spaced at least that
            // far apart.
            System.Threading.Thread.Sleep(99);


            string strParam = "";

            // Starting at -1 gives the first row index 0, for example
            // product_stock[0][product_no]=A1&product_stock[0][stock]=5.
            int icnt = -1;
            foreach (在庫モデル m in lst)
            {
                icnt = icnt + 1;
                if (strParam == "")
                {
                    strParam = "product_stock[" + icnt.ToString() + "][product_no]=" +  HttpUtility.UrlEncode(m.no, System.Text.Encoding.UTF8);
                }
                else
                {
                    strParam = strParam + "&product_stock[" + icnt.ToString() + "][product_no]=" + HttpUtility.UrlEncode(m.no, System.Text.Encoding.UTF8);
                }
                // A zero or negative stock is sent as 0.
                if (m.stock > 0)
                {
                    strParam = strParam + "&product_stock[" + icnt.ToString() + "][stock]=" + m.stock.ToString();
                }
                else
                {
                    strParam = strParam + "&product_stock[" + icnt.ToString() + "][stock]=0";
                }
            }

            // URLエンコードされたデータを文字列からバイト型配列に変換
            byte[] postDataBytes = System.Text.Encoding.ASCII.GetBytes(strParam);

            // リクエストURI
            string url = interfaceMgr.ApiHost.Base("BCart.URL", "https://api.bcart.jp") + "/api/v1/product_stock";


            // HttpWebRequest の作成
            HttpWebRequest webreq = (HttpWebRequest)WebRequest.Create(url);
            // 認証ヘッダ
            webreq.Headers.Add("Authorization", "Bearer " + accesstoken);

            // リクエストメソッド
            webreq.Method = "PATCH";
            // ContentType
            webreq.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            // Accept
            webreq.Accept = "application/json";

            // 送信データのサイズを指定
            webreq.ContentLength = postDataBytes.Length;

            // 送信データ用のStreamを取得（書き込みに失敗しても閉じる）
            using (Stream reqStream = webreq.GetRequestStream())
            {
                // reqStreamに送信データバイト型配列を書き込む
                reqStream.Write(postDataBytes, 0, postDataBytes.Length);
            }

            // Exceptions thrown while opening or writing the request stream above are not caught
            // here; they reach the caller's catch.
            HttpWebResponse res = null;
            try
            {

                // GetResponse throws WebException for HTTP error statuses, which the catch below
                // turns into a message.
                res = (HttpWebResponse)webreq.GetResponse();
                Stream resStream = res.GetResponseStream();
                StreamReader sr = new StreamReader(resStream, objEncoding);

                // The reply must be a JSON object; if the "product_stock" key is missing, the
                // dictionary lookup throws and the batch counts as failed.
                IDictionary<string, object> items = JsonConvert.DeserializeObject<IDictionary<string, object>>(sr.ReadToEnd());

                var product_stock = items["product_stock"];
                // Serializing and deserializing again turns the loosely typed value into a typed
                // list.
                List<ProductStockModel> cur = JsonConvert.DeserializeObject<List<ProductStockModel>>(JsonConvert.SerializeObject(product_stock));


                // A null product_stock leaves rslt empty but still counts as success.
                if (cur != null)
                {

                    foreach (ProductStockModel item in cur)
                    {
                        // Copies the listed fields into new models, so rslt holds only these
                        // values.
                        ProductStockModel m = new ProductStockModel();
                        m.id = item.id;
                        m.product_id = item.product_id;
                        m.product_no = item.product_no;
                        m.name = item.name;
                        m.stock = item.stock;
                        m.stock_flag = item.stock_flag;
                        m.stock_parent = item.stock_parent;

                        rslt.Add(m);

                    }

                }

                sr.Close();



            }
            catch (Exception ex)
            {

                blRslt = false;
                msg = ex.Message;
                // A WebException that carries a Response means the server answered with an error
                // status, so advice to check the stock entries is appended; a connection failure
                // keeps only the exception text.
                if (ex is System.Net.WebException we && we.Response != null)
                {
                    msg = ex.Message + "：在庫情報項目に誤りがないか確認の上再実行ください。";
                }

            }
            finally
            {
                // 応答を閉じる（解析で例外になっても接続を残さない）
                if (res != null) res.Close();
            }

            return blRslt;
        }


    }
}
