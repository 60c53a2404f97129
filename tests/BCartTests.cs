using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using interfaceMgr;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.Tests
{
    /// <summary>
    /// Bカートの仕事（データ取得、在庫更新、配送番号返却）とライブラリ dynamicLogistics / dynamicRtnDeliNoToBcart を代役サーバーに対して
    /// </summary>
    public class BCartTests
    {
        /// <summary>
        /// Bカートのリボン（ストア BCartShop を選択済み）と、行を書いたアクティブシート
        /// </summary>
        static RibbonEC 起動(out Excel.Worksheet ws, params object[][] 行)
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            // Clicking the button opens the store selection form, and Single throws if no such
            // form or more than one is open, so a form left open by an earlier step fails the
            // start.
            rib.buttonストア選択.PerformClick();
            Form sel = Application.OpenForms.OfType<DORDAVIO.View.対象ストア選択>().Single();
            // Index 0 picks the first store listed in the fresh config copy that 環境.起動 put in
            // place.
            画面.項目<ComboBox>(sel, "comboBoxストア情報").SelectedIndex = 0;
            sel.Close();
            ws = app.ActiveWorkbook.ActiveSheet;
            // Rows are written from sheet row 1, so the first array passed in becomes the header
            // row that 環境.値 searches by title.
            環境.書く(ws, 行);
            return rib;
        }

        /// <summary>
        /// 対象ストア選択（データ取得・在庫更新）で 対応状況 と 変更値（既定はストアの ステータス変更値 カスタム1）を選んで実行し、閉じる
        /// </summary>
        static List<string> ストア実行(RibbonButton ボタン, string 対応状況 = null, string 変更値 = "カスタム1")
        {
            // The lambda runs once for each newly opened visible form, so the button is expected
            // to open just the store form; the returned list holds the message boxes shown both
            // before and after that form.
            return 画面.実行(() => ボタン.PerformClick(), f =>
            {
                // The store is chosen by its text rather than by index, so the combo must list an
                // item with exactly this name.
                画面.項目<ComboBox>(f, "comboBoxストア情報").Text = "BCartShop";
                画面.項目<ComboBox>(f, "comboBox変更値").Text = 変更値;
                ComboBox st = 画面.項目<ComboBox>(f, "comboBox対応状況");
                // When 対応状況 is null the status combo is left as it opened, which the empty-status
                // test relies on; First throws if no item's text matches the given status.
                if (対応状況 != null) st.SelectedItem = st.Items.Cast<object>().First(i => i.ToString() == 対応状況);
                // The decision handler is called by reflection with the form as sender, not
                // through a button click.
                画面.押す(f, "buttonBCartストア選択決定_Click");
                f.Close();
            });
        }

        /// <summary>
        /// Reads the first store's orders from the server's current file; Single throws if the id
        /// is missing or appears twice.
        /// </summary>
        static string 状況(サーバー srv, int id) => (string)srv.データ()["bcart"]["stores"][0]["orders"].Single(o => (int)o["id"] == id)["status"];

        /// <summary>
        /// 代役の出荷 id の 配送番号|発送状況
        /// </summary>
        static string 出荷(サーバー srv, int id)
        {
            // All orders' logistics arrays are flattened, so a shipment id must be unique across
            // the first store's orders.
            JToken l = srv.データ()["bcart"]["stores"][0]["orders"].SelectMany(o => o["logistics"]).Single(x => (int)x["id"] == id);
            // A shipment without a delivery code gives an empty left part, for example "|未発送".
            return l["delivery_code"] + "|" + l["status"];
        }

        /// <summary>
        /// Stock counts come back in the file's array order; before any update the test data gives
        /// {10, 20, 0}.
        /// </summary>
        static int[] 在庫(サーバー srv) => srv.データ()["bcart"]["stores"][0]["product_stock"].Select(p => (int)p["stock"]).ToArray();

        /// <summary>
        /// 代役の代わりに BCart.URL のポートで答える HTTP サーバー: 最初の 失敗 回は 503、そのあとは 200 で 本文 を返す
        /// （一時的に使えない API や、JSON でない応答の代わり）
        /// </summary>
        static HttpListener 応答(int 失敗, string 本文)
        {
            var l = new HttpListener();
            l.Prefixes.Add(ConfigurationManager.AppSettings["BCart.URL"] + "/");
            l.Start();
            new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = l.GetContext();
                        // 失敗 is captured by the thread and counts down once per request; with 失敗 =
                        // 1 the first request gets 503 and every later one gets 本文, and with 0
                        // every request gets 本文.
                        bool ng = 失敗-- > 0;
                        byte[] b = Encoding.UTF8.GetBytes(ng ? "Service Unavailable" : 本文);
                        c.Response.StatusCode = ng ? 503 : 200;
                        // Turning off keep-alive and closing the response ends each connection, so
                        // every request arrives as its own context.
                        c.Response.KeepAlive = false;
                        c.Response.OutputStream.Write(b, 0, b.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception) { } // 閉じると GetContext が例外で終わる
            }) { IsBackground = true }.Start();
            // The caller owns the listener and disposes it with using, which stops the loop.
            return l;
        }

        /// <summary>
        /// A 200 response whose body is HTML rather than JSON, so the code under test has to treat
        /// a successful status it cannot parse as a failure.
        /// </summary>
        const string 保守画面 = "<html><body>ただいまメンテナンス中です。</body></html>";

        [Fact]
        public void データ取得_新規注文を明細1行ずつシートに展開しステータスをカスタム1に変える()
        {
            // Bカートは文字列を HTML エンティティで返す
            using (var srv = new サーバー(d => d["bcart"]["stores"][0]["orders"][0]["customer_comp_name"] = "株式会社&quot;山田&quot; &amp; Co."))
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                var msgs = ストア実行(rib.buttonデータ取得, "新規注文");

                Assert.Equal("Bカートへ【新規注文】データ問合せしますか。\r\n※ダウンロード後は【新規注文】から【カスタム1】へステータスが変更されます。", msgs[0]);
                Assert.StartsWith("ダウンロード終了。", msgs[1]);
                Assert.StartsWith("BCart新規注文", ws.Name);
                // Two rows means the header plus a single detail row for order 1001.
                Assert.Equal(2, 環境.行(ws).Count); // 見出しと 1001 の明細1行
                // Columns are found by header title, and the expected values join order id, order
                // code, detail product number and shipment id.
                Assert.Equal("1001|B1001|P1-01|7001", string.Join("|", new[] { "id", "code", "明細_product_no", "出荷_id" }.Select(t => 環境.値(ws, t, 2))));
                Assert.Equal("株式会社\"山田\" & Co.", 環境.値(ws, "customer_comp_name", 2));
                // The server-side status moved from 新規注文 to カスタム1, which is what the first message
                // box said would happen.
                Assert.Equal("カスタム1", 状況(srv, 1001));
            }
        }

        [Fact]
        public void データ取得_ステータス変更に失敗したら成功とせずエラーを出す()
        {
            using (var srv = new サーバー())
            {
                // Bカートが受け付けない変更値（対応状況の表示名）
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                var msgs = ストア実行(rib.buttonデータ取得, "新規注文", "処理中");
                Assert.Equal(new[] { "Bカートへ【新規注文】データ問合せしますか。\r\n※ダウンロード後は【新規注文】から【処理中】へステータスが変更されます。",
                    "ダウンロード終了しましたが、ステータス変更でエラーが発生しました。\r\nUpdateOrderStatus(100)指定されたカート側のオーダーID「1001」の対応状況更新に失敗しました。\r\nステータスはそのままです。管理サイトから該当データを変更してください。" }, msgs);
                // The order keeps its status on the server because the update was rejected.
                Assert.Equal("新規注文", 状況(srv, 1001));
            }

            // JSON でない応答
            string msg;
            using (応答(0, 保守画面))
            {
                Assert.False(BCart.Control.注文制御.UpdateOrderStatus("bcart-token-1", 1001, "カスタム1", out msg));
            }
            // The message keeps the usual failure text and adds the error detail after the colon.
            Assert.StartsWith("UpdateOrderStatus(100)指定されたカート側のオーダーID「1001」の対応状況更新に失敗しました。：", msg);
        }

        [Fact]
        public void データ取得_対応状況が空なら問い合わせない()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                // With no status chosen the job stops at a single message box and the server's
                // order is untouched.
                Assert.Equal(new[] { "対応状況を指定してください。" }, ストア実行(rib.buttonデータ取得));
                Assert.Equal("新規注文", 状況(srv, 1001));
            }
        }

        [Fact]
        public void 在庫更新_コードとセットIDと在庫数の行で代役の在庫を変える()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws, new object[] { "コード", "セットID", "在庫数" }, new object[] { "P1-01", 301, 5 }, new object[] { "P3-01", 303, 12 });
                var msgs = ストア実行(rib.button在庫更新);

                Assert.Equal(new[] { "Bカートサイトに在庫更新を行いました。サイトに反映されるまでしばらくお待ちください。" }, msgs);
                // Worked through: P1-01 goes from 10 to 5, the second product has no row and stays
                // 20, and P3-01 goes from 0 to 12.
                Assert.Equal(new[] { 5, 20, 12 }, 在庫(srv));
            }
        }

        [Fact]
        public void 在庫更新_読めない行や送れなかった在庫は異常終了を出す()
        {
            object[] 見出し = { "コード", "セットID", "在庫数" };
            Excel.Worksheet ws;
            // 在庫数が数でない（送らない）
            RibbonEC rib = 起動(out ws, 見出し, new object[] { "P1-01", 301, "五" });
            // No server is running here, so this message comes from the unreadable row alone.
            Assert.StartsWith("異常終了しました。\r\n\r\n", ストア実行(rib.button在庫更新).Single());

            // Bカートに無いコード
            using (var srv = new サーバー())
            {
                rib = 起動(out ws, 見出し, new object[] { "P9-99", 309, 5 });
                Assert.Equal(new[] { "異常終了しました。\r\n\r\nThe remote server returned an error: (400) Bad Request.：在庫情報項目に誤りがないか確認の上再実行ください。" }, ストア実行(rib.button在庫更新));
                // The stock counts still match the test data, so the rejected request changed
                // nothing on the server.
                Assert.Equal(new[] { 10, 20, 0 }, 在庫(srv));
            }

            // JSON でない応答
            using (応答(0, 保守画面))
            {
                rib = 起動(out ws, 見出し, new object[] { "P1-01", 301, 5 });
                Assert.StartsWith("異常終了しました。\r\n\r\n", ストア実行(rib.button在庫更新).Single());
            }

            // 101 行（100 行ずつ送る）で最初の送信が一時的に失敗する
            using (応答(1, "{\"product_stock\":[]}"))
            {
                // The header plus 101 rows with stock 1 to 101 make two sends of at most 100 rows;
                // 応答(1, …) fails only the first, and the single message reports that 503.
                rib = 起動(out ws, new[] { 見出し }.Concat(Enumerable.Range(1, 101).Select(i => new object[] { "P1-01", 301, i })).ToArray());
                Assert.Equal(new[] { "異常終了しました。\r\n\r\nThe remote server returned an error: (503) Service Unavailable.：在庫情報項目に誤りがないか確認の上再実行ください。" }, ストア実行(rib.button在庫更新));
            }
        }

        [Fact]
        public void 在庫更新_セットID列が無ければ見出しを補うだけで送らない()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws, new object[] { "コード", "在庫数" }, new object[] { "P1-01", 5 });
                var msgs = ストア実行(rib.button在庫更新);

                // The job only inserts the missing header in column B and tells the user to fill
                // in the values.
                Assert.Equal(new[] { "以下をタイトル設定しました。\r\n(B列)セットID\r\nタイトルと各値が一致するように値を展開ください。" }, msgs);
                // The new header sits between コード and 在庫数, and the unchanged stock counts show
                // nothing was sent.
                Assert.Equal(new[] { "コード", "セットID", "在庫数" }, 環境.行(ws)[0]);
                Assert.Equal(new[] { 10, 20, 0 }, 在庫(srv));
            }
        }

        [Fact]
        public void 違うトークン_データ取得は失敗を出し注文の状況は変わらない()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                // The token is overwritten after startup, so the job reads the wrong token from
                // the config.
                DORDAVIO.Control.AppConfCtrl.SetAppConfig("BCartStore1.トークン", "wrong-token");

                var msgs = ストア実行(rib.buttonデータ取得, "新規注文");
                // msgs[0] is the confirmation, so the failure is the second message.
                Assert.StartsWith("ダウンロードに失敗しました。\r\n\r\nGetOrder(", msgs[1]);
                Assert.Equal("新規注文", 状況(srv, 1001));
            }
        }

        /// <summary>
        /// リボンの 配送番号返却 で開いた（モードレスの）フォーム
        /// </summary>
        static Form 配送番号返却画面(RibbonEC rib)
        {
            // The form is modeless, so PerformClick returns while it stays open; each test closes
            // it itself.
            rib.button配送番号返却.PerformClick();
            return Application.OpenForms.OfType<BCart.View.配送番号返却>().Single();
        }

        [Fact]
        public void 配送番号返却_電話番号で紐づけ_未配送リストで手で選び_配送番号を返して発送済にする()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws, new object[] { "氏名", "電話番号", "配送番号", "発送状況" },
                    new object[] { "山田太郎", "03-1111-2222", "Y-0001" }, new object[] { "佐藤花子", "090-0000-0000", "Y-0002" });
                Form f = 配送番号返却画面(rib);

                // Rows are matched to Bカート orders by phone number; only the first row matches, and
                // the count reports two unshipped shipments.
                Assert.Equal(new[] { "紐づけが終了しました。\r\n未配送件数：2" }, 画面.実行(() => 画面.押す(f, "buttonBカート紐づけ_Click")));
                // Matching inserts the three Bカート id columns after 氏名 and moves the phone,
                // delivery code and status columns to the right.
                Assert.Equal(new[] { "氏名", "Bカート受注ID", "Bカート受注番号", "Bカート発送ID", "電話番号", "配送番号", "発送状況" }, 環境.行(ws)[0]);
                Assert.Equal(new[] { "山田太郎", "1001", "B1001", "7001" }, 環境.行(ws)[1].Take(4));
                // The second row's phone number matched no order, so its shipment id is left
                // empty.
                Assert.Equal("", 環境.値(ws, "Bカート発送ID", 3));

                // The active cell picks sheet row 3 as the row that the list form fills.
                ws.Application.ActiveCell = ws.Range["A3"];
                画面.押す(f, "button未配送リスト_Click");
                Form list = Application.OpenForms.OfType<dynamicBCartLogistics.View.BCartOrderInfo>().Single();
                DataGridView grid = 画面.項目<DataGridView>(list, "dataGridView1");
                grid.Sort(grid.Columns["発送ID"], System.ComponentModel.ListSortDirection.Descending); // 見出しのクリックで並べ替えてから選ぶ
                grid.ClearSelection();
                // The row is found by its 発送ID value, since sorting changed the row order.
                grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["発送ID"].Value + "" == "7002").Selected = true;
                画面.押す(list, "button設定_Click");
                // Choosing shipment 7002 in the list writes order 1002's ids into the selected
                // sheet row.
                Assert.Equal(new[] { "佐藤花子", "1002", "B1002", "7002" }, 環境.行(ws)[2].Take(4));

                var msgs = 画面.実行(() => 画面.押す(f, "button配送番号返却_Click"));
                f.Close();
                Assert.Equal(new[] { "Bカートへ配送番号を返却しますか。\r\n同一配送番号を繰り返し返却処理を実施しないようにご注意ください。", "配送番号を返却しました。（2件）" }, msgs);
                // Both the sheet's status column and the server's shipments show 発送済 after the
                // return.
                Assert.Equal(new[] { "発送済", "発送済" }, new[] { 環境.値(ws, "発送状況", 2), 環境.値(ws, "発送状況", 3) });
                Assert.Equal(new[] { "Y-0001|発送済", "Y-0002|発送済" }, new[] { 出荷(srv, 7001), 出荷(srv, 7002) });
            }
        }

        [Fact]
        public void 配送番号返却_配送番号が空の行で読み終え返却対象なし()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                // The first data row has an empty delivery code, so reading stops there and the
                // 7002 row after it is never sent.
                RibbonEC rib = 起動(out ws, new object[] { "Bカート発送ID", "配送番号", "発送状況" }, new object[] { 7001, "" }, new object[] { 7002, "Y-0002" });
                Form f = 配送番号返却画面(rib);

                Assert.Equal(new[] { "返却対象のデータがありません。" }, 画面.実行(() => 画面.押す(f, "button配送番号返却_Click")));
                f.Close();
                // Both shipments keep their original empty code and status on the server.
                Assert.Equal(new[] { "|未発送", "|発送指示" }, new[] { 出荷(srv, 7001), 出荷(srv, 7002) });
            }
        }

        [Fact]
        public void 配送番号返却_違うトークンなら紐づけは失敗を出し何も書かない()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws, new object[] { "氏名", "電話番号", "配送番号" }, new object[] { "山田太郎", "03-1111-2222", "Y-0001" });
                DORDAVIO.Control.AppConfCtrl.SetAppConfig("BCartStore1.トークン", "wrong-token");
                Form f = 配送番号返却画面(rib);

                var msgs = 画面.実行(() => 画面.押す(f, "buttonBカート紐づけ_Click"));
                f.Close();
                // The single message must not be the success text, and no shipment id is written
                // into the sheet.
                Assert.DoesNotContain("紐づけが終了しました。", Assert.Single(msgs));
                Assert.Equal("", 環境.値(ws, "Bカート発送ID", 2));
            }
        }

        [Fact]
        public void dynamicLogistics_未発送を取り_発送IDから受注を引き_配送番号を返す()
        {
            using (var srv = new サーバー())
            {
                Excel.Application app;
                環境.起動(out app); // 設定 BCart.URL を読めるように（Mono の System.Web 初期化の回避はホストの起動にある）
                interfaceLogistics api = new dynamicLogistics.Control.Logistics();
                string msg;
                // Only shipment 7001 is unshipped in the test data.
                Assert.Equal(new[] { "7001" }, api.GetUnshipOrder("bcart-token-1", out msg).Select(l => l.id));
                Assert.Equal(new[] { "7001", "7002" }, api.GetOrder("bcart-token-1", "", DateTime.Today.ToString("yyyy/MM/dd"), out msg).Select(l => l.id)); // 7003 は前日の出荷

                OrderModel o;
                List<OrderDtlModel> d;
                // Shipment 7002 resolves to order 1002, whose two detail rows come back in data
                // order.
                Assert.True(api.GetOrderDetailbyShipID("bcart-token-1", "7002", out o, out d, out msg));
                Assert.Equal("1002|B1002|P2-01,P1-01", o.id + "|" + o.code + "|" + string.Join(",", d.Select(x => x.product_no)));

                List<LogisticsModel> rslt;
                // The second entry has an empty delivery code, so only 7001 is sent and the
                // message names the skipped id.
                Assert.True(api.UpdateShippingNo("bcart-token-1", new List<LogisticsModel> { new LogisticsModel { id = "7001", delivery_code = "Y-0001" }, new LogisticsModel { id = "7002", delivery_code = "" } }, out rslt, out msg));
                Assert.Equal("\r\nBカート用の配送ID[ 7002 ]の送付状番号が空欄です。確定データを確認ください。必要に応じてカート側へ手動で登録ください。", msg);
                // The result list holds only the shipment that was updated, with the status the
                // server returned.
                Assert.Equal("7001|Y-0001|発送済", string.Join(",", rslt.Select(l => l.id + "|" + l.delivery_code + "|" + l.status)));
                Assert.Equal("Y-0001|発送済", 出荷(srv, 7001));
            }
        }

        [Fact]
        public void dynamicLogistics_代役に届かなければ配送番号の返却は失敗を返す()
        {
            Excel.Application app;
            環境.起動(out app);
            interfaceLogistics api = new dynamicLogistics.Control.Logistics();
            string msg;
            List<LogisticsModel> rslt;
            Assert.False(api.UpdateShippingNo("bcart-token-1", new List<LogisticsModel> { new LogisticsModel { id = "7001", delivery_code = "Y-0001" } }, out rslt, out msg));
            Assert.Empty(rslt);
        }

        [Fact]
        public void dynamicRtnDeliNoToBcart_見出しの列記号を返す()
        {
            // A plain Excel application, not started through the host, is enough for reading
            // headers.
            var ws = new Excel.Application().ActiveWorkbook.ActiveSheet;
            ws.SetValue(1, 1, "氏名");
            ws.SetValue(1, 2, "電話番号");
            interfaceRtnDeliNoToBcart i = new dynamicRtnDeliNoToBcart.Control.CallLogisticsApi();
            // The header 電話番号 in row 1, column 2 gives the column letter B.
            Assert.Equal("B", i.GetShippingToTelColumn(ws, 1, "電話番号"));
        }
    }
}
