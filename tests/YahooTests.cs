using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ECAddin.DORDAVIO.Control;
using Newtonsoft.Json.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.Tests
{
    /// <summary>
    /// Yahoo!ショッピングの仕事（接続情報のトークン、データ取得、在庫更新）を代役サーバーで
    /// </summary>
    public class YahooTests
    {
        /// <summary>
        /// Yahoo に切り替えたリボンと、行を書いたアクティブシート
        /// </summary>
        static RibbonEC 起動(out Excel.Worksheet ws, params object[][] 行)
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            rib.buttonYahoo.PerformClick();
            ws = app.ActiveWorkbook.ActiveSheet;
            // Each inner array is one sheet row; the stock tests pass a heading row first (コード,
            // 在庫数), then item rows.
            環境.書く(ws, 行);
            return rib;
        }

        /// <summary>
        /// 対象ストア選択で ystore1 を選び、注文日From を from にして実行し、閉じる
        /// </summary>
        static Action<Form> ストア実行(DateTime? from = null)
        {
            // The handler is returned instead of run, so it can be passed to 画面.実行 as the per-form
            // action. A null from leaves the form's default order date.
            return f =>
            {
                画面.項目<ComboBox>(f, "comboBoxストア情報").Text = "ystore1";
                if (from != null) 画面.項目<DateTimePicker>(f, "dateTimePicker注文日From").Value = from.Value;
                画面.押す(f, "buttonYahooストア選択決定_Click");
                f.Close();
            };
        }

        /// <summary>
        /// ブラウザの利用者と同じく認可ページで「同意する」を押し、リダイレクト先の code を返します。
        /// </summary>
        static string 認可コード(string clientId, string redirectUri)
        {
            // The redirect URI sits inside the query string, so it is escaped. The extra approve=1
            // is sent along with the usual code-flow parameters.
            string url = ConfigurationManager.AppSettings["Yahoo.AuthURL"] + "/yconnect/v1/authorization?response_type=code&client_id=" + clientId
                + "&redirect_uri=" + Uri.EscapeDataString(redirectUri) + "&scope=openid&state=s1&approve=1";
            var req = (HttpWebRequest)WebRequest.Create(url);
            // Auto-redirect is off, so the 302 response and its Location header can be read
            // instead of being followed.
            req.AllowAutoRedirect = false;
            using (var res = (HttpWebResponse)req.GetResponse())
            {
                Assert.Equal(HttpStatusCode.Found, res.StatusCode);
                // Group 1 holds the code value from the redirect query. If no code parameter is
                // present, the group value is an empty string rather than an exception.
                return Uri.UnescapeDataString(System.Text.RegularExpressions.Regex.Match(res.Headers["Location"], "[?&]code=([^&]*)").Groups[1].Value);
            }
        }

        [Fact]
        public void 接続情報_認可コードからリフレッシュトークンを得て更新し保存する()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                string issued = null, refreshed = null;
                var msgs = 画面.実行(() => rib.buttonICONYahoo.PerformClick(), f =>
                {
                    画面.項目<ComboBox>(f, "comboBoxストア情報").SelectedIndex = 0;
                    TextBox refresh = 画面.項目<TextBox>(f, "textBoxリフレッシュトークン");
                    // Clearing the refresh token makes the first token press use the authorization
                    // code.
                    refresh.Text = "";
                    画面.項目<TextBox>(f, "textBox認可コード").Text = 認可コード("yclient1", 画面.項目<TextBox>(f, "textBoxコールバックURL").Text);
                    画面.押す(f, "buttonトークン取得_Click");
                    issued = refresh.Text;
                    画面.押す(f, "buttonトークン取得_Click"); // 2 回目はリフレッシュトークンでの更新
                    refreshed = refresh.Text;
                    画面.押す(f, "button保存する_Click");
                    f.Close();
                });
                // Both token presses report the same message, followed by the save confirmation
                // and the saved notice.
                Assert.Equal(new[] { "トークンの照会を実行しました。", "トークンの照会を実行しました。", "保存しますか。\r\nストアアカウントが空欄の場合は登録されません。", "保存しました。" }, msgs);
                Assert.StartsWith("yrefresh-", issued);
                // Refreshing gave back the same refresh token that the code exchange issued.
                Assert.Equal(issued, refreshed);
                Assert.Equal(issued, AppConfCtrl.GetAppConfig("YahooStore1.リフレッシュトークン"));
                Assert.Equal(3, ((JArray)srv.データ()["yahoo"]["access_tokens"]).Count); // 既存 1 + コード 1 + 更新 1
            }
        }

        [Fact]
        public void データ取得_注文日From以降の注文を明細ごとに1行で書きシート名を変える()
        {
            using (new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                var msgs = 画面.実行(() => rib.buttonデータ取得.PerformClick(), ストア実行(DateTime.Now.AddDays(-2)));
                Assert.Equal(new[] { "Yahoo!へデータ問合せしますか。", "ダウンロード終了。\r\nシートをご確認ください。" }, msgs);
                // The sheet is renamed to Yahoo followed by twelve digits.
                Assert.Matches(@"^Yahoo\d{12}$", ws.Name);
                // Four used rows are one heading row plus three item rows.
                Assert.Equal(4, ws.UsedRowCount);
                string[][] rows = Enumerable.Range(2, 3).Select(r => new[] { 環境.値(ws, "注文ID", r), 環境.値(ws, "商品ID", r), 環境.値(ws, "数量", r), 環境.値(ws, "商品オプション", r), 環境.値(ws, "合計金額", r), 環境.値(ws, "ご請求先名字", r) }).ToArray();
                // Order 10000002 has two items. Both rows repeat its total 2800 and the billing
                // surname, and only item-a carries an option.
                Assert.Equal(new[] { "ystore1-10000002", "item-a", "2", "{\"1\":\"色\":\"青\":\"0\"}", "2800", "佐藤" }, rows[0]);
                Assert.Equal(new[] { "ystore1-10000002", "item-b", "1", "", "2800", "佐藤" }, rows[1]);
                Assert.Equal(new[] { "ystore1-10000001", "item-a", "1", "{\"1\":\"色\":\"赤\":\"0\"}", "1500", "山田" }, rows[2]);
                Assert.All(Enumerable.Range(2, 3), r => Assert.Equal("クレジットカード決済", 環境.値(ws, "支払い方法名称", r))); // orderInfo は CDATA で返す
            }
        }

        [Fact]
        public void データ取得_期間内に注文が無ければ該当データなしでシートはそのまま()
        {
            using (new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                string name = ws.Name;
                // A From time an hour ahead matches no order, so nothing is written.
                var msgs = 画面.実行(() => rib.buttonデータ取得.PerformClick(), ストア実行(DateTime.Now.AddHours(1)));
                Assert.Equal("エラーもしくは指定された期間の該当データは返却されませんでした。\r\n", msgs.Last());
                Assert.Equal(name, ws.Name);
                Assert.Equal(0, ws.UsedRowCount);
            }
        }

        [Fact]
        public void 在庫更新_コードと在庫数の行をsetStockで送り代役の在庫が変わる()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                // item-c has an empty stock cell and is expected to become 0. item-b is not on the
                // sheet and must keep its 8.
                RibbonEC rib = 起動(out ws, new object[] { "コード", "在庫数" }, new object[] { "item-a", 12 }, new object[] { "item-c", "" });
                var msgs = 画面.実行(() => rib.button在庫更新.PerformClick(), ストア実行());
                Assert.Equal(new[] { "Yahoo!ショッピングに在庫更新を行いました。サイトに反映されるまでしばらくお待ちください。" }, msgs);
                // The server's stock list is keyed by item code for comparison with the whole
                // expected map.
                var stock = srv.データ()["yahoo"]["sellers"][0]["stock"].ToDictionary(s => (string)s["item_code"], s => (int)s["quantity"]);
                Assert.Equal(new Dictionary<string, int> { { "item-a", 12 }, { "item-b", 8 }, { "item-c", 0 } }, stock);
            }
        }

        [Fact]
        public void 未知のリフレッシュトークン_接続情報は欄を空にしデータ取得はトークン取得失敗を出す()
        {
            using (new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                AppConfCtrl.SetAppConfig("YahooStore1.リフレッシュトークン", "yrefresh-unknown");
                var msgs = 画面.実行(() => rib.buttonデータ取得.PerformClick(), ストア実行());
                Assert.Equal("Yahoo!へデータ問合せしますか。", msgs[0]);
                // The failure message includes the token endpoint's JSON error body after the
                // fixed guidance text.
                Assert.StartsWith("トークンの取得に失敗しました。\r\n\r\n接続情報設定を確認してください。\r\n\r\n{\"error\":\"invalid_grant\"", msgs[1]);
                Assert.Equal(0, ws.UsedRowCount);

                string refresh = null;
                msgs = 画面.実行(() => rib.buttonICONYahoo.PerformClick(), f =>
                {
                    画面.項目<ComboBox>(f, "comboBoxストア情報").SelectedIndex = 0;
                    画面.押す(f, "buttonトークン取得_Click");
                    refresh = 画面.項目<TextBox>(f, "textBoxリフレッシュトークン").Text;
                    f.Close();
                });
                Assert.StartsWith("トークンの取得に失敗しました。\r\n\r\n接続情報設定を確認してください。\r\n\r\n{\"error\":\"invalid_grant\"", msgs.Single());
                Assert.Equal("", refresh); // 認可コードも空なので取り直せない
            }
        }

        [Fact]
        public void 在庫更新_setStockのエラー応答と在庫数列なしは異常終了で在庫は変わらない()
        {
            using (var srv = new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws, new object[] { "コード", "在庫数" }, new object[] { "item-a", 3 }, new object[] { "item-z", 1 });
                var msgs = 画面.実行(() => rib.button在庫更新.PerformClick(), ストア実行());
                Assert.Equal("異常終了しました。\r\n\r\nYahoo!APIサーバーより次のエラーが返却されました。\r\nコード：400\r\n内容：unknown item_code: item-z\r\n Yahoo!ディベロッパーネットワークサービスへログインしYahoo!へお問い合わせください。", msgs.Single());

                // Renaming the B1 heading removes the 在庫数 column before the second attempt.
                ws.SetValue(1, 2, "数量");
                // リボンは「在庫数」見出しが無ければ足すだけでフォームを開かないので、在庫制御の確認にはフォームを直接作る
                msgs = 画面.実行(() => new Yahoo.View.対象ストア選択(rib.groupInfo, ws, 3, "").ShowDialog(), ストア実行());
                Assert.Equal(new[] { "異常終了しました。\r\n\r\n１行目に「在庫数」列が見つかりません。" }, msgs);
                Assert.Equal(5, (int)srv.データ()["yahoo"]["sellers"][0]["stock"][0]["quantity"]);
            }
        }
    }
}
