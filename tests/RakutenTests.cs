using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ECAddin.DORDAVIO.Control;
using Newtonsoft.Json.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.Tests
{
    /// <summary>
    /// 楽天 RMS の仕事（接続情報、データ取得、在庫更新）を代役サーバーで
    /// </summary>
    public class RakutenTests
    {
        /// <summary>
        /// The failure tests expect the second message to start with this prefix, followed by
        /// whatever status text the server returned.
        /// </summary>
        const string 無し = "エラーもしくは指定された期間の該当データは返却されませんでした。\r\n";

        /// <summary>
        /// 楽天に切り替え、ストア選択で 123456 を選んだリボンと、アクティブシート
        /// </summary>
        static RibbonEC 起動(out Excel.Worksheet ws)
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            ws = app.ActiveWorkbook.ActiveSheet;
            rib.buttonRakuten.PerformClick();
            rib.buttonストア選択.PerformClick();
            // Single throws unless exactly one store selection form is open, so the test fails
            // here rather than setting a combo on the wrong form.
            Form frm = Application.OpenForms.Cast<Form>().Single(f => f is DORDAVIO.View.対象ストア選択);
            // Index 0 is the first configured store, which the tests then expect as 123456 on the
            // store button label.
            画面.項目<ComboBox>(frm, "comboBoxストア情報").SelectedIndex = 0;
            return rib;
        }

        /// <summary>
        /// リボンのボタンで開いたフォームを操作して閉じ、破棄します（破棄しないと Mono の終了時のファイナライザーが落ちます）。
        /// </summary>
        static List<string> 開く(Microsoft.Office.Tools.Ribbon.RibbonButton button, Action<Form> 操作)
        {
            var forms = new List<Form>();
            // Each form gets 操作 before Close, so any control reads inside 操作 see the form as it
            // was before closing. The forms are only collected here and are disposed after 画面.実行
            // returns.
            var msgs = 画面.実行(() => button.PerformClick(), f => { forms.Add(f); 操作(f); f.Close(); });
            forms.ForEach(f => f.Dispose());
            return msgs;
        }

        /// <summary>
        /// データ取得: 注文日の範囲（省略時はフォームの初期値）を入れて実行する
        /// </summary>
        static List<string> 取得(RibbonEC rib, DateTime? from = null, DateTime? to = null)
        {
            return 開く(rib.buttonデータ取得, f =>
            {
                // A null bound leaves the picker at the form's own default, so 取得(rib) with no
                // dates uses the range the form opens with.
                if (from != null) 画面.項目<DateTimePicker>(f, "dateTimePicker基準日F").Value = from.Value;
                if (to != null) 画面.項目<DateTimePicker>(f, "dateTimePicker基準日T").Value = to.Value;
                画面.押す(f, "buttonRakutenストア選択決定_Click");
            });
        }

        [Fact]
        public void データ取得_期間内の注文を商品ごとに展開しシート名を変える()
        {
            // Every order of the first shop gets distinct amounts 100, 200, 300 and 400, so each
            // of the four columns can be checked by its heading further down.
            using (new サーバー(d =>
            {
                foreach (JObject o in d["rakuten"]["shops"][0]["orders"])
                {
                    o["couponShopPrice"] = 100;
                    o["couponOtherPrice"] = 200;
                    o["additionalFeeOccurAmountToUser"] = 300;
                    o["additionalFeeOccurAmountToShop"] = 400;
                }
            }))
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                Assert.Equal("123456", rib.buttonストア選択.Label);

                // Only the lower bound is set, two days back; the upper bound stays at the form
                // default.
                var msgs = 取得(rib, DateTime.Now.AddDays(-2));

                Assert.Equal("ダウンロード終了。\r\nシートをご確認ください。", msgs[1]);
                Assert.StartsWith("Rakuten", ws.Name);
                Assert.Equal("123456", rib.groupInfo.Label);
                var rows = 環境.行(ws);
                // Four rows are one heading row plus three item rows. Order …0002 appears twice
                // because it has two items, so rows are per item, and it is listed before …0001.
                Assert.Equal(4, rows.Count);
                Assert.Equal(new[] { "123456-20240101-0000000002", "123456-20240101-0000000002", "123456-20240101-0000000001" }, rows.Skip(1).Select(r => r[0]));
                // CZ より後の列（送付者・商品・クーポン）は DA～ER（gaps.md D.7）で、注文者の列を上書きしない
                Assert.Equal(new[] { "姓", "都道府県", "商品明細ID", "商品名", "発送明細ID", "コンビニコード", "クーポンコード", "クーポン利用金額" },
                    new[] { "BA", "DA", "DK", "DL", "EC", "EH", "EI", "ER" }.Select(c => ws.Range[c + "1"].Value2 + ""));
                // Row 3 is the second item of order …0002. It checks that the buyer, prefecture
                // and product values sit under the headings asserted just above.
                Assert.Equal(new[] { "佐藤", "東京都", "商品B", "800" }, new[] { "BA3", "DA3", "DL3", "DP3" }.Select(c => ws.Range[c].Value2 + ""));
                // The used range ending at ER shows nothing is written past the last heading
                // column.
                Assert.Equal("ER", Excel.Worksheet.ColumnName(ws.UsedColumnCount));
                // AI～AL の見出しはその列に書く値（店舗・楽天発行クーポン、注文者・店舗負担金）のもの
                Assert.Equal(new[] { "100", "200", "300", "400" },
                    new[] { "店舗発行クーポン利用額", "楽天発行クーポン利用額", "注文者負担金合計", "店舗負担金合計" }.Select(t => 環境.値(ws, t, 2)));
            }
        }

        [Fact]
        public void データ取得_キー誤り_キー未設定_期間内に注文なし()
        {
            using (new サーバー())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                // A range in 2020 matches no seeded order, so the server's success text follows
                // the no-data prefix.
                Assert.Equal(無し + "SEARCH_ORDER_OK(INFO)注文検索に成功しました。", 取得(rib, new DateTime(2020, 1, 1), new DateTime(2020, 1, 2))[1]);

                AppConfCtrl.SetAppConfig("RakutenStore1.サービスシークレット", "SP999");
                Assert.Equal(無し + "AUTH_ERROR(ERROR)ESA認証に失敗しました。", 取得(rib)[1]); // 401 の応答に注文番号リストが無く、そのメッセージを出す

                AppConfCtrl.SetAppConfig("RakutenStore1.サービスシークレット", "SP123456_abc");
                AppConfCtrl.SetAppConfig("RakutenStore1.ライセンスキー", "SL999");
                Assert.Equal(無し + "AUTH_ERROR(ERROR)ESA認証に失敗しました。", 取得(rib)[1]);

                // キーが無ければ要求を送らずに StreamReader が null のまま読むので、書いてあるとおり例外の文になる
                AppConfCtrl.SetAppConfig("RakutenStore1.ライセンスキー", "");
                Assert.StartsWith(無し + "(200)", 取得(rib)[1]);
                // After all four failures nothing was written and the sheet keeps its name, unlike
                // the success case, which renames it to start with Rakuten.
                Assert.Equal(0, ws.UsedRowCount);
                Assert.Equal("Sheet1", ws.Name);
            }
        }

        [Fact]
        public void データ取得_1000件を超える注文はページを追い100件ずつ取得する()
        {
            using (new サーバー(d =>
            {
                // The loop appends 1000 clones of the first seeded order, each with its own order
                // number, so retrieval has to go past a single page.
                var orders = (JArray)d["rakuten"]["shops"][0]["orders"];
                for (int i = 0; i < 1000; i++)
                {
                    var o = (JObject)orders[0].DeepClone();
                    o["orderNumber"] = "123456-20240102-" + i.ToString("0000000000");
                    orders.Add(o);
                }
            }))
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);

                Assert.Equal("ダウンロード終了。\r\nシートをご確認ください。", 取得(rib)[1]);

                var rows = 環境.行(ws);
                Assert.Equal(1002, rows.Count);
                // The distinct count equals the data row count (1001), so no order number is
                // repeated across the pages.
                Assert.Equal(1001, rows.Skip(1).Select(r => r[0]).Distinct().Count(n => n.StartsWith("123456-")));
            }
        }

        [Fact]
        public void 在庫更新_見出しを用意し_次は未実装と答える()
        {
            Excel.Worksheet ws;
            RibbonEC rib = 起動(out ws);
            Form form = null;
            // With no headings on the sheet, the first click only writes the three headings and
            // shows one message. The form callback never runs, so form stays null.
            var msgs = 画面.実行(() => rib.button在庫更新.PerformClick(), f => form = f);
            Assert.Null(form);
            Assert.Equal("以下をタイトル設定しました。\r\n(A列)コード\r\n(B列)在庫タイプ\r\n(C列)在庫数\r\nタイトルと各値が一致するように値を展開ください。", msgs.Single());
            Assert.Equal(new[] { "コード", "在庫タイプ", "在庫数" }, 環境.行(ws)[0]);

            // The headings now exist, so the click opens the store selection form, and confirming
            // it gives only the not-implemented message.
            msgs = 開く(rib.button在庫更新, f => 画面.押す(f, "buttonRakutenストア選択決定_Click"));
            Assert.Equal(new[] { "未実装の機能です。" }, msgs);
        }

        [Fact]
        public void 接続情報_バックアップから戻しストア番号で追加保存し再読込して削除する()
        {
            Excel.Worksheet ws;
            RibbonEC rib = 起動(out ws);
            string 設定 = Path.Combine(Environment.CurrentDirectory, "ECAddin.dll.config");
            // The transform edits the config text so the backup has two stores, the second
            // numbered 222222. Restoring it must then make the live config equal to the backup
            // file.
            string backup = 環境.バックアップ(c => c.Replace("\"RakutenStoreCount\" value=\"1\"", "\"RakutenStoreCount\" value=\"2\"")
                .Replace("\"RakutenStore2.ストア番号\" value=\"\"", "\"RakutenStore2.ストア番号\" value=\"222222\""));
            string[] 復元後 = null, 読込 = null, 削除後 = null;
            開く(rib.buttonICONRakuten, f =>
            {
                // Windows のファイルを開くダイアログは現在のフォルダを選んだファイルのフォルダに移す
                画面.実行(() => 画面.押す(f, "バックアップファイルからの読み込みToolStripMenuItem_Click"),
                    dlg => { Environment.CurrentDirectory = Path.GetDirectoryName(backup); 画面.ファイルを選ぶ(dlg, backup); });
                // The combo is read inside the callback because 開く closes and disposes the form
                // once the callback returns.
                復元後 = 画面.項目<ComboBox>(f, "comboBoxストア情報").Items.Cast<string>().ToArray();
            });
            Assert.Equal(new[] { "123456", "222222" }, 復元後);
            Assert.Equal(File.ReadAllText(backup), File.ReadAllText(設定));

            string[] 欄 = { "ストア番号", "ストア名", "ストアURL", "サービスシークレット", "ライセンスキー" };
            string[] 入力 = { "654321", "楽天三号店", "https://www.rakuten.co.jp/shop3/", "SP654321", "SL654321" };
            var msgs = 開く(rib.buttonICONRakuten, f =>
            {
                画面.押す(f, "buttonRakutenストア情報新規登録_Click");
                // Each input box is named "textBox" plus its field label, so 欄 and 入力 line up
                // index by index.
                for (int i = 0; i < 欄.Length; i++) 画面.項目<TextBox>(f, "textBox" + 欄[i]).Text = 入力[i];
                画面.押す(f, "button保存する_Click");
            });
            Assert.Equal(new[] { "保存しますか。", "保存しました。" }, msgs);
            // The new store is saved as the third entry: the count becomes 3, its keys use the
            // RakutenStore3 prefix, and its update date falls within the last minute.
            Assert.Equal("3", AppConfCtrl.GetAppConfig("RakutenStoreCount"));
            Assert.Equal("SL654321", AppConfCtrl.GetAppConfig("RakutenStore3.ライセンスキー"));
            Assert.True((DateTime.Now - DateTime.Parse(AppConfCtrl.GetAppConfig("RakutenStore3.更新日"))).TotalMinutes < 1);

            msgs = 開く(rib.buttonICONRakuten, f =>
            {
                ComboBox combo = 画面.項目<ComboBox>(f, "comboBoxストア情報");
                // Index 2 is the store just added. Selecting it loads its saved fields into the
                // boxes before deletion.
                combo.SelectedIndex = 2;
                読込 = 欄.Select(c => 画面.項目<TextBox>(f, "textBox" + c).Text).ToArray();
                画面.押す(f, "削除ToolStripMenuItem_Click");
                削除後 = combo.Items.Cast<string>().ToArray();
            });
            Assert.Equal(入力, 読込);
            // The messages show that deleting asks first and then saves the config. After that,
            // the count is back to 2 and the combo lists only the two restored stores.
            Assert.Equal(new[] { "削除しますか。", "保存しました。" }, msgs);
            Assert.Equal(new[] { "123456", "222222" }, 削除後);
            Assert.Equal("2", AppConfCtrl.GetAppConfig("RakutenStoreCount"));
        }
    }
}
