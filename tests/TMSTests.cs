/*
 * Checks the dynamicTMS受注BCT plugin's database side against a MySQL/MariaDB database named by the
 * db.* settings. Orders that come in through B-cart retrieval are stored across order, line,
 * shipment and per-tax tables. Slip numbers are issued from the CTL_番号 table. xUnit makes a new
 * instance for each test, so the constructor empties these tables before every test. 接続 opens a
 * connection, and 実行SQL and 照会 each run on a fresh one. ダウンロード drives the ribbon form, and 同時に
 * runs work on parallel threads to test numbering under contention. Row checks compare pipe-joined
 * column text, so the expected strings depend on the column order of each SELECT.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.Tests
{
    /// <summary>
    /// プラグイン dynamicTMS受注BCT: Bカートのデータ取得で受注を TMS データベース（MariaDB、設定 db.*）へ保存し伝票番号を採番する
    /// </summary>
    public class TMSTests
    {
        /// <summary>
        /// Expected slip numbers are prefixed with this date. It is taken once, when the class is
        /// first used.
        /// </summary>
        static readonly string 今日 = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>
        /// 使う表を空にして採番を既知の状態から始める
        /// </summary>
        public TMSTests()
        {
            // Emptying CTL_番号 makes each test begin numbering from the per-day starting value,
            // unless the test seeds rows itself.
            実行SQL("DELETE FROM BCT_受注; DELETE FROM BCT_受注明細; DELETE FROM BCT_出荷; DELETE FROM BCT_税別合計; DELETE FROM CTL_番号");
        }

        static MySqlConnection 接続()
        {
            var a = ConfigurationManager.AppSettings;
            var con = new MySqlConnection("Server=" + a["db.Server"] + ";Port=" + a["db.LocalPort"] + ";User ID=" + a["db.User"]
                + ";Password=" + a["db.Password"] + ";Database=" + a["db.Name"] + ";CharacterSet=utf8mb4");
            con.Open();
            return con;
        }

        static void 実行SQL(string sql)
        {
            // Several semicolon-separated statements are sent as one command, as the constructor
            // does.
            using (var con = 接続()) new MySqlCommand(sql, con).ExecuteNonQuery();
        }

        /// <summary>
        /// 照会結果の各行を "|" でつないで返す（NULL は ""）
        /// </summary>
        static List<string> 照会(string sql)
        {
            var rows = new List<string>();
            using (var con = 接続())
            using (var rd = new MySqlCommand(sql, con).ExecuteReader())
            {
                while (rd.Read()) rows.Add(string.Join("|", Enumerable.Range(0, rd.FieldCount).Select(i => rd[i] + "")));
            }
            return rows;
        }

        /// <summary>
        /// リボンのデータ取得 → Bカート 対象ストア選択で 対応状況（表示名）と ステータス変更値 を選んでダウンロードする
        /// </summary>
        static List<string> ダウンロード(string 対応状況, string 変更値)
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            return 画面.実行(() => rib.buttonデータ取得.PerformClick(), f =>
            {
                画面.項目<ComboBox>(f, "comboBoxストア情報").Text = "BCartShop";
                ComboBox st = 画面.項目<ComboBox>(f, "comboBox対応状況");
                // The status is chosen by its display text. First throws if no item matches, which
                // fails the test at this point.
                st.SelectedItem = st.Items.Cast<object>().First(i => i.ToString() == 対応状況);
                画面.項目<ComboBox>(f, "comboBox変更値").Text = 変更値;
                画面.押す(f, "buttonBCartストア選択決定_Click");
                f.Close();
            });
        }

        /// <summary>
        /// a(0)～a(n-1) を別々のスレッドで同時に実行する
        /// </summary>
        static void 同時に(int n, Action<int> a)
        {
            // LongRunning asks for a dedicated thread per task, so all n actions run at once
            // instead of queuing for pool threads. WaitAll rethrows any failure as an
            // AggregateException.
            Task.WaitAll(Enumerable.Range(0, n).Select(i => Task.Factory.StartNew(() => a(i), TaskCreationOptions.LongRunning)).ToArray());
        }

        static string 状況(サーバー srv, int id)
        {
            return (string)srv.データ()["bcart"]["stores"][0]["orders"].OfType<JObject>().Single(o => (int)o["id"] == id)["status"];
        }

        [Fact]
        public void データ取得_受注を保存し新規注文だけに当日の伝票番号6000から採番する()
        {
            using (var srv = new サーバー())
            {
                // 処理中（カスタム1、1002）は採番しない。ステータス変更で 1002 を新規注文に戻す
                ダウンロード("処理中", "新規注文");
                // Only 1002 is fetched. It is stored without a reception number or slip, because
                // numbers are given only to new orders.
                Assert.Equal(new[] { "1002|処理中||" }, 照会("SELECT id, status, 受付番号, 東商マート伝票番号 FROM BCT_受注"));

                var msgs = ダウンロード("新規注文", "カスタム2");
                Assert.StartsWith("ダウンロード終了。", msgs[1]);
                // The numbers do not follow id order: 1002 gets 6000 and 1001 gets 6001. Each slip
                // is today's date plus "BCT" plus the number.
                Assert.Equal(new[] { "1001|B1001|山田太郎|新規注文|3300.00|6001|" + 今日 + "BCT6001", "1002|B1002|佐藤花子|新規注文|2750.00|6000|" + 今日 + "BCT6000" },
                    照会("SELECT id, code, customer_name, status, final_price, 受付番号, 東商マート伝票番号 FROM BCT_受注 ORDER BY id"));
                Assert.Equal(new[] { "1001|1|1|1", "1002|2|1|1" }, 照会("SELECT h.id, (SELECT COUNT(*) FROM BCT_受注明細 WHERE order_id=h.id),"
                    + " (SELECT COUNT(*) FROM BCT_出荷 WHERE order_id=h.id), (SELECT COUNT(*) FROM BCT_税別合計 WHERE order_id=h.id) FROM BCT_受注 h ORDER BY h.id"));
                Assert.Equal(new[] { "5001|1001|7001|P1-01|商品A|1000.00|3" }, 照会("SELECT id, order_id, logistics_id, product_no, product_name, unit_price, order_pro_count FROM BCT_受注明細 WHERE order_id=1001"));
                Assert.Equal(new[] { "7001|1001|山田太郎|東京都|未発送" }, 照会("SELECT id, order_id, name, pref, status FROM BCT_出荷 WHERE order_id=1001"));
                // The per-tax row for 1001 is rate 10.000, net 3000 and tax 300, totalling 3300,
                // which matches its final_price.
                Assert.Equal(new[] { "1001|10.000|3000|300|3300" }, 照会("SELECT * FROM BCT_税別合計 WHERE order_id=1001"));
                // The control row holds the channel, the last issued number (6001) and the day it
                // belongs to.
                Assert.Equal(new[] { "BCT|6001|" + 今日 }, 照会("SELECT * FROM CTL_番号"));
                Assert.Equal("カスタム2", 状況(srv, 1001));
                Assert.Equal("カスタム2", 状況(srv, 1002));
            }
        }

        [Fact]
        public void 採番_前日の番号と他チャネルの番号は引き継がず当日6000から_保存済みの受注は番号を変えない()
        {
            // Yesterday's BCT counter at 6123 and a YHO counter at 7000 are both seeded. Today's
            // BCT numbering still restarts at 6000, and the YHO row is left as it was.
            実行SQL("INSERT INTO CTL_番号 VALUES ('BCT', 6123, '" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "'), ('YHO', 7000, '" + 今日 + "')");
            using (new サーバー())
            {
                ダウンロード("新規注文", "");
                // The second run fetches the same order again. The assertions below show the
                // stored order keeps 6000 and the counter does not advance.
                ダウンロード("新規注文", "");
            }
            Assert.Equal(new[] { "1001|6000|" + 今日 + "BCT6000" }, 照会("SELECT id, 受付番号, 東商マート伝票番号 FROM BCT_受注"));
            Assert.Equal(new[] { "BCT|6000|" + 今日, "YHO|7000|" + 今日 }, 照会("SELECT * FROM CTL_番号 ORDER BY チャネル"));
        }

        [Fact]
        public void 同時の採番_同じチャネルの伝票番号と受付番号は重ならない()
        {
            // 8 人が同時に新規注文を保存する（前日の番号からの日替わりを含む）。タスカルの受付番号も同時に 8 件
            実行SQL("INSERT INTO CTL_番号 VALUES ('BCT', 6123, '" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "'), ('TASUCALL', 1000000, '')");
            var a = ConfigurationManager.AppSettings;
            // Builds the same database settings the plugin uses, so 保存 can be called directly
            // without the ribbon.
            var db = new interfaceMgr.DBServer { server = a["db.Server"], localport = Convert.ToUInt32(a["db.LocalPort"]), dbuser = a["db.User"], dbpassword = a["db.Password"], dbname = a["db.Name"] };
            // Eight threads each save one header-only new order, with ids 3001 to 3008. The empty
            // line lists keep the work on the numbering path.
            同時に(8, i => new dynamicTMS受注BCT.Control.受注().保存(db, "新規注文", new List<interfaceMgr.注文情報Model> { new interfaceMgr.注文情報Model { HD = new interfaceMgr.注文ヘッダModel { id = 3001 + i, status = "新規注文" },
                DTL = new List<interfaceMgr.注文明細Model>(), LOGI = new List<interfaceMgr.出荷Model>(), Totals = new List<interfaceMgr.税別合計Model>() } }));
            // Exactly 6000 to 6007 with no gap or repeat: the rollover from yesterday's 6123 takes
            // effect once, even though eight savers race.
            Assert.Equal(Enumerable.Range(6000, 8).Select(n => n + "|" + 今日 + "BCT" + n), 照会("SELECT 受付番号, 東商マート伝票番号 FROM BCT_受注 ORDER BY 受付番号"));

            var 受付番号 = new long[8];
            同時に(8, i =>
            {
                using (var con = 接続())
                using (var tran = con.BeginTransaction())
                {
                    // Each thread draws its number inside its own transaction and commits. The
                    // sorted result 1000001 to 1000008 shows each draw adds one to 1000000 and no
                    // two threads got the same number.
                    受付番号[i] = dynamicTMS受注BCT.Control.TMS伝票番号Ctrl.Getタスカル受付番号(con, "TASUCALL").受付番号;
                    tran.Commit();
                }
            });
            Assert.Equal(Enumerable.Range(1000001, 8).Select(n => (long)n), 受付番号.OrderBy(n => n));
        }

        [Fact]
        public void DBに届かない_プラグインのエラーを出しカートのステータスは変えない()
        {
            // tms ユーザーから受注表を隠して保存を失敗させ、終わったら戻す
            実行SQL("RENAME TABLE BCT_受注 TO BCT_受注_退避");
            try
            {
                using (var srv = new サーバー())
                {
                    var msgs = ダウンロード("新規注文", "カスタム1");
                    // The message chain ends with the plugin's path and the database error, and
                    // the cart status must stay 新規注文.
                    Assert.Equal("ダウンロード終了しましたがエラーが発生しています。\r\nカート側ステータスは変更されません。\r\nTMS受注BCT/受注/保存:Table 'tms.BCT_受注' doesn't exist", msgs.Last());
                    Assert.Equal("新規注文", 状況(srv, 1001));
                }
            }
            finally
            {
                // The rename back is in finally, so it runs even when an assertion fails and later
                // tests still find the table.
                実行SQL("RENAME TABLE BCT_受注_退避 TO BCT_受注");
            }
            // An empty CTL_番号 shows the failed save left no counter row behind.
            Assert.Empty(照会("SELECT * FROM CTL_番号"));
        }
    }
}
