// スタンドインサーバー: 楽天 RMS 受注 API（api.rms.rakuten.co.jp の /es/2.0/order/searchOrder/ と getOrder/）の代わり。
// ESA 認証をデータファイルの rakuten.shops[] で確かめ、受注は getOrder の OrderModel の形のまま返す。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace StandinServer
{
    public static class Rakuten
    {
        public static Resp Handle(Req req)
        {
            string name = req.Path.Substring("/es/2.0/order/".Length).Trim('/');
            if (name != "searchOrder" && name != "getOrder") return Message(404, "ERROR", "NOT_FOUND", "エンドポイント「" + name + "」はありません。");
            JObject shop = Auth(req);
            if (shop == null) return Message(401, "ERROR", "AUTH_ERROR", "ESA認証に失敗しました。");
            JObject body;
            try { body = Program.ParseJson(req.Body); }
            catch (Exception) { return Message(400, "ERROR", "INVALID_REQUEST", "リクエストの JSON が読めません。"); }
            return name == "searchOrder" ? SearchOrder(shop, body) : GetOrder(shop, body);
        }

        static JObject Msg(string type, string code, string message)
        {
            return new JObject { ["messageType"] = type, ["messageCode"] = code, ["message"] = message };
        }

        static Resp Message(int status, string type, string code, string message)
        {
            return Resp.Json(status, new JObject { ["MessageModelList"] = new JArray(Msg(type, code, message)) });
        }

        /// <summary>
        /// Authorization: ESA base64(serviceSecret:licenseKey) の店舗
        /// </summary>
        static JObject Auth(Req req)
        {
            string a = req.Headers["Authorization"];
            if (a == null || !a.StartsWith("ESA ")) return null;
            string s;
            try { s = Encoding.UTF8.GetString(Convert.FromBase64String(a.Substring(4).Trim())); }
            catch (FormatException) { return null; }
            int i = s.IndexOf(':');
            if (i < 0) return null;
            string secret = s.Substring(0, i), key = s.Substring(i + 1);
            return Program.Arr(Program.Section("rakuten"), "shops").OfType<JObject>()
                .FirstOrDefault(p => (string)p["service_secret"] == secret && (string)p["license_key"] == key);
        }

        static DateTimeOffset? Time(string s)
        {
            DateTimeOffset o;
            if (string.IsNullOrWhiteSpace(s)) return null;
            s = Regex.Replace(s.Trim(), @"([+-]\d\d)(\d\d)$", "$1:$2");
            return DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out o) ? o : (DateTimeOffset?)null;
        }

        static List<JObject> Orders(JObject shop)
        {
            return Program.Arr(shop, "orders").OfType<JObject>().ToList();
        }

        // POST /es/2.0/order/searchOrder/
        static Resp SearchOrder(JObject shop, JObject body)
        {
            // Only dateType 1 (order date) is accepted, while the real searchOrder API also
            // searches by other date kinds, such as the order confirmation date.
            if ((string)body["dateType"] != "1") return Message(400, "ERROR", "INVALID_DATE_TYPE", "dateType は 1（注文日）だけ扱えます。");
            DateTimeOffset? start = Time((string)body["startDatetime"]), end = Time((string)body["endDatetime"]);
            if (start == null || end == null) return Message(400, "ERROR", "INVALID_DATETIME", "startDatetime / endDatetime が読めません。");

            var list = Orders(shop).Where(o =>
            {
                DateTimeOffset? t = Time((string)o["orderDatetime"]);
                return t != null && t >= start && t <= end;
            }).OrderBy(o => Time((string)o["orderDatetime"])).ToList();

            var pg = body["PaginationRequestModel"] as JObject;
            int amount = pg == null ? 1000 : (int?)pg["requestRecordsAmount"] ?? 1000;
            int page = pg == null ? 1 : (int?)pg["requestPage"] ?? 1;
            if (amount < 1) amount = 1000;
            if (page < 1) page = 1;

            return Resp.Json(200, new JObject
            {
                ["orderNumberList"] = new JArray(list.Skip((page - 1) * amount).Take(amount).Select(o => (string)o["orderNumber"])),
                ["MessageModelList"] = new JArray(Msg("INFO", "SEARCH_ORDER_OK", "注文検索に成功しました。")),
                ["PaginationResponseModel"] = new JObject
                {
                    ["totalRecordsAmount"] = list.Count,
                    ["totalPages"] = (list.Count + amount - 1) / amount,
                    ["requestPage"] = page
                }
            });
        }

        // POST /es/2.0/order/getOrder/
        static Resp GetOrder(JObject shop, JObject body)
        {
            var numbers = body["orderNumberList"] as JArray;
            if (numbers == null) return Message(400, "ERROR", "INVALID_ORDER_NUMBER_LIST", "orderNumberList がありません。");
            if (numbers.Count > 100) return Message(400, "ERROR", "ORDER_NUMBER_LIST_OVER", "orderNumberList は 100 件までです。（" + numbers.Count + "件）");
            var orders = Orders(shop);
            var found = new JArray();
            var errors = new List<JObject>();
            foreach (JToken n in numbers)
            {
                JObject o = orders.FirstOrDefault(x => (string)x["orderNumber"] == (string)n);
                if (o != null) found.Add(o.DeepClone());
                else
                {
                    JObject e = Msg("ERROR", "ORDER_NOT_FOUND", "注文が存在しません。");
                    e["orderNumber"] = (string)n;
                    errors.Add(e);
                }
            }
            var msgs = new JArray(Msg("INFO", "GET_ORDER_OK", "受注情報取得に成功しました。(取得件数" + found.Count + "件)"));
            foreach (JObject e in errors) msgs.Add(e);
            return Resp.Json(200, new JObject { ["MessageModelList"] = msgs, ["OrderModelList"] = found });
        }
    }
}
