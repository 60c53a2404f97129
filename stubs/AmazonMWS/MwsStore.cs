// Amazon MWS クライアントライブラリの代替（stand-in）: MWS の代わりに JSON データファイル（amazon-mws-data.json）を読み書きする共通部。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AmazonMWS
{
    /// <summary>
    /// エラー生成（状態コード, エラーコード, メッセージ）
    /// </summary>
    internal delegate Exception MwsError(HttpStatusCode status, string code, string message);

    /// <summary>
    /// データファイルの読込・書戻しと認証確認
    /// </summary>
    internal static class MwsStore
    {
        internal static readonly object Sync = new object();
        private static string path;
        private static DateTime stamp;
        private static JObject data;

        /// <summary>
        /// データファイルのパス（環境変数 ECADDIN_MWS_DATA、AppSettings["AmazonMWS.DataFile"]、既定の順）
        /// </summary>
        private static string DataPath()
        {
            string p = Environment.GetEnvironmentVariable("ECADDIN_MWS_DATA");
            if (!string.IsNullOrEmpty(p)) return p;
            string dir = Path.GetDirectoryName(typeof(MwsStore).Assembly.Location);
            p = ConfigurationManager.AppSettings["AmazonMWS.DataFile"];
            return Path.Combine(dir, string.IsNullOrEmpty(p) ? "amazon-mws-data.json" : p);
        }

        /// <summary>
        /// データ取得（更新日時が変わっていれば読み直す。相対時刻 now-3h 等は解決して書き戻す）
        /// </summary>
        internal static JObject Load(MwsError err)
        {
            string p = DataPath();
            if (!File.Exists(p)) throw err(HttpStatusCode.InternalServerError, "InternalError", "Amazon MWS data file not found: " + p);
            DateTime t = File.GetLastWriteTimeUtc(p);
            if (data == null || p != path || t != stamp)
            {
                using (var r = new JsonTextReader(new StreamReader(p, Encoding.UTF8)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
                {
                    data = JObject.Load(r);
                }
                path = p;
                stamp = t;
                bool changed = false;
                foreach (JValue v in data.Descendants().OfType<JValue>().Where(x => x.Type == JTokenType.String).ToList())
                {
                    Match m = Regex.Match((string)v.Value, @"^now(?:([+-])(\d+)([mhd]))?$");
                    if (!m.Success) continue;
                    double n = m.Groups[1].Success ? double.Parse(m.Groups[2].Value) * (m.Groups[1].Value == "-" ? -1 : 1) : 0;
                    string u = m.Groups[3].Value;
                    DateTime d = u == "m" ? DateTime.Now.AddMinutes(n) : u == "h" ? DateTime.Now.AddHours(n) : DateTime.Now.AddDays(n);
                    v.Value = Iso(d);
                    changed = true;
                }
                if (changed) Save();
            }
            return data;
        }

        /// <summary>
        /// 書戻し（一時ファイルに書いてから置換）
        /// </summary>
        internal static void Save()
        {
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, data.ToString(Formatting.Indented), new UTF8Encoding(false));
            File.Replace(tmp, path, null);
            stamp = File.GetLastWriteTimeUtc(path);
        }

        /// <summary>
        /// 認証確認: アクセスキー・シークレット・セラーID・マーケットプレイスID がすべてそのセラーのものか
        /// </summary>
        internal static JObject Seller(JObject d, string accessKey, string secretKey, string sellerId, List<string> marketplaceIds, MwsError err)
        {
            JObject s = d["sellers"].Children<JObject>().FirstOrDefault(x => (string)x["AccessKey"] == accessKey);
            if (s == null) throw err(HttpStatusCode.Forbidden, "InvalidAccessKeyId", "The AWS Access Key Id you provided does not exist in our records.");
            // The secret key is compared directly with a stored value here, while the real service
            // never receives it and instead checks a request signature computed from it.
            if ((string)s["SecretKey"] != secretKey) throw err(HttpStatusCode.Forbidden, "SignatureDoesNotMatch", "The request signature we calculated does not match the signature you provided. Check your AWS Secret Access Key and signing method.");
            if ((string)s["SellerId"] != sellerId) throw err(HttpStatusCode.Unauthorized, "AccessDenied", "Access to SellerId " + sellerId + " is denied for this access key.");
            foreach (string m in marketplaceIds ?? new List<string>())
            {
                if (!s["MarketplaceIds"].Values<string>().Contains(m)) throw err(HttpStatusCode.Forbidden, "AccessDenied", "Access to MarketplaceId " + m + " is denied for SellerId " + sellerId + ".");
            }
            return s;
        }

        /// <summary>
        /// セラーの注文
        /// </summary>
        internal static IEnumerable<JObject> Orders(JObject d, string sellerId)
        {
            return d["orders"].Children<JObject>().Where(o => (string)o["SellerId"] == sellerId);
        }

        /// <summary>
        /// 日時項目（無ければ MinValue）
        /// </summary>
        internal static DateTime Date(JToken t)
        {
            return (DateTime?)t ?? DateTime.MinValue;
        }

        /// <summary>
        /// ISO 8601 の日時文字列
        /// </summary>
        internal static string Iso(DateTime d)
        {
            return d.ToString("yyyy-MM-dd'T'HH:mm:sszzz");
        }

        /// <summary>
        /// エラー応答の XML
        /// </summary>
        internal static string ErrorXml(string code, string message, string requestId)
        {
            return "<ErrorResponse><Error><Type>Sender</Type><Code>" + code + "</Code><Message>" + WebUtility.HtmlEncode(message)
                + "</Message></Error><RequestId>" + requestId + "</RequestId></ErrorResponse>";
        }
    }
}
