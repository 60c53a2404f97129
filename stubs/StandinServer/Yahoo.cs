// スタンドインサーバー: Yahoo!ショッピング API（circus.shopping.yahooapis.jp の orderList / orderInfo / setStock）と
// YConnect（auth.login.yahoo.co.jp の認可ページとトークン発行）の代わり。データはデータファイルの yahoo 節。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace StandinServer
{
    public static class Yahoo
    {
        /// <summary>
        /// 発行した認可コード（メモリだけ、1 回限り、10 分）
        /// </summary>
        class 認可コード
        {
            public string ClientId { get; set; }
            public string RedirectUri { get; set; }
            public DateTime Expires { get; set; }
        }

        static readonly Dictionary<string, 認可コード> codes = new Dictionary<string, 認可コード>();
        static readonly string[] 明細ごとの項目 = { "SellerId", "IsLogin", "FspLicenseCode", "FspLicenseName", "GuestAuthId" };

        public static Resp Handle(Req req)
        {
            JObject y = Program.Section("yahoo");
            switch (req.Path.TrimEnd('/'))
            {
                case "/ShoppingWebService/V1/orderList": return OrderList(y, req);
                case "/ShoppingWebService/V1/orderInfo": return OrderInfo(y, req);
                case "/ShoppingWebService/V1/setStock": return SetStock(y, req);
                case "/yconnect/v1/authorization": return Authorization(y, req);
                case "/yconnect/v1/token": return Token(y, req);
            }
            return Resp.Xml(404, Error("no route " + req.Path, "404"));
        }

        static string Error(string message, string code)
        {
            return "<Error><Message>" + Esc(message) + "</Message><Code>" + code + "</Code></Error>";
        }

        static string Esc(string s)
        {
            return SecurityElement.Escape(s ?? "");
        }

        static string Str(JToken v)
        {
            var jv = v as JValue;
            return jv == null || jv.Value == null ? "" : Convert.ToString(jv.Value, CultureInfo.InvariantCulture);
        }

        static string El(string name, JToken v)
        {
            return "<" + name + ">" + Esc(Str(v)) + "</" + name + ">";
        }

        /// <summary>
        /// Bearer トークンと SellerId を確かめる（よければ null）
        /// </summary>
        static Resp Auth(JObject y, Req req, string sellerId)
        {
            string tok = req.Bearer();
            if (tok == "") return Resp.Xml(401, Error("token_missing", "401"));
            JObject at = Program.Arr(y, "access_tokens").OfType<JObject>().FirstOrDefault(t => (string)t["token"] == tok);
            DateTimeOffset? exp = at == null ? null : Time((string)at["expires"]);
            if (exp == null || exp <= DateTimeOffset.Now) return Resp.Xml(401, Error("invalid_token", "401"));
            if ((string)at["seller_id"] != sellerId) return Resp.Xml(403, Error("seller_id " + sellerId + " does not match the token", "403"));
            return null;
        }

        /// <summary>
        /// yyyyMMddHHmmss（JST）、yyyy-MM-dd HH:mm:ss、ISO 8601
        /// </summary>
        static DateTimeOffset? Time(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            s = s.Trim();
            DateTime d;
            if (DateTime.TryParseExact(s, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out d)) return new DateTimeOffset(d);
            DateTimeOffset o;
            s = Regex.Replace(s, @"([+-]\d\d)(\d\d)$", "$1:$2");
            if (DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out o)) return o;
            return null;
        }

        static XElement ParseXml(string body)
        {
            try { return XDocument.Parse(body).Root; }
            catch (Exception) { return null; }
        }

        static string V(XElement root, string name)
        {
            XElement e = root.Descendants(name).FirstOrDefault();
            return e == null ? null : e.Value.Trim();
        }

        static HashSet<string> Fields(XElement root)
        {
            return new HashSet<string>((V(root, "Field") ?? "").Split(',').Select(f => f.Trim()));
        }

        static List<JObject> SellerOrders(JObject y, string sellerId)
        {
            JObject seller = Program.Arr(y, "sellers").OfType<JObject>().FirstOrDefault(s => (string)s["seller_id"] == sellerId);
            return Program.Arr(seller, "orders").OfType<JObject>().ToList();
        }

        // POST /ShoppingWebService/V1/orderList
        static Resp OrderList(JObject y, Req req)
        {
            XElement x = ParseXml(req.Body);
            if (x == null) return Resp.Xml(400, Error("the body is not XML", "400"));
            string sellerId = V(x, "SellerId");
            Resp fail = Auth(y, req, sellerId);
            if (fail != null) return fail;

            string from = V(x, "OrderTimeFrom");
            DateTimeOffset? dfrom = Time(from);
            if (!string.IsNullOrWhiteSpace(from) && dfrom == null) return Resp.Xml(400, Error("invalid OrderTimeFrom: " + from, "400"));
            var list = SellerOrders(y, sellerId)
                .Where(o => dfrom == null || (Time((string)o["OrderTime"]) ?? DateTimeOffset.MinValue) >= dfrom)
                .OrderBy(o => Time((string)o["OrderTime"]) ?? DateTimeOffset.MinValue).ToList();
            int start, count;
            if (!int.TryParse(V(x, "Start"), out start) || start < 1) start = 1;
            if (!int.TryParse(V(x, "Result"), out count) || count < 1) count = list.Count;
            var fields = Fields(x);

            var sb = new StringBuilder("<Result><Status>OK</Status><Search><TotalCount>" + list.Count + "</TotalCount>");
            int k = start;
            foreach (JObject o in list.Skip(start - 1).Take(count))
            {
                sb.Append("<OrderInfo><Index>" + k++ + "</Index>" + El("OrderId", o["OrderId"]));
                foreach (JProperty p in o.Properties())
                    if (p.Name != "OrderId" && p.Value is JValue && fields.Contains(p.Name)) sb.Append(El(p.Name, p.Value));
                if (o["Detail"] is JObject d)
                    foreach (JProperty p in d.Properties())
                        if (fields.Contains(p.Name)) sb.Append(El(p.Name, p.Value));
                sb.Append("</OrderInfo>");
            }
            sb.Append("</Search></Result>");
            return Resp.Xml(200, sb.ToString());
        }

        // POST /ShoppingWebService/V1/orderInfo
        static Resp OrderInfo(JObject y, Req req)
        {
            XElement x = ParseXml(req.Body);
            if (x == null) return Resp.Xml(400, Error("the body is not XML", "400"));
            string sellerId = V(x, "SellerId");
            Resp fail = Auth(y, req, sellerId);
            if (fail != null) return fail;
            string orderId = V(x, "OrderId");
            JObject o = SellerOrders(y, sellerId).FirstOrDefault(r => (string)r["OrderId"] == orderId);
            if (o == null) return Resp.Xml(400, Error("order " + orderId + " not found", "400"));
            var fields = Fields(x);

            var sb = new StringBuilder("<ResultSet totalResultsAvailable=\"1\" totalResultsReturned=\"1\" firstResultPosition=\"1\"><Result><Status>OK</Status><OrderInfo>");
            sb.Append(El("OrderId", orderId));
            foreach (JProperty p in o.Properties())
            {
                if (p.Name == "OrderId" || !(p.Value is JValue) || !fields.Contains(p.Name)) continue;
                if (p.Name == "UseCouponData" || p.Name == "PayMethodName") sb.Append("<" + p.Name + "><![CDATA[" + Str(p.Value).Replace("]]>", "]]]]><![CDATA[>") + "]]></" + p.Name + ">");
                else sb.Append(El(p.Name, p.Value));
            }
            foreach (JObject item in Program.Arr(o, "Items").OfType<JObject>())
            {
                sb.Append("<Item>");
                foreach (JProperty p in item.Properties())
                    if (p.Value is JValue && fields.Contains(p.Name)) sb.Append(El(p.Name, p.Value));
                if (fields.Contains("ItemOption"))
                    foreach (JObject opt in Program.Arr(item, "ItemOptions").OfType<JObject>())
                        sb.Append("<ItemOption>" + El("Index", opt["Index"]) + El("Name", opt["Name"]) + El("Value", opt["Value"]) + El("Price", opt["Price"]) + "</ItemOption>");
                foreach (string f in 明細ごとの項目)
                    if (fields.Contains(f) && item[f] == null) sb.Append(El(f, o[f]));
                sb.Append("</Item>");
            }
            if (o["Detail"] is JObject d)
            {
                sb.Append("<Detail>");
                foreach (JProperty p in d.Properties())
                    if (fields.Contains(p.Name)) sb.Append(El(p.Name, p.Value));
                sb.Append("</Detail>");
            }
            sb.Append("</OrderInfo></Result></ResultSet>");
            return Resp.Xml(200, sb.ToString());
        }

        // POST /ShoppingWebService/V1/setStock
        static Resp SetStock(JObject y, Req req)
        {
            var form = Program.ParseForm(req.Body);
            string sellerId = Program.Get(form, "seller_id") ?? "";
            Resp fail = Auth(y, req, sellerId);
            if (fail != null) return fail;
            JObject seller = Program.Arr(y, "sellers").OfType<JObject>().FirstOrDefault(s => (string)s["seller_id"] == sellerId);
            var stock = Program.Arr(seller, "stock").OfType<JObject>().ToList();
            string[] codesIn = (Program.Get(form, "item_code") ?? "").Split(',');
            string[] qtys = (Program.Get(form, "quantity") ?? "").Split(',');
            if (codesIn.Length != qtys.Length) return Resp.Xml(400, Error("item_code and quantity differ in count", "400"));
            var targets = new List<JObject>();
            var values = new List<int>();
            for (int i = 0; i < codesIn.Length; i++)
            {
                JObject rec = stock.FirstOrDefault(s => (string)s["item_code"] == codesIn[i].Trim());
                if (rec == null) return Resp.Xml(400, Error("unknown item_code: " + codesIn[i], "400"));
                int n;
                if (!int.TryParse(qtys[i].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out n)) return Resp.Xml(400, Error("invalid quantity: " + qtys[i], "400"));
                targets.Add(rec);
                values.Add(n);
            }

            var notes = new List<string>();
            var sb = new StringBuilder("<ResultSet totalResultsAvailable=\"" + targets.Count + "\" totalResultsReturned=\"" + targets.Count + "\" firstResultPosition=\"1\">");
            for (int i = 0; i < targets.Count; i++)
            {
                notes.Add("yahoo stock " + sellerId + " " + (string)targets[i]["item_code"] + " " + Str(targets[i]["quantity"]) + " -> " + values[i]);
                targets[i]["quantity"] = values[i];
                sb.Append("<Result>" + El("ItemCode", targets[i]["item_code"]) + "<SubCode></SubCode>" + El("Quantity", values[i]) + "</Result>");
            }
            sb.Append("</ResultSet>");
            Resp ok = Resp.Xml(200, sb.ToString());
            ok.Notes.AddRange(notes);
            ok.Changed = true;
            return ok;
        }

        // GET /yconnect/v1/authorization（ブラウザで開くページ）
        static Resp Authorization(JObject y, Req req)
        {
            var q = req.Query;
            string clientId = Program.Get(q, "client_id"), redirect = Program.Get(q, "redirect_uri");
            JObject client = Program.Arr(y, "clients").OfType<JObject>().FirstOrDefault(c => (string)c["client_id"] == clientId);
            string why = Program.Get(q, "response_type") != "code" ? "response_type は code にしてください。"
                : client == null ? "client_id「" + clientId + "」は登録されていません。"
                : (string)client["redirect_uri"] != redirect ? "redirect_uri「" + redirect + "」はこのクライアントに登録されたものではありません。"
                : null;
            if (why != null) return Resp.Html(400, "YConnect（スタンドイン）: エラー", "<p>" + HttpUtility.HtmlEncode(why) + "</p>");

            // Unlike the real YConnect page, which first has the user log in with a Yahoo! JAPAN
            // ID, any request carrying approve=1 gets a code at once with no login.
            if (Program.Get(q, "approve") == "1")
            {
                string code = Guid.NewGuid().ToString("N");
                codes[code] = new 認可コード { ClientId = clientId, RedirectUri = redirect, Expires = DateTime.Now.AddMinutes(10) };
                string loc = redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + HttpUtility.UrlEncode(code) + "&state=" + HttpUtility.UrlEncode(Program.Get(q, "state") ?? "");
                Resp r = Resp.Html(302, "YConnect（スタンドイン）: 認可コード", "<p>認可コード: <code>" + code + "</code></p><p><a href=\"" + HttpUtility.HtmlAttributeEncode(loc) + "\">" + HttpUtility.HtmlEncode(loc) + "</a></p>");
                r.Location = loc;
                r.Notes.Add("yconnect code issued to " + clientId);
                return r;
            }

            var sb = new StringBuilder("<p>クライアント「" + HttpUtility.HtmlEncode(clientId) + "」がストア「" + HttpUtility.HtmlEncode((string)client["seller_id"]) + "」の情報へのアクセスを求めています。</p>");
            sb.Append("<form method=\"get\" action=\"/yconnect/v1/authorization\">");
            foreach (var kv in q) sb.Append("<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(kv.Key) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(kv.Value) + "\">");
            sb.Append("<input type=\"hidden\" name=\"approve\" value=\"1\"><button type=\"submit\">同意する</button></form>");
            return Resp.Html(200, "YConnect（スタンドイン）: 同意", sb.ToString());
        }

        static Resp TokenError(int status, string error, string description)
        {
            return Resp.Json(status, new JObject { ["error"] = error, ["error_description"] = description });
        }

        // POST /yconnect/v1/token
        static Resp Token(JObject y, Req req)
        {
            var form = Program.ParseForm(req.Body);
            string clientId = null, secret = null;
            string auth = req.Headers["Authorization"];
            if (auth != null && auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    string s = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim()));
                    int i = s.IndexOf(':');
                    if (i >= 0)
                    {
                        clientId = s.Substring(0, i);
                        secret = s.Substring(i + 1);
                    }
                }
                catch (FormatException) { }
            }
            JObject client = Program.Arr(y, "clients").OfType<JObject>()
                .FirstOrDefault(c => clientId != null && (string)c["client_id"] == clientId && (string)c["secret"] == secret);
            if (client == null) return TokenError(401, "invalid_client", "unknown client or wrong secret");

            string grant = Program.Get(form, "grant_type");
            var answer = new JObject();
            var r = new Resp();
            if (grant == "authorization_code")
            {
                string code = Program.Get(form, "code") ?? "";
                認可コード c;
                if (!codes.TryGetValue(code, out c) || c.ClientId != clientId || c.RedirectUri != Program.Get(form, "redirect_uri") || c.Expires < DateTime.Now)
                    return TokenError(400, "invalid_grant", "the code is unknown, used, expired, or issued for another client or redirect_uri");
                codes.Remove(code);
                string refresh = "yrefresh-" + Guid.NewGuid().ToString("N");
                Program.Arr(y, "refresh_tokens").Add(new JObject { ["token"] = refresh, ["client_id"] = clientId });
                answer = IssueAccess(y, client, r);
                answer["refresh_token"] = refresh;
                r.Notes.Add("yconnect refresh token issued to " + clientId);
            }
            else if (grant == "refresh_token")
            {
                string refresh = Program.Get(form, "refresh_token");
                if (!Program.Arr(y, "refresh_tokens").OfType<JObject>().Any(t => (string)t["token"] == refresh && (string)t["client_id"] == clientId))
                    return TokenError(400, "invalid_grant", "unknown refresh_token for this client");
                answer = IssueAccess(y, client, r);
            }
            else if (string.IsNullOrEmpty(grant)) return TokenError(400, "invalid_request", "grant_type is missing");
            else return TokenError(400, "unsupported_grant_type", "grant_type " + grant + " is not supported");

            Resp ok = Resp.Json(200, answer);
            ok.Notes.AddRange(r.Notes);
            ok.Changed = true;
            return ok;
        }

        /// <summary>
        /// アクセストークンを発行してデータに残す
        /// </summary>
        static JObject IssueAccess(JObject y, JObject client, Resp r)
        {
            int seconds = (int?)y["access_token_seconds"] ?? 3600;
            string token = "yaccess-" + Guid.NewGuid().ToString("N");
            Program.Arr(y, "access_tokens").Add(new JObject
            {
                ["token"] = token,
                ["seller_id"] = client["seller_id"],
                ["expires"] = DateTimeOffset.Now.AddSeconds(seconds).ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture)
            });
            r.Notes.Add("yconnect access token issued for " + (string)client["seller_id"]);
            return new JObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = seconds };
        }
    }
}
