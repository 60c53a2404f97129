/*
 * Exchanges credentials for OAuth tokens at the YConnect token endpoint. Both GetToken overloads
 * build a form-encoded body, one for the refresh_token grant and one for authorization_code, and
 * hand it to トークン要求, which posts it with Basic authentication and parses the JSON into
 * GetTokenModel. Failures do not throw to the caller: the error text goes to err and the model
 * carries empty strings instead of null.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using ECAddin.Yahoo.Model;
using Newtonsoft.Json;

namespace ECAddin.Yahoo.Control
{
    /// <summary>
    /// YConnect トークン制御
    /// </summary>
    public static class トークン制御
    {
        /// <summary>
        /// リフレッシュトークンからアクセストークンを取得します。失敗時は "" を返します。
        /// </summary>
        public static string GetToken(string clientid, string secret, string refreshtoken, string version, out string err)
        {
            // EscapeDataString percent-encodes the token so characters such as + or & cannot break
            // the form body.
            string postData = "grant_type=refresh_token&refresh_token=" + Uri.EscapeDataString(refreshtoken);
            GetTokenModel model = トークン要求(clientid, secret, postData, version, out err);
            // トークン要求 never returns null and fills access_token with "" on failure, so this returns
            // "" rather than null.
            return model.access_token;
        }

        /// <summary>
        /// 認可コードからトークン（リフレッシュトークン含む）を取得します。失敗時は各項目が "" のモデルを返します。
        /// </summary>
        public static GetTokenModel GetToken(string clientid, string secret, string redirecturi, string code, string version, out string err)
        {
            string postData = "grant_type=authorization_code&code=" + Uri.EscapeDataString(code) + "&redirect_uri=" + Uri.EscapeDataString(redirecturi);
            return トークン要求(clientid, secret, postData, version, out err);
        }

        /// <summary>
        /// トークンエンドポイントへ要求し、応答を GetTokenModel に読み込みます。
        /// </summary>
        private static GetTokenModel トークン要求(string clientid, string secret, string postData, string version, out string err)
        {
            err = "";
            GetTokenModel model = null;
            try
            {
                // The host comes from ApiHost.Base with a fallback default, and version is
                // lowercased, so "V1" gives a path ending in /yconnect/v1/token.
                string uri = interfaceMgr.ApiHost.Base("Yahoo.AuthURL", "https://auth.login.yahoo.co.jp") + "/yconnect/" + version.ToLower() + "/token";

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                // Client id and secret are joined with a colon and Base64-encoded as HTTP Basic
                // credentials.
                request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(clientid + ":" + secret)));

                // ASCII is enough because the escaped body holds only ASCII; ContentLength must
                // equal this byte count.
                byte[] byteArray = Encoding.ASCII.GetBytes(postData);

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
                request.ContentLength = byteArray.Length;

                using (Stream dataStream = request.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                }

                string body = "";
                using (HttpWebResponse res = (HttpWebResponse)request.GetResponse())
                using (StreamReader sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                {
                    body = sr.ReadToEnd();
                }

                model = JsonConvert.DeserializeObject<GetTokenModel>(body);
                // A response that parses but lacks access_token counts as failure, and its raw
                // body becomes err.
                if (model == null || string.IsNullOrEmpty(model.access_token))
                {
                    model = null;
                    err = body;
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                //エラーレスポンスの本文を返す
                using (StreamReader sr = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                {
                    // For HTTP error statuses the server's error body is returned; the exception
                    // message is used only when that body is empty.
                    err = sr.ReadToEnd();
                }
                if (err == "") err = ex.Message;
            }
            catch (Exception ex)
            {
                err = ex.Message;
            }

            // Normalising here gives callers a non-null model whose three fields are never null,
            // so they can compare against "" directly.
            if (model == null)
            {
                model = new GetTokenModel();
            }
            if (model.access_token == null) model.access_token = "";
            if (model.refresh_token == null) model.refresh_token = "";
            if (model.expires_in == null) model.expires_in = "";
            return model;
        }
    }
}
