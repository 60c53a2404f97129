/*
 * Tests the ribbon jobs of the add-in as ExcelHost starts it: plugin loading and the start log,
 * site switching and store selection, the log folder, the connection forms for several sites, and
 * the OBIC mapping file and DAT output. Each test starts through 環境.起動, so the config is a fresh
 * copy in its own folder, and then checks ribbon labels, settings read through AppConfCtrl, and
 * files under 環境.Bin. Forms are driven through 画面.実行 and the 接続情報 helper, which closes and
 * disposes every form it handles. Several assertions expect Mono behavior, where opening a folder
 * or a URL fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ECAddin.DORDAVIO.Control;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.Tests
{
    /// <summary>
    /// ホストから起動したアドインのリボンの仕事（起動、サイト切替、ストア選択、ログ、接続情報、OBIC）
    /// </summary>
    public class HostJobTests
    {
        [Fact]
        public void 起動_プラグインを見つけ起動ログを出しDefaultSiteのサイトを選ぶ()
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);

            // Each plugin field is set only if the host found and loaded that plugin.
            Assert.NotNull(rib.plugindynamicLog);
            Assert.NotNull(rib.plugindynamicCaldanorCnvObic);
            Assert.NotNull(rib.plugindynamicCSV);
            Assert.NotNull(rib.plugindynamicBCartLogistics);
            Assert.NotNull(rib.plugindynamicTMS受注BCT);
            // The selected site comes from DefaultSite in the fresh config, and it turns on the
            // Bカート group and the return button.
            Assert.Equal("Bカート", rib.label選択中.Label);
            Assert.True(rib.groupBCartCnvObic.Visible);
            Assert.True(rib.button配送番号返却.Enabled);
            Assert.Equal("ver.0.0.0.0", rib.groupMenu.Label);
            // The log file name uses the day of the month and is read as Shift_JIS.
            string log = File.ReadAllText(Path.Combine(環境.Bin, "Log", "ECAddin" + DateTime.Now.ToString("dd") + ".log"), Encoding.GetEncoding("Shift_JIS"));
            Assert.Contains("0.0.0.0:ECアドインが起動しました。(アドインNo01はインストールされています。)", log);
        }

        [Fact]
        public void サイト切替とストア選択_選んだストアがボタンに出て保存される()
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            // 起動後にカレントフォルダが変わっても（Windows のファイルダイアログなど）設定は起動時のフォルダのファイルに読み書きする
            string dir = Environment.CurrentDirectory;
            // The current folder moves into a new subfolder after startup, and the asserts that
            // follow show the settings still go to the startup folder's file.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(dir, "別フォルダ")).FullName;

            rib.buttonYahoo.PerformClick();
            Assert.Equal("Yahoo!", rib.label選択中.Label);
            Assert.False(rib.groupBCartCnvObic.Visible);
            Assert.False(rib.button配送番号返却.Visible);
            // Switching sites writes the site code back to DefaultSite.
            Assert.Equal("YHO", AppConfCtrl.GetAppConfig("DefaultSite"));

            rib.buttonストア選択.PerformClick();
            Form frm = Application.OpenForms.Cast<Form>().Single(f => f is DORDAVIO.View.対象ストア選択);
            ComboBox combo = 画面.項目<ComboBox>(frm, "comboBoxストア情報");
            // The Yahoo site has exactly one store in the fresh config.
            Assert.Equal(new[] { "ystore1" }, combo.Items.Cast<string>().ToArray());
            combo.SelectedIndex = 0;
            frm.Close();

            Assert.Equal("ystore1", rib.buttonストア選択.Label);
            Assert.Equal("ystore1", AppConfCtrl.GetAppConfig("LastSelectedStoreYahoo"));
            Assert.Contains("\"LastSelectedStoreYahoo\" value=\"ystore1\"", File.ReadAllText(Path.Combine(dir, "ECAddin.dll.config")));
            Assert.False(File.Exists("ECAddin.dll.config"));
        }

        [Fact]
        public void ログ_Logフォルダを作り_Monoではexploreの例外をerrinfoで返す()
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            // The Log folder is removed first so the button has to create it again.
            Directory.Delete(Path.Combine(環境.Bin, "Log"), true);

            // Creating the folder shows no message box.
            Assert.Empty(画面.実行(() => rib.buttonLogフォルダ.PerformClick()));
            Assert.True(Directory.Exists(Path.Combine(環境.Bin, "Log")));

            string err;
            // On Mono opening the folder fails, so the call returns false with a non-empty error
            // text.
            Assert.False(LogCtrl.フォルダを開く(rib.plugindynamicLog, out err));
            Assert.NotEqual("", err); // "explore" は Windows のみ（gaps.md B.001）
        }

        [Fact]
        public void Yahoo接続情報_追加保存し開き直して読み削除しバックアップから戻す_認可URLはMonoで開けない()
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            rib.buttonYahoo.PerformClick();
            // Adds a second Yahoo store; saving shows a confirmation and then a done message.
            var msgs = 接続情報(rib.buttonICONYahoo, f =>
            {
                画面.押す(f, "buttonYahooストア情報新規登録_Click");
                画面.項目<TextBox>(f, "textBoxストアアカウント").Text = "ystore2";
                画面.項目<TextBox>(f, "textBoxストア名").Text = "Yahoo二号店";
                画面.項目<TextBox>(f, "textBoxクライアントID").Text = "yclient2";
                画面.押す(f, "button保存する_Click");
            });
            Assert.Equal(new[] { "保存しますか。\r\nストアアカウントが空欄の場合は登録されません。", "保存しました。" }, msgs);
            Assert.Equal("2", AppConfCtrl.GetAppConfig("YahooStoreCount"));
            Assert.Equal("yclient2", AppConfCtrl.GetAppConfig("YahooStore2.クライアントID"));

            string[] items = null;
            string account = null;
            Exception auth = null;
            msgs = 接続情報(rib.buttonICONYahoo, f =>
            {
                ComboBox combo = 画面.項目<ComboBox>(f, "comboBoxストア情報");
                items = combo.Items.Cast<string>().ToArray();
                combo.SelectedIndex = 1;
                account = 画面.項目<TextBox>(f, "textBoxストアアカウント").Text;
                // 押す wraps handler exceptions, so the inner exception is the one checked below.
                try { 画面.押す(f, "button認可コード取得_Click"); } catch (Exception ex) { auth = ex.InnerException; }
                // Deletes the store selected at index 1, the one added above.
                画面.押す(f, "削除ToolStripMenuItem_Click");
            });
            Assert.Equal(new[] { "Yahooテスト店", "Yahoo二号店" }, items);
            Assert.Equal("ystore2", account);
            Assert.IsType<System.ComponentModel.Win32Exception>(auth); // Mono には URL を開く手段が無い
            Assert.Equal(new[] { "削除しますか。", "保存しました。" }, msgs);
            Assert.Equal("1", AppConfCtrl.GetAppConfig("YahooStoreCount"));

            // The backup is the current config with the first store's name changed, so a
            // successful restore shows up in the store list.
            string backup = 環境.バックアップ(c => c.Replace("value=\"Yahooテスト店\"", "value=\"復元Yahoo店\""));
            接続情報(rib.buttonICONYahoo, f =>
            {
                // The menu item opens a file dialog, which this nested 実行 hands to ファイルを選ぶ.
                画面.実行(() => 画面.押す(f, "バックアップファイルからの読み込みToolStripMenuItem_Click"),
                    dlg => { Environment.CurrentDirectory = Path.GetDirectoryName(backup); 画面.ファイルを選ぶ(dlg, backup); }); // Windows のダイアログは現在のフォルダを移す
                items = 画面.項目<ComboBox>(f, "comboBoxストア情報").Items.Cast<string>().ToArray();
            });
            Assert.Equal(new[] { "復元Yahoo店" }, items);
            // After restoring, the working config has exactly the backup's text.
            Assert.Equal(File.ReadAllText(backup), File.ReadAllText(Path.Combine(AppConfCtrl.AppConfigDir, "ECAddin.dll.config")));
        }

        [Fact]
        public void AmazonFoodLive接続情報_登録済みストアを出し_キー空欄のストアは保存されない()
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            string[] amazon = null;
            rib.buttonAmazon.PerformClick();
            var msgs = 接続情報(rib.buttonICONAmazon, f =>
            {
                amazon = 画面.項目<ComboBox>(f, "comboBoxストア情報").Items.Cast<string>().ToArray();
                画面.押す(f, "buttonAmazonストア情報新規登録_Click");
                画面.項目<TextBox>(f, "textBoxAWSアクセスキー").Text = "AKEY2";
                // The new store has only an access key filled in, and the asserts below show it is
                // not saved.
                画面.押す(f, "button保存する_Click");
            });
            Assert.Equal(new[] { "AmazonShop" }, amazon);
            Assert.Equal(new[] { "保存しますか。", "保存しました。" }, msgs);
            Assert.Equal("1", AppConfCtrl.GetAppConfig("AmazonStoreCount"));
            // The count stays 1 and the second store's key stays empty.
            Assert.Equal("", AppConfCtrl.GetAppConfig("AmazonStore2.AWSアクセスキー"));

            string food = null;
            rib.buttonFoodLive.PerformClick();
            // The FoodLive form's title followed by its control count; 接続情報0 means the form has no
            // controls.
            接続情報(rib.buttonICONFoodlive, f => food = f.Text + f.Controls.Count);
            Assert.Equal("接続情報0", food);
        }

        [Fact]
        public void Bカート接続情報_バックアップの設定ファイルを選んで読み込み_二つ目のストアを削除する()
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            // The backup raises the store count to 2 and names the second store, so loading it
            // gives two stores.
            string backup = 環境.バックアップ(c => c.Replace("value=\"BCartShop\"", "value=\"復元店\"").Replace("\"BCartStoreCount\" value=\"1\"", "\"BCartStoreCount\" value=\"2\"")
                .Replace("\"BCartStore2.ストア名\" value=\"\"", "\"BCartStore2.ストア名\" value=\"二号店\""));
            string[] items = null, 削除後 = null;
            接続情報(rib.buttonICONBCart, f =>
            {
                画面.実行(() => 画面.押す(f, "バックアップファイルからの読み込みToolStripMenuItem_Click"),
                    dlg => { Environment.CurrentDirectory = Path.GetDirectoryName(backup); 画面.ファイルを選ぶ(dlg, backup); }); // Windows のダイアログは現在のフォルダを移す
                items = 画面.項目<ComboBox>(f, "comboBoxストア情報").Items.Cast<string>().ToArray();
            });
            Assert.Equal(new[] { "復元店", "二号店" }, items);
            Assert.Equal("復元店", AppConfCtrl.GetAppConfig("BCartStore1.ストア名"));

            var msgs = 接続情報(rib.buttonICONBCart, f =>
            {
                ComboBox combo = 画面.項目<ComboBox>(f, "comboBoxストア情報");
                combo.SelectedIndex = 1;
                // Deletes the second store; the first remains in the form, in the config count and
                // in the store list from AppConfigStoreCtrl.
                画面.押す(f, "削除ToolStripMenuItem_Click");
                削除後 = combo.Items.Cast<string>().ToArray();
            });
            Assert.Equal(new[] { "削除しますか。", "保存しました。" }, msgs);
            Assert.Equal(new[] { "復元店" }, 削除後);
            Assert.Equal("1", AppConfCtrl.GetAppConfig("BCartStoreCount"));
            Assert.Equal(new[] { "復元店" }, AppConfigStoreCtrl.GetStoreInfoBCart().Select(x => x.ストア名));
        }

        /// <summary>
        /// リボンのアイコンボタンで接続情報フォームを開き、操作の後で閉じて破棄します
        /// （破棄しないと Mono の終了時のファイナライザーが落ちます）。
        /// </summary>
        static List<string> 接続情報(Microsoft.Office.Tools.Ribbon.RibbonButton icon, Action<Form> 操作)
        {
            var forms = new List<Form>();
            // Each form opened by the icon gets 操作 and is closed at once; disposal waits until 実行
            // has returned.
            var msgs = 画面.実行(() => icon.PerformClick(), f => { forms.Add(f); 操作(f); f.Close(); });
            forms.ForEach(f => f.Dispose());
            return msgs;
        }


        [Fact]
        public void OBICマッピング_空のシートに読み込み_編集したシートを保存する()
        {
            string cnv = Path.Combine(環境.Bin, "obicmdl.cnv");
            // A two-line mapping file in Shift_JIS is written before startup.
            File.WriteAllText(cnv, "受注ID,A,\r\n区分,0,1\r\n", Encoding.GetEncoding("Shift_JIS"));
            try
            {
                Excel.Application app;
                RibbonEC rib = 環境.起動(out app);
                Excel.Worksheet ws = app.ActiveWorkbook.ActiveSheet;
                // With an empty sheet, the button loads the mapping file into the sheet instead of
                // saving.
                var msgs = 画面.実行(() => rib.buttonOBICマッピング情報保存.PerformClick());
                Assert.StartsWith("マッピング情報を展開しました。", msgs.Single());
                // Each line becomes a sheet row split at commas, so "受注ID,A," gives a third, empty
                // cell.
                Assert.Equal(new[] { new[] { "受注ID", "A", "" }, new[] { "区分", "0", "1" } }, 環境.行(ws));

                ws.SetValue(3, 1, "得意先名");
                ws.SetValue(3, 2, "I");
                // Now the sheet has content, so the same button saves it; the third message
                // confirms the save.
                msgs = 画面.実行(() => rib.buttonOBICマッピング情報保存.PerformClick());
                Assert.Equal(3, msgs.Count);
                Assert.Equal("マッピング構成情報を保存しました。", msgs[2]);
                // The new row is saved as "得意先名,I," with an empty third field.
                Assert.Equal(new[] { "受注ID,A,", "区分,0,1", "得意先名,I," }, File.ReadAllLines(cnv, Encoding.GetEncoding("Shift_JIS")));

                // 対応表が他のプログラムに開かれていて書けなければ、保存したとは言わない
                ws.SetValue(4, 1, "備考");
                ws.SetValue(4, 2, "J");
                // FileShare.None keeps the file locked until the using block ends, so the save
                // cannot write it.
                using (new FileStream(cnv, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    msgs = 画面.実行(() => rib.buttonOBICマッピング情報保存.PerformClick());
                }
                Assert.Equal(3, msgs.Count);
                // The third message now names the file instead of confirming the save.
                Assert.Contains("obicmdl.cnv", msgs[2]);
            }
            finally
            {
                File.Delete(cnv);
            }
        }

        [Fact]
        public void OBIC_CSV出力_Bカート受注シートをマッピングでOBIC_DATに書く()
        {
            string cnv = Path.Combine(環境.Bin, "obicmdl.cnv");
            File.WriteAllText(cnv, "受注ID,A,\r\n受注番号,B,\r\n得意先名,I,\r\n区分,0,1\r\n", Encoding.GetEncoding("Shift_JIS"));
            try
            {
                Excel.Application app;
                RibbonEC rib = 環境.起動(out app);
                Excel.Worksheet ws = app.ActiveWorkbook.ActiveSheet;
                string[][] rows = { new[] { "id", "code", "customer_name" }, new[] { "1001", "B-0001", "山田商店" }, new[] { "1002", "B-0002", "佐藤物産" } };
                for (int r = 0; r < rows.Length; r++)
                {
                    ws.SetValue(r + 1, 1, rows[r][0]);
                    ws.SetValue(r + 1, 2, rows[r][1]);
                    ws.SetValue(r + 1, 9, rows[r][2]);
                }
                var msgs = 画面.実行(() => rib.buttonオービック変換.PerformClick());
                string dat = Path.Combine(環境.Bin, "DAT", "OBIC.DAT");
                Assert.StartsWith("OBICデータ受入に対応したファイルを出力しました。\r\n" + dat, msgs[0]);
                Assert.StartsWith("出力フォルダの起動に失敗しました。", msgs[1]); // "explore" は Windows のみ
                // Each sheet row becomes one quoted line, with the fixed 1 added last.
                Assert.Equal(new[] { "\"1001\",\"B-0001\",\"山田商店\",\"1\"", "\"1002\",\"B-0002\",\"佐藤物産\",\"1\"" }, File.ReadAllLines(dat));

                // OBIC.DAT が他のプログラムに開かれていて開けなければ、出力したとは言わない
                using (new FileStream(dat, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // With OBIC.DAT locked, the export reports a single failure and no folder-open
                    // message.
                    msgs = 画面.実行(() => rib.buttonオービック変換.PerformClick());
                }
                Assert.StartsWith("出力に失敗しました。", msgs.Single());
            }
            finally
            {
                File.Delete(cnv);
            }
        }

        [Fact]
        public void OBIC_プラグインが無ければマッピングもCSV出力もしない()
        {
            Excel.Application app;
            RibbonEC rib = 環境.起動(out app);
            // Clearing the CSV plugin stops the export at once, with one message.
            rib.plugindynamicCSV = null;
            Assert.Equal(new[] { "出力に失敗しました。\r\n必要なプラグインがロードされていません(0x000)" }, 画面.実行(() => rib.buttonオービック変換.PerformClick()));

            // Clearing the mapping plugin does the same for the mapping button.
            rib.plugindynamicCaldanorCnvObic = null;
            Assert.Equal(new[] { "必要なプラグインがロードされていません(0x000)" }, 画面.実行(() => rib.buttonOBICマッピング情報保存.PerformClick()));
        }

        [Fact]
        public void OBIC対応表_ファイルが無ければ空の一覧を返す()
        {
            // The mapping file is deleted first, so the table loads with no file present.
            File.Delete(Path.Combine(環境.Bin, "obicmdl.cnv"));
            interfaceMgr.interfaceCaldanorCnvObic io = new dynamicCaldanorCnvObic.Control.IOTable();
            Assert.Empty(io.LoadFieldList().records);
        }
    }
}
