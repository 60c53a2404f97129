/*
 * Sends one HTTP POST with a JSON body and an ESA authorization header, and hands back the raw
 * response. An empty body or endpoint is rejected before any network work, and failures are turned
 * into a message instead of an exception.
 */
using System;
using System.Text;

namespace ECAddin.Rakuten.Control
{
    public static class PostRequest
    {
        /// <summary>
        /// リクエストの送信
        /// </summary>
        /// <param name="postData"></param>
        /// <param name="accesstoken"></param>
        /// <param name="uri"></param>
        /// <param name="enc"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static System.Net.HttpWebResponse POST(string postData, string accesstoken, string uri, System.Text.Encoding enc, out string msg)
        {
            msg = "";
            // A null or empty body returns null with a message, so no request is ever issued
            // without conditions.
            if (postData == null || postData.Length == 0)
            {
                msg = "条件未設定";
                return null;
            }
            if (uri == null || uri == "")
            {
                msg = "エンドポイント未設定";
                return null;
            }
            // ContentLength below uses this byte count, not the character count; for example, one
            // Japanese character takes three bytes in UTF-8.
            byte[] bs = enc.GetBytes(postData);

            try
            {
                System.Net.HttpWebResponse response;
                System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri);
                try
                {
                    request.Headers.Add("Authorization", "ESA " + accesstoken);
                    request.Method = "POST";
                    //ここがjsonのときのコンテンツ形式、xmlのときは違います
                    request.ContentType = "application/json; charset=utf-8";
                    request.ContentLength = bs.Length;
                    using (System.IO.Stream reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(bs, 0, bs.Length);
                    }
                    // GetResponse throws WebException for HTTP error statuses, so only successful
                    // responses return from this line.
                    response = (System.Net.HttpWebResponse)request.GetResponse();
                    return response;
                }
                catch (System.Net.WebException ex)
                {
                    // A protocol error means the server answered with an error status. That
                    // response is returned with msg left empty, so the caller can read both the
                    // status and the error body. Other failures, such as timeouts, yield null with
                    // a message.
                    if (ex.Status == System.Net.WebExceptionStatus.ProtocolError)
                    {
                        //ステータスコードを返却時にもレスポンスデータが入っているか確認する場合はここで取得可能
                        return (System.Net.HttpWebResponse)ex.Response;
                    }
                    msg = "Can not WebRequest:" + ex.Message;
                    return null;
                }
                catch (Exception ex)
                {
                    msg = "Can not WebRequest:" + ex.Message;
                    return null;
                }
            }
            catch (Exception ex)
            {
                msg = "Can not WebRequest:" + ex.Message;
                return null;
            }
        }

    }
}
