// スタンドインサーバー: Bカート API（api.bcart.jp の /api/v1/）の代わり。
// orders / orders/{id} / logistics / order_products / product_stock をデータファイルの bcart.stores[] で答える。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace StandinServer
{
    public static class BCart
    {
        static readonly string[] 対応状況 = { "新規注文", "キャンセル", "完了", "送信未完", "決済未完了（クレジット）", "カスタム1", "カスタム2", "カスタム3", "カスタム4" };
        static readonly string[] 発送状況 = { "未発送", "発送指示", "発送済" };

        public static Resp Handle(Req req)
        {
            string tok = req.Bearer();
            JObject store = Program.Arr(Program.Section("bcart"), "stores").OfType<JObject>()
                .FirstOrDefault(s => tok != "" && (string)s["token"] == tok);
            if (store == null) return Resp.Json(401, new JObject { ["errors"] = new JArray(new JObject { ["message"] = "invalid access token" }) });

            string route = req.Path.Substring("/api/v1/".Length).TrimEnd('/');
            if (route == "orders" && req.Method == "GET") return GetOrders(store, req);
            if (route.StartsWith("orders/") && req.Method == "PATCH") return PatchOrder(store, route.Substring(7), req);
            if (route == "logistics" && req.Method == "GET") return GetLogistics(store, req);
            if (route == "logistics" && req.Method == "PATCH") return PatchLogistics(store, req);
            if (route == "order_products" && req.Method == "GET") return GetOrderProducts(store, req);
            if (route == "product_stock" && req.Method == "PATCH") return PatchStock(store, req);
            // Only the six routes above are answered, so any other endpoint of the real Bカート API
            // gets this 404 here.
            return Error(404, "path", "no route " + req.Method + " " + req.Path);
        }

        static Resp Error(int status, string field, string message)
        {
            return Resp.Json(status, new JObject { ["errors"] = new JArray(new JObject { ["field"] = field, ["message"] = message }) });
        }

        /// <summary>
        /// 一覧を offset / limit で切って meta を付ける
        /// </summary>
        static Resp List(string name, IEnumerable<JObject> items, Req req)
        {
            int offset = 0, limit = 100;
            string s = Program.Get(req.Query, "offset");
            if (s != null && (!int.TryParse(s, out offset) || offset < 0)) return Error(400, "offset", "offset must be an integer of 0 or more");
            s = Program.Get(req.Query, "limit");
            if (s != null && (!int.TryParse(s, out limit) || limit < 1 || limit > 100)) return Error(400, "limit", "limit must be 1..100");
            var all = items.ToList();
            return Resp.Json(200, new JObject
            {
                [name] = new JArray(all.Skip(offset).Take(limit)),
                ["meta"] = new JObject { ["total"] = all.Count, ["offset"] = offset, ["limit"] = limit }
            });
        }

        static IEnumerable<JObject> Orders(JObject store)
        {
            return Program.Arr(store, "orders").OfType<JObject>();
        }

        /// <summary>
        /// 返す形の受注（入れ子の一覧は空でも配列、order_id を補う）
        /// </summary>
        static JObject OrderOut(JObject order, bool complete, string fields)
        {
            var c = (JObject)order.DeepClone();
            foreach (string k in new[] { "order_totals", "order_products", "logistics" })
            {
                if (!complete) c.Remove(k);
                else if (!(c[k] is JArray)) c[k] = new JArray();
            }
            if (complete)
            {
                foreach (JObject p in c["order_products"].OfType<JObject>()) if (p["order_id"] == null || p["order_id"].Type == JTokenType.Null) p["order_id"] = c["id"];
                foreach (JObject l in c["logistics"].OfType<JObject>()) l["order_id"] = c["id"];
            }
            if (fields != null)
            {
                var keep = fields.Split(',').Select(f => f.Trim()).ToList();
                foreach (var prop in c.Properties().ToList()) if (!keep.Contains(prop.Name)) prop.Remove();
            }
            return c;
        }

        /// <summary>
        /// 出荷レコード（order_id 付きの写し）と持ち主の受注
        /// </summary>
        static IEnumerable<Tuple<JObject, JObject>> Logistics(JObject store)
        {
            foreach (JObject o in Orders(store))
                foreach (JObject l in Program.Arr(o, "logistics").OfType<JObject>())
                    yield return Tuple.Create(l, o);
        }

        static JObject LogiOut(JObject l, JObject order)
        {
            var c = (JObject)l.DeepClone();
            c["order_id"] = order["id"];
            return c;
        }

        static DateTime? Time(string s, bool end)
        {
            DateTime d;
            string[] formats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-dd", "yyyy/MM/dd", "yyyy-M-d", "yyyy/M/d" };
            if (s == null || !DateTime.TryParseExact(s.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return null;
            if (end && s.Trim().Length <= 10) d = d.AddDays(1).AddTicks(-1);
            return d;
        }

        /// <summary>
        /// 日付部分だけ（時刻は無視、yyyy-MM-dd / yyyy/MM/dd）
        /// </summary>
        static DateTime? Day(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            DateTime d;
            string head = s.Trim().Split(' ', 'T')[0].Replace('/', '-');
            if (!DateTime.TryParseExact(head, "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return null;
            return d;
        }

        static long Id(JToken o)
        {
            long n;
            return long.TryParse((string)o["id"], out n) ? n : 0;
        }

        // GET /api/v1/orders
        static Resp GetOrders(JObject store, Req req)
        {
            string id = Program.Get(req.Query, "id");
            string status = Program.Get(req.Query, "status");
            string min = Program.Get(req.Query, "ordered_at_min"), max = Program.Get(req.Query, "ordered_at_max");
            DateTime? dmin = Time(min, false), dmax = Time(max, true);
            if (min != null && dmin == null) return Error(400, "ordered_at_min", "invalid date: " + min);
            if (max != null && dmax == null) return Error(400, "ordered_at_max", "invalid date: " + max);
            bool complete = Program.Get(req.Query, "complete") == "1";
            string fields = Program.Get(req.Query, "fields");

            var list = Orders(store).Where(o =>
            {
                if (id != null && (string)o["id"] != id) return false;
                if (status != null && (string)o["status"] != status) return false;
                DateTime? t = Time((string)o["ordered_at"], false);
                if (dmin != null && (t == null || t < dmin)) return false;
                if (dmax != null && (t == null || t > dmax)) return false;
                return true;
            }).OrderBy(o => Time((string)o["ordered_at"], false) ?? DateTime.MinValue).ThenBy(Id);
            return List("orders", list.Select(o => OrderOut(o, complete, fields)), req);
        }

        // PATCH /api/v1/orders/{id}
        static Resp PatchOrder(JObject store, string id, Req req)
        {
            JObject order = Orders(store).FirstOrDefault(o => (string)o["id"] == id);
            if (order == null) return Error(404, "id", "order " + id + " not found");
            string status = Program.Get(Program.ParseForm(req.Body), "status");
            if (status == null || !対応状況.Contains(status)) return Error(400, "status", "invalid status: " + status);
            string old = (string)order["status"];
            order["status"] = status;
            var r = Resp.Json(200, new JObject { ["order"] = OrderOut(order, true, null) });
            r.Changed = true;
            r.Notes.Add("bcart order " + id + " status " + old + " -> " + status);
            return r;
        }

        // GET /api/v1/logistics
        static Resp GetLogistics(JObject store, Req req)
        {
            string status = Program.Get(req.Query, "status");
            string sin = Program.Get(req.Query, "status__in");
            string gte = Program.Get(req.Query, "shipment_date__gte");
            DateTime? dgte = Day(gte);
            if (gte != null && dgte == null) return Error(400, "shipment_date__gte", "invalid date: " + gte);
            var statuses = sin == null ? null : sin.Split(',').Select(s => s.Trim()).ToList();

            var list = Logistics(store).Where(t =>
            {
                string st = (string)t.Item1["status"];
                if (status != null && st != status) return false;
                if (statuses != null && !statuses.Contains(st)) return false;
                DateTime? d = Day((string)t.Item1["shipment_date"]);
                if (dgte != null && (d == null || d < dgte)) return false;
                return true;
            }).OrderBy(t => Id(t.Item1)).Select(t => LogiOut(t.Item1, t.Item2));
            return List("logistics", list, req);
        }

        // GET /api/v1/order_products
        static Resp GetOrderProducts(JObject store, Req req)
        {
            string lid = Program.Get(req.Query, "logistics_id");
            var list = new List<JObject>();
            foreach (JObject o in Orders(store))
                foreach (JObject p in Program.Arr(o, "order_products").OfType<JObject>())
                {
                    if (lid != null && (string)p["logistics_id"] != lid) continue;
                    var c = (JObject)p.DeepClone();
                    if (c["order_id"] == null || c["order_id"].Type == JTokenType.Null) c["order_id"] = o["id"];
                    list.Add(c);
                }
            return List("order_products", list.OrderBy(Id), req);
        }

        /// <summary>
        /// フォーム本文の name[i][key]=value を i ごとにまとめる（i の順）
        /// </summary>
        static List<Dictionary<string, string>> Entries(string body, string name)
        {
            var map = new SortedDictionary<int, Dictionary<string, string>>();
            foreach (var kv in Program.ParseForm(body))
            {
                Match m = Regex.Match(kv.Key, "^" + name + @"\[(\d+)\]\[(\w+)\]$");
                if (!m.Success) continue;
                int i = int.Parse(m.Groups[1].Value);
                if (!map.ContainsKey(i)) map[i] = new Dictionary<string, string>();
                map[i][m.Groups[2].Value] = kv.Value;
            }
            return map.Values.ToList();
        }

        // PATCH /api/v1/logistics
        static Resp PatchLogistics(JObject store, Req req)
        {
            var entries = Entries(req.Body, "logistics");
            if (entries.Count == 0) return Error(400, "logistics", "no logistics entries in the body");
            var all = Logistics(store).ToList();
            var targets = new List<Tuple<JObject, JObject>>();
            foreach (var e in entries)
            {
                string id = Program.Get(e, "id");
                var t = all.FirstOrDefault(x => (string)x.Item1["id"] == id);
                if (t == null) return Error(400, "id", "logistics " + id + " not found");
                string st = Program.Get(e, "status");
                if (st != null && !発送状況.Contains(st)) return Error(400, "status", "invalid status: " + st);
                if (st == "発送済" && (string)t.Item1["status"] == "発送済") return Error(400, "status", "logistics " + id + " is already 発送済");
                string sd = Program.Get(e, "shipment_date");
                if (sd != null && Day(sd) == null) return Error(400, "shipment_date", "invalid date: " + sd);
                targets.Add(t);
            }

            var r = Resp.Json(200, new JObject());
            var result = new JArray();
            for (int i = 0; i < entries.Count; i++)
            {
                var e = entries[i];
                JObject l = targets[i].Item1;
                string old = (string)l["status"];
                foreach (string k in new[] { "delivery_code", "shipment_code", "status", "memo" })
                    if (e.ContainsKey(k)) l[k] = e[k];
                if (e.ContainsKey("shipment_date")) l["shipment_date"] = Day(e["shipment_date"]).Value.ToString("yyyy-MM-dd");
                result.Add(LogiOut(l, targets[i].Item2));
                r.Notes.Add("bcart logistics " + (string)l["id"] + " delivery_code " + (string)l["delivery_code"] + " status " + old + " -> " + (string)l["status"]);
            }
            r.Body = new JObject { ["logistics"] = result }.ToString(Newtonsoft.Json.Formatting.None);
            r.Changed = true;
            return r;
        }

        // PATCH /api/v1/product_stock
        static Resp PatchStock(JObject store, Req req)
        {
            var entries = Entries(req.Body, "product_stock");
            if (entries.Count == 0) return Error(400, "product_stock", "no product_stock entries in the body");
            var stock = Program.Arr(store, "product_stock").OfType<JObject>().ToList();
            var targets = new List<JObject>();
            var values = new List<int>();
            foreach (var e in entries)
            {
                string no = Program.Get(e, "product_no");
                JObject rec = stock.FirstOrDefault(s => no != null && (string)s["product_no"] == no);
                if (rec == null) return Error(400, "product_no", "product_no " + no + " not found");
                int n;
                if (!int.TryParse(Program.Get(e, "stock"), NumberStyles.None, CultureInfo.InvariantCulture, out n)) return Error(400, "stock", "stock must be an integer of 0 or more: " + Program.Get(e, "stock"));
                targets.Add(rec);
                values.Add(n);
            }

            var r = Resp.Json(200, new JObject());
            var result = new JArray();
            for (int i = 0; i < targets.Count; i++)
            {
                r.Notes.Add("bcart stock " + (string)targets[i]["product_no"] + " " + (string)targets[i]["stock"] + " -> " + values[i]);
                targets[i]["stock"] = values[i];
                result.Add(targets[i].DeepClone());
            }
            r.Body = new JObject { ["product_stock"] = result }.ToString(Newtonsoft.Json.Formatting.None);
            r.Changed = true;
            return r;
        }
    }
}
