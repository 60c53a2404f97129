// スタンドインサーバー: ショップの Web API（Bカート API、Yahoo!ショッピング API と YConnect、楽天 RMS 受注 API）の代わりに
// 127.0.0.1 で答える HTTP サーバー。データは JSON ファイル（standin-data.json）に持ち、変更のたびに書き戻す。
// 起動: mono StandinServer.exe [--port 18480] [--data PATH]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandinServer
{
    /// <summary>
    /// 受け取った要求
    /// </summary>
    public class Req
    {
        public string Method { get; set; }
        public string RawUrl { get; set; }
        public string Path { get; set; }
        public Dictionary<string, string> Query { get; set; }
        public string Body { get; set; }
        public NameValueCollection Headers { get; set; }

        /// <summary>
        /// Authorization: Bearer のトークン（なければ ""）
        /// </summary>
        public string Bearer()
        {
            string a = Headers["Authorization"];
            if (a == null || !a.StartsWith("Bearer", StringComparison.OrdinalIgnoreCase)) return "";
            return a.Substring(6).Trim();
        }
    }

    /// <summary>
    /// 返す応答
    /// </summary>
    public class Resp
    {
        public int Status { get; set; } = 200;
        public string Type { get; set; }
        public string Body { get; set; }
        public string Location { get; set; }
        public bool Changed { get; set; }
        public List<string> Notes { get; } = new List<string>();

        public static Resp Json(int status, JToken body)
        {
            return new Resp { Status = status, Type = "application/json; charset=utf-8", Body = body.ToString(Formatting.None) };
        }

        public static Resp Xml(int status, string xml)
        {
            return new Resp { Status = status, Type = "text/xml; charset=UTF-8", Body = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml };
        }

        public static Resp Html(int status, string title, string inner)
        {
            return new Resp { Status = status, Type = "text/html; charset=utf-8",
                Body = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + HttpUtility.HtmlEncode(title) + "</title></head><body><h1>" + HttpUtility.HtmlEncode(title) + "</h1>" + inner + "</body></html>" };
        }
    }

    public static class Program
    {
        static string dataPath;
        static DateTime lastWrite;

        /// <summary>
        /// データファイルの JSON ツリー
        /// </summary>
        public static JObject Data { get; private set; }

        public static int Main(string[] args)
        {
            int port = 18480;
            dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standin-data.json");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") dataPath = Path.GetFullPath(args[++i]);
            }
            try
            {
                Load();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("cannot load " + dataPath + ": " + ex.Message);
                return 1;
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.CancelKeyPress += (s, e) => { listener.Stop(); Environment.Exit(0); };
            Console.WriteLine("listening http://127.0.0.1:" + port + "/");
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { break; }
                Handle(ctx);
            }
            return 0;
        }

        /// <summary>
        /// 1 件の要求を振り分けて答え、1 行ログを出す
        /// </summary>
        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest q = ctx.Request;
            Resp r;
            try
            {
                Refresh();
                var req = new Req { Method = q.HttpMethod, RawUrl = q.RawUrl, Headers = q.Headers };
                int p = q.RawUrl.IndexOf('?');
                req.Path = p < 0 ? q.RawUrl : q.RawUrl.Substring(0, p);
                req.Query = ParseForm(p < 0 ? "" : q.RawUrl.Substring(p + 1));
                using (var sr = new StreamReader(q.InputStream, Encoding.UTF8)) req.Body = sr.ReadToEnd();

                if (req.Path.StartsWith("/api/v1/")) r = BCart.Handle(req);
                else if (req.Path.StartsWith("/ShoppingWebService/V1/") || req.Path.StartsWith("/yconnect/v1/")) r = Yahoo.Handle(req);
                else if (req.Path.StartsWith("/es/2.0/order/")) r = Rakuten.Handle(req);
                else r = new Resp { Status = 404, Type = "text/plain; charset=utf-8", Body = "not found" };
                if (r.Changed) Save();
            }
            catch (Exception ex)
            {
                r = new Resp { Status = 500, Type = "text/plain; charset=utf-8", Body = ex.Message };
                r.Notes.Add(ex.ToString());
            }

            try
            {
                HttpListenerResponse res = ctx.Response;
                byte[] b = new UTF8Encoding(false).GetBytes(r.Body ?? "");
                res.StatusCode = r.Status;
                res.StatusDescription = Description(r.Status);
                res.ContentType = r.Type;
                if (r.Location != null) res.AddHeader("Location", r.Location);
                res.ContentLength64 = b.Length;
                res.OutputStream.Write(b, 0, b.Length);
                res.Close();
            }
            catch (Exception ex)
            {
                r.Notes.Add("send failed: " + ex.Message);
            }
            Console.WriteLine(q.HttpMethod + " " + q.RawUrl + " " + r.Status);
            foreach (string n in r.Notes) Console.WriteLine("  " + n);
        }

        static string Description(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 302: return "Found";
                case 400: return "Bad Request";
                case 401: return "Unauthorized";
                case 403: return "Forbidden";
                case 404: return "Not Found";
                default: return "Internal Server Error";
            }
        }

        /// <summary>
        /// クエリ文字列・フォーム本文を分解する（"&amp;" で分け、最初の "=" で分け、UTF-8 でデコード、値をトリム）
        /// </summary>
        public static Dictionary<string, string> ParseForm(string s)
        {
            var d = new Dictionary<string, string>();
            foreach (string part in (s ?? "").Split('&'))
            {
                int i = part.IndexOf('=');
                if (i < 0) continue;
                string k = HttpUtility.UrlDecode(part.Substring(0, i), Encoding.UTF8);
                d[k] = HttpUtility.UrlDecode(part.Substring(i + 1), Encoding.UTF8).Trim();
            }
            return d;
        }

        /// <summary>
        /// 辞書の値（なければ null）
        /// </summary>
        public static string Get(Dictionary<string, string> d, string key)
        {
            string v;
            return d.TryGetValue(key, out v) ? v : null;
        }

        /// <summary>
        /// 日付を日付として読まずに JSON を読む
        /// </summary>
        public static JObject ParseJson(string text)
        {
            using (var jr = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(jr);
            }
        }

        /// <summary>
        /// オブジェクトの配列要素（なければ空の配列を置く）
        /// </summary>
        public static JArray Arr(JToken o, string key)
        {
            var obj = o as JObject;
            if (obj == null) return new JArray();
            var a = obj[key] as JArray;
            if (a == null)
            {
                a = new JArray();
                obj[key] = a;
            }
            return a;
        }

        /// <summary>
        /// 節（bcart / yahoo / rakuten）
        /// </summary>
        public static JObject Section(string name)
        {
            var s = Data[name] as JObject;
            if (s == null)
            {
                s = new JObject();
                Data[name] = s;
            }
            return s;
        }

        static void Load()
        {
            JObject root = ParseJson(File.ReadAllText(dataPath, Encoding.UTF8));
            DateTime now = DateTime.Now;
            bool changed = false;
            changed |= Resolve(root, "bcart.stores[*].orders[*].ordered_at", now, "yyyy-MM-dd HH:mm:ss");
            changed |= Resolve(root, "bcart.stores[*].orders[*].logistics[*].shipment_date", now, "yyyy-MM-dd");
            changed |= Resolve(root, "yahoo.sellers[*].orders[*].OrderTime", now, "yyyy-MM-ddTHH:mm:sszzz");
            changed |= Resolve(root, "rakuten.shops[*].orders[*].orderDatetime", now, "yyyy-MM-ddTHH:mm:sszzz");
            Data = root;
            lastWrite = File.GetLastWriteTimeUtc(dataPath);
            if (changed) Save();
        }

        /// <summary>
        /// "now", "now-3h" などの相対時刻を解決する
        /// </summary>
        static bool Resolve(JObject root, string path, DateTime now, string format)
        {
            bool changed = false;
            foreach (JToken t in root.SelectTokens(path).ToList())
            {
                Match m = Regex.Match(t.Type == JTokenType.String ? (string)t : "", @"^now(?:([+-])(\d+)([mhd]))?$");
                if (!m.Success) continue;
                DateTime d = now;
                if (m.Groups[1].Success)
                {
                    double n = double.Parse(m.Groups[2].Value) * (m.Groups[1].Value == "-" ? -1 : 1);
                    d = m.Groups[3].Value == "m" ? now.AddMinutes(n) : m.Groups[3].Value == "h" ? now.AddHours(n) : now.AddDays(n);
                }
                string s = d.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
                if (path.StartsWith("rakuten")) s = s.Substring(0, s.Length - 3) + s.Substring(s.Length - 2);
                ((JValue)t).Value = s;
                changed = true;
            }
            return changed;
        }

        static void Refresh()
        {
            if (File.GetLastWriteTimeUtc(dataPath) == lastWrite) return;
            try
            {
                Load();
                Console.WriteLine("reloaded " + dataPath);
            }
            catch (Exception ex)
            {
                lastWrite = File.GetLastWriteTimeUtc(dataPath);
                Console.WriteLine("reload failed, keeping the data held: " + ex.Message);
            }
        }

        /// <summary>
        /// データファイル全体を書き戻す（一時ファイルに書いて置き換える）
        /// </summary>
        static void Save()
        {
            string tmp = dataPath + ".tmp";
            File.WriteAllText(tmp, Data.ToString(Formatting.Indented), new UTF8Encoding(false));
            if (File.Exists(dataPath)) File.Replace(tmp, dataPath, null);
            else File.Move(tmp, dataPath);
            lastWrite = File.GetLastWriteTimeUtc(dataPath);
        }
    }
}
