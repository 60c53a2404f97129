/*
 * Validates the store credentials and the operation name, builds the endpoint for one of the
 * listed order operations, posts the JSON body through PostRequest.POST, and returns a reader over
 * the response. HTTP error replies still yield a reader, with msg describing the status, so
 * callers can parse the error messages in the body. Rejected input and transport failures return
 * null. The caller owns the returned reader and must close it.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ECAddin.Rakuten.Control
{
    public static class リクエスト制御
    {
        /// <summary>
        /// リクエスト
        /// </summary>
        /// <param name="accountmdl"></param>
        /// <param name="method"></param>
        /// <param name="postdata"></param>
        /// <param name="enc"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static StreamReader POST(DORDAVIO.Model.StoreRakutenAppConfModel accountmdl, string method, string postdata, System.Text.Encoding enc, out string msg)
        {
            msg = "";
            if (accountmdl == null)
            {
                msg = "実行条件に誤りがあります。";
                return null;
            }
            if (accountmdl.ストア番号 == "" || accountmdl.ストア番号 == null)
            {
                msg = "対象店舗番号が指定されていません。";
                return null;
            }
            // キー設定
            if (accountmdl.サービスシークレット == null)
            {
                // Null keys are set to empty strings on the caller's own model, so the check below
                // covers both cases and the model is changed as a side effect.
                accountmdl.サービスシークレット = "";
            }
            if (accountmdl.ライセンスキー == null)
            {
                accountmdl.ライセンスキー = "";
            }
            if (accountmdl.サービスシークレット == "" || accountmdl.ライセンスキー == "")
            {
                msg = "ライセンスキー・サービスキーが未設定です。";
                return null;
            }
            if (method == "" || method == null)
            {
                msg = "メソッドが無効です。";
                return null;
            }
            if (postdata == "" || postdata == null)
            {
                msg = "条件が未設定です。";
                return null;
            }

            // The host comes from ApiHost.Base under the key Rakuten.URL, with the public endpoint
            // as the fallback. The operation name is then appended; for example, getOrder gives
            // the host plus /es/2.0/order/getOrder/.
            string uri = interfaceMgr.ApiHost.Base("Rakuten.URL", "https://api.rms.rakuten.co.jp") + "/es/2.0/order/";
            switch (method)
            {
                case "searchOrder":   //注文リスト検索
                case "getOrder":      //注文詳細取得
                case "confirmOrder":  //注文確認処理
                case "updateOrderShipping":   //注文お届け先情報変更処理
                case "updateOrderDelivery":   //注文配送方法変更処理
                case "updateOrderOrderer":    //注文者情報変更処理
                case "updateOrderRemarks":    //注文詳細備考欄情報変更処理
                case "updateOrderSender":     //注文リンク拡張項目情報変更処理
                case "updateOrderMemo":       //注文メモ情報変更処理
                case "getPayment":            //注文決済情報取得処理
                case "cancelOrder":           //注文キャンセル処理
                    uri = uri + method + "/";
                    break;
                // Any name outside this list returns null before a request is made, so adding an
                // operation means adding a case here.
                default:
                    msg = "エンドポイントが無効です。";
                    return null;
            }
            var response = PostRequest.POST(postdata,
                    CreateAccesstoken.GetToken(accountmdl.サービスシークレット, accountmdl.ライセンスキー), uri, enc ,out msg);
            // msg is empty whenever PostRequest returned a response, including the error-status
            // responses it passes through.
            if (response != null && msg == "")
            {
                // Matches the status reason phrase, not the numeric code. Statuses not listed here
                // keep msg empty, and the response body is returned below either way.
                switch (response.StatusDescription)
                {
                    case "OK":
                        msg = "";
                        break;
                    case "Bad Request":
                        msg = "HttpWebResponse:リクエストが不正である。";
                        break;
                    case "Not Found":
                        msg = "HttpWebResponse:Request-URI に一致するものを見つけられなかった。";
                        break;
                    case "Method Not Allowed":
                        msg = "HttpWebResponse:許可されていないメソッドを使用しようとした。";
                        break;
                    case "Internal Server Error":
                        msg = "HttpWebResponse:サーバ内部にエラーが発生した。";
                        break;
                    case "Service Unavailable":
                        msg = "HttpWebResponse:サービスが一時的に過負荷やメンテナンスで使用不可能である。";
                        break;
                }
                if (response.StatusDescription == "OK")
                {

                    System.IO.Stream resStream = response.GetResponseStream();
                    StreamReader sr = new StreamReader(resStream, enc);
                    return sr;
                }
                else
                {
                    // A non-OK response is still returned as a reader so that its JSON error
                    // messages can be parsed. If opening the stream fails, null is returned and
                    // msg keeps the status text.
                    try
                    {
                        System.IO.Stream resStream = response.GetResponseStream();
                        StreamReader sr = new StreamReader(resStream, enc);
                        return sr;
                    }
                    catch (Exception ex)
                    {
                        return null;
                    }
                }
            }
            else
            {
                // Adds a maintenance hint when the transport error text mentions 503 or the
                // localized server-unavailable phrase.
                if (msg.IndexOf("503") >= 0 || msg.IndexOf("サーバーを使用できません") >= 0)
                {
                    msg = msg + " 楽天サーバーメンテナンス中？";
                }
                return null;
            }
        }

    }
}
