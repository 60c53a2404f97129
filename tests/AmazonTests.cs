/*
 * Exercises the add-in's Amazon features end to end against a JSON file that takes the place of
 * MWS. Each test opens an MWSデータ in a using block. That block copies amazon-mws-data.json from
 * 環境.Bin into a temp file, optionally edits it, and points the process-wide variable
 * ECADDIN_MWS_DATA at the copy until Dispose. 起動 starts the add-in, switches the ribbon to Amazon
 * and writes header and data rows to the active sheet. ストア実行 and 直接実行 pick the store in the
 * dialog. The tests then compare the returned message texts, the sheet and the data file as the
 * add-in left it.
 */
using System;
using System.Collections.Generic;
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
    /// MWS 代替のデータファイル（bin/amazon-mws-data.json の複写、環境変数 ECADDIN_MWS_DATA で指定）
    /// </summary>
    public class MWSデータ : IDisposable
    {
        /// <summary>
        /// Path of this instance's temp copy; データ() reads it and Dispose deletes it.
        /// </summary>
        public string ファイル { get; private set; }

        public MWSデータ(Action<JObject> 変更 = null)
        {
            // The GUID in "N" format (32 hex digits) gives every instance its own file, so edits
            // never touch the base file in 環境.Bin.
            ファイル = Path.Combine(Path.GetTempPath(), "mws-" + Guid.NewGuid().ToString("N") + ".json");
            JObject d = JObject.Parse(File.ReadAllText(Path.Combine(環境.Bin, "amazon-mws-data.json")));
            // 変更 edits the parsed data before it is written, e.g. replacing orders with an empty
            // array or adding an ItemsError to the first order.
            if (変更 != null) 変更(d);
            File.WriteAllText(ファイル, d.ToString());
            // Set only after the file is complete; being process-wide, it affects every reader
            // until Dispose clears it.
            Environment.SetEnvironmentVariable("ECADDIN_MWS_DATA", ファイル);
        }

        /// <summary>
        /// データファイルの現在の内容
        /// </summary>
        public JObject データ()
        {
            // Reads the file afresh on each call, so it shows what the add-in wrote during the
            // run, such as feeds, inventory and order statuses.
            return JObject.Parse(File.ReadAllText(ファイル));
        }

        public void Dispose()
        {
            // Cleared before the file is deleted, so the variable is not left naming a deleted
            // file.
            Environment.SetEnvironmentVariable("ECADDIN_MWS_DATA", null);
            File.Delete(ファイル);
        }
    }

    /// <summary>
    /// Amazon の仕事（データ取得、在庫更新、配送番号返却、接続情報）を MWS 代替のデータで
    /// </summary>
    public class AmazonTests
    {
        /// <summary>
        /// Amazon に切り替えたリボンと、行を書いたアクティブシート
        /// </summary>
        static RibbonEC 起動(out Excel.Worksheet ws, params object[][] 行)
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            // Clicking buttonAmazon switches the ribbon to Amazon before any row is written.
            rib.buttonAmazon.PerformClick();
            ws = app.ActiveWorkbook.ActiveSheet;
            // Each inner array of 行 is one row, the first being the header row, e.g. コード, 在庫数,
            // 出荷作業日数.
            環境.書く(ws, 行);
            return rib;
        }

        /// <summary>
        /// 対象ストア選択でストアを選んで実行し、閉じる
        /// </summary>
        static void ストア実行(Form f)
        {
            // AmazonShop is the one store in the base configuration, as the store test below finds
            // in comboBoxストア情報 before adding Shop2.
            画面.項目<ComboBox>(f, "comboBoxストア情報").Text = "AmazonShop";
            画面.押す(f, "buttonAmazonストア選択決定_Click");
            // Closing the form lets ShowDialog return, so the action passed to 画面.実行 can finish.
            f.Close();
        }

        /// <summary>
        /// RibbonEC.cs:690-694 と同じくフォームを作り、ストアを選んで実行する（リボンのボタンは Amazon では無効のまま）
        /// </summary>
        static List<string> 直接実行(RibbonEC rib, Excel.Worksheet ws, int proctype)
        {
            // The tests below pass proctype 2 for 配送番号返却 and 3 for 在庫更新.
            return 画面.実行(() => new Amazon.View.対象ストア選択(rib.groupInfo, ws, proctype, "").ShowDialog(), ストア実行);
        }

        [Fact]
        public void データ取得_期間内の対象状態の注文を明細ごとに展開しキャンセルは除く()
        {
            using (var mws = new MWSデータ())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                // After switching to Amazon the shipping-number button stays disabled, so the
                // shipping-number tests open the form through 直接実行.
                Assert.False(rib.button配送番号返却.Enabled);

                var msgs = 画面.実行(() => rib.buttonデータ取得.PerformClick(), f => ストア実行(f));

                // Two messages: the confirmation before the query and the completion notice after
                // the sheet is filled.
                Assert.Equal(new[] { "Amazonへデータ問合せしますか。", "ダウンロード終了。\r\nシートをご確認ください。" }, msgs);
                Assert.StartsWith("Amazon", ws.Name);
                Assert.Equal("AmazonShop", rib.groupInfo.Label);
                var rows = 環境.行(ws);
                // A header plus three detail rows: the two orders expand to one and two item
                // lines, as the order IDs checked next show.
                Assert.Equal(4, rows.Count);
                Assert.Equal(new[] { "出品者注文ID", "運送会社名", "運送会社送り状番号", "出荷日" }, rows[0].Take(4));
                Assert.Equal(new[] { "250-0000001-0000001", "250-0000002-0000002", "250-0000002-0000002" }, rows.Skip(1).Select(r => r[0]));
                // Cells are looked up by header name and sheet row, row 2 being the first data
                // row.
                Assert.Equal("Unshipped", 環境.値(ws, "受注ステータス", 2));
                Assert.Equal("SKU-3", 環境.値(ws, "出品者商品番号", 4));
                Assert.Equal("PROMO-1", 環境.値(ws, "プロモーション情報", 4));
                Assert.Equal("梅田ビル3F", 環境.値(ws, "配送先住所２", 3));
                // The expected date comes from the data file's EarliestShipDate in yyyy/MM/dd
                // HH:mm:ss, so it follows the data rather than a fixed time.
                Assert.Equal(((DateTime)mws.データ()["orders"][0]["EarliestShipDate"]).ToString("yyyy/MM/dd HH:mm:ss"), 環境.値(ws, "出荷期間の開始日", 2));
            }
        }

        [Fact]
        public void データ取得_認証エラーと該当データなしと明細の取得エラー()
        {
            // The orders array is emptied so the first run finds nothing.
            using (new MWSデータ(d => d["orders"] = new JArray()))
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                // Index 1 is the result message; with no orders the run reports 該当データなし。
                Assert.Equal("該当データなし。", 画面.実行(() => rib.buttonデータ取得.PerformClick(), f => ストア実行(f))[1]);

                // The bad key is stored through AppConfCtrl, so the next run signs with it and the
                // sheet stays empty.
                AppConfCtrl.SetAppConfig("AmazonStore1.AWSアクセスキー", "BADKEY");
                var msgs = 画面.実行(() => rib.buttonデータ取得.PerformClick(), f => ストア実行(f));
                Assert.Equal("ダウンロードに失敗しました。\r\n\r\nThe AWS Access Key Id you provided does not exist in our records.", msgs[1]);
                Assert.Equal(0, ws.UsedRowCount);
            }
            // 明細が取れなかった注文があれば、後の注文が取れても失敗をその理由とともに出す
            using (new MWSデータ(d => d["orders"][0]["ItemsError"] = "Request is throttled."))
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                var msgs = 画面.実行(() => rib.buttonデータ取得.PerformClick(), f => ストア実行(f));
                // The message names the seller and order whose items failed, with the MWS error
                // text appended.
                Assert.Equal("ダウンロードに失敗しました。\r\n\r\nERROR　：　注文商品の一覧取得に失敗しました。SellerID[SELLER1] AmazonOrderID[250-0000001-0000001] Request is throttled.", msgs[1]);
                // The second order's two lines are still written although the run reports failure.
                Assert.Equal(new[] { "250-0000002-0000002", "250-0000002-0000002" }, 環境.行(ws).Skip(1).Select(r => r[0]));
            }
        }

        [Fact]
        public void 在庫更新_コード行を在庫フィードで送りE列に応答を書く()
        {
            using (var mws = new MWSデータ())
            {
                Excel.Worksheet ws;
                // SKU-1 has quantity 7 and 3 days; SKU-3 has a blank quantity and 2 days.
                RibbonEC rib = 起動(out ws, new object[] { "コード", "在庫数", "出荷作業日数" }, new object[] { "SKU-1", 7, 3 }, new object[] { "SKU-3", "", 2 });

                var msgs = 画面.実行(() => rib.button在庫更新.PerformClick(), f => ストア実行(f));

                Assert.Equal(new[] { "Amazonに在庫更新を行いました。サイトに反映されるまでしばらくお待ちください。" }, msgs);
                var inv = mws.データ()["inventory"];
                // Entries 0 and 2 of inventory are checked; the blank quantity of SKU-3 reaches
                // the data as 0.
                Assert.Equal(new[] { 7, 0 }, new[] { (int)inv[0]["Quantity"], (int)inv[2]["Quantity"] });
                Assert.Equal(new[] { 3, 2 }, new[] { (int)inv[0]["FulfillmentLatency"], (int)inv[2]["FulfillmentLatency"] });
                // Single shows both rows went out in one feed.
                var feed = mws.データ()["feeds"].Single();
                Assert.Equal("_POST_INVENTORY_AVAILABILITY_DATA_", (string)feed["FeedType"]);
                // The service response is written down column E, one line per row: the title in
                // row 1, the submission id in row 6 and the status in row 9.
                Assert.Equal("Service Response", ws.GetValue(1, 5));
                Assert.Equal("FeedSubmissionId=" + feed["FeedSubmissionId"], ws.GetValue(6, 5));
                Assert.Equal("FeedProcessingStatus=_SUBMITTED_", ws.GetValue(9, 5));
            }
        }

        [Fact]
        public void 在庫更新_コード列なし_認証エラー_対象行なし()
        {
            using (var mws = new MWSデータ())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws, new object[] { "品番", "在庫数", "出荷作業日数" }, new object[] { "SKU-1", 7, 3 });
                // リボンは「コード」見出しが無ければ足すだけでフォームを開かないので、在庫制御の確認にはフォームを直接作る
                Assert.Equal("異常終了しました。\r\n\r\n１行目に「コード」列が見つかりません。", 直接実行(rib, ws, 3).Single());

                // Once the header is fixed, the wrong secret key makes the request signature fail.
                ws.SetValue(1, 1, "コード");
                AppConfCtrl.SetAppConfig("AmazonStore1.シークレットキー", "BAD");
                Assert.StartsWith("異常終了しました。\r\n\r\nCaught Exception The request signature", 画面.実行(() => rib.button在庫更新.PerformClick(), f => ストア実行(f)).Single());

                // Clearing the only code leaves no row to send: the success message still appears
                // but no feed is recorded.
                ws.SetValue(2, 1, "");
                Assert.Equal("Amazonに在庫更新を行いました。サイトに反映されるまでしばらくお待ちください。", 画面.実行(() => rib.button在庫更新.PerformClick(), f => ストア実行(f)).Single());
                Assert.Empty(mws.データ()["feeds"]);
            }
        }

        [Fact]
        public void 配送番号返却_Unshippedの行を出荷フィードで送り二行の注文は両方の番号を送り他の行はスキップを書く()
        {
            using (var mws = new MWSデータ())
            {
                Excel.Worksheet ws;
                // Row 2 is an Unshipped order with a Sagawa number, row 3 a PartiallyShipped
                // order, rows 4 and 5 repeat one Yamato number for order 1, and row 6 has no
                // number or carrier.
                RibbonEC rib = 起動(out ws, new object[] { "注文番号", "出荷日", "配送番号", "運送会社", "状態" },
                    new object[] { "250-0000001-0000001", "2024/05/01", "987654321098", "佐川急便", "Unshipped" },
                    new object[] { "250-0000002-0000002", "2024/05/01", "555", "ヤマト運輸", "PartiallyShipped" },
                    new object[] { "250-0000001-0000001", "2024/05/01", "YMT-4455-0002", "ヤマト運輸", "Unshipped" },
                    new object[] { "250-0000001-0000001", "2024/05/01", "YMT-4455-0002", "ヤマト運輸", "Unshipped" },
                    new object[] { "250-0000001-0000001", "2024/05/01", "", "", "Unshipped" });

                var msgs = 直接実行(rib, ws, 2);

                var feed = mws.データ()["feeds"].Single();
                Assert.Equal("配送番号を返却しました。\r\nFeedSubmissionId：" + feed["FeedSubmissionId"], msgs.Single());
                Assert.Equal("_POST_ORDER_FULFILLMENT_DATA_", (string)feed["FeedType"]);
                var o1 = mws.データ()["orders"][0];
                // Order 1 becomes Shipped in the data after the feed.
                Assert.Equal("Shipped", (string)o1["OrderStatus"]);
                // 幾つもの行に分かれた注文は、番号のある行の追跡番号ごとに一つのメッセージで一度だけ送る
                Assert.Equal(2, feed["Results"].Count());
                // Rows 2 and 4 give the two tracking numbers; the duplicate in row 5 and the empty
                // row 6 add nothing.
                Assert.Equal(new[] { "佐川急便 987654321098", "ヤマト運輸 YMT-4455-0002" }, o1["Fulfillments"].Select(x => x["CarrierName"] + " " + x["ShipperTrackingNumber"]));
                Assert.Equal("PartiallyShipped", (string)mws.データ()["orders"][1]["OrderStatus"]);
                // Column F holds the per-row result: empty for a sent row, and the skip text for
                // the PartiallyShipped row 3 and for row 6, which has no number.
                Assert.Equal("", ws.GetValue(2, 6) + "");
                Assert.Equal("状態が対象外のため処理をスキップしました。", ws.GetValue(3, 6));
                Assert.Equal("状態が対象外のため処理をスキップしました。", ws.GetValue(6, 6));
            }
        }

        [Fact]
        public void 配送番号返却_認証エラーと対象行なしと見出しの不足()
        {
            using (var mws = new MWSデータ())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws, new object[] { "注文番号", "出荷日", "配送番号", "運送会社", "状態" },
                    new object[] { "250-0000001-0000001", "2024/05/01", "987654321098", "佐川急便", "Unshipped" });
                // A merchant ID the data does not know makes the access check fail, and order 1
                // stays Unshipped.
                AppConfCtrl.SetAppConfig("AmazonStore1.マーチャントID", "SELLER9");

                Assert.StartsWith("異常終了しました。\r\n\r\nCaught Exception Access to SellerId SELLER9", 直接実行(rib, ws, 2).Single());
                Assert.Equal("Unshipped", (string)mws.データ()["orders"][0]["OrderStatus"]);

                // 対象行が無くても書いてあるとおり空のフィードを送る
                AppConfCtrl.SetAppConfig("AmazonStore1.マーチャントID", "SELLER1");
                ws.SetValue(2, 5, "Shipped");
                // FeedSubmissionId is 1 because the failed run added no feed to this data file.
                Assert.Equal("配送番号を返却しました。\r\nFeedSubmissionId：1", 直接実行(rib, ws, 2).Single());
                Assert.Empty(mws.データ()["feeds"].Single()["Results"]);
                Assert.Equal("状態が対象外のため処理をスキップしました。", ws.GetValue(2, 6));

                // 見出しに「運送会社」が無ければ、読めない行で止めて異常終了を出す
                ws.SetValue(1, 4, "配送業者");
                Assert.StartsWith("異常終了しました。\r\n\r\n配送番号返却(300)：", 直接実行(rib, ws, 2).Single());
                // Still one feed: the run stopped by the header problem sends none.
                Assert.Single(mws.データ()["feeds"]);
            }
        }

        [Fact]
        public void 接続情報_ストアの追加保存再読込削除と接続テスト()
        {
            using (new MWSデータ())
            {
                Excel.Worksheet ws;
                RibbonEC rib = 起動(out ws);
                // 入力 and 欄 run in parallel: each value goes into the TextBox named textBox plus
                // the matching field name.
                string[] 入力 = { "Shop2", "AKEY1", "SKEY1", "SELLER1", "MKT1", "https://mws.amazonservices.jp" };
                string[] 欄 = { "ストアアカウント", "AWSアクセスキー", "シークレットキー", "マーチャントID", "マーケットプレイスID", "サービスURL" };
                var msgs = 画面.実行(() => rib.buttonICONAmazon.PerformClick(), f =>
                {
                    画面.押す(f, "buttonAmazonストア情報新規登録_Click");
                    for (int i = 0; i < 欄.Length; i++) 画面.項目<TextBox>(f, "textBox" + 欄[i]).Text = 入力[i];
                    画面.押す(f, "button保存する_Click");
                    // The first connection test succeeds with these values; the second, after the
                    // secret key is changed to BAD, fails with the signature error.
                    画面.押す(f, "button接続テスト_Click");
                    画面.項目<TextBox>(f, "textBoxシークレットキー").Text = "BAD";
                    画面.押す(f, "button接続テスト_Click");
                    f.Close();
                });
                // msgs[0] is not checked; messages 1 to 3 come from the save and the two
                // connection tests.
                Assert.Equal("保存しました。", msgs[1]);
                Assert.Equal("接続に成功しました。", msgs[2]);
                Assert.StartsWith("接続に失敗しました。\r\n\r\nThe request signature", msgs[3]);
                // The store count rises from 1 to 2 once Shop2 is saved.
                Assert.Equal("2", AppConfCtrl.GetAppConfig("AmazonStoreCount"));

                msgs = 画面.実行(() => rib.buttonICONAmazon.PerformClick(), f =>
                {
                    ComboBox combo = 画面.項目<ComboBox>(f, "comboBoxストア情報");
                    Assert.Equal(new[] { "AmazonShop", "Shop2" }, combo.Items.Cast<string>());
                    // Selecting Shop2 loads its stored fields into the text boxes, checked through
                    // the merchant ID.
                    combo.SelectedIndex = 1;
                    Assert.Equal("SELLER1", 画面.項目<TextBox>(f, "textBoxマーチャントID").Text);
                    画面.押す(f, "button削除する_Click");
                    Assert.Equal(new[] { "AmazonShop" }, combo.Items.Cast<string>());
                    f.Close();
                });
                // Deleting asks for confirmation and then saves, bringing the store count back to
                // 1.
                Assert.Equal(new[] { "削除しますか。", "保存しました。" }, msgs);
                Assert.Equal("1", AppConfCtrl.GetAppConfig("AmazonStoreCount"));
            }
        }
    }
}
