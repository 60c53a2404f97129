/*
 * Shared test setup: 環境 gives each test a fresh temporary folder with a copy of
 * ECAddin.dll.config, starts the add-in the same way ExcelHost does, and reads and writes sheet
 * cells by position or header title. 画面 drives Windows Forms under Mono: while an action runs, two
 * timers poll Application.OpenForms, answer message boxes and hand each new form once to a
 * callback, and reflection reaches private controls, dialog fields and handlers. サーバー runs
 * StandinServer.exe under mono on the port from BCart.URL, with its own JSON copy of the test
 * data, and reads that file back so tests can see the server's changes. 画面.メッセージ and 画面.回答 are
 * static fields shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.Tests
{
    /// <summary>
    /// テストの共通準備: 作業フォルダの設定ファイル、ホスト（ExcelHost）と同じ起動
    /// </summary>
    static class 環境
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// ECAddin.dll.config の複写を新しい作業フォルダに置き、そこを現在のフォルダと AppConfCtrl.AppConfigDir にします（AppConfCtrl はそこを読み書きします）。
        /// </summary>
        public static string 設定初期化()
        {
            // A new GUID name for each call keeps one test's config changes out of the next test.
            string dir = Path.Combine(Path.GetTempPath(), "ecaddin-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(Bin, "ECAddin.dll.config"), Path.Combine(dir, "ECAddin.dll.config"));
            Environment.CurrentDirectory = dir;
            // Setting AppConfigDir as well as the current folder lets a test move the current
            // folder later and still have settings read and written here.
            ECAddin.DORDAVIO.Control.AppConfCtrl.AppConfigDir = dir;
            return dir;
        }

        /// <summary>
        /// ホストと同じ手順でアドインを起動します（窓なし）。
        /// </summary>
        public static RibbonEC 起動(out Excel.Application app)
        {
            // Every start begins from an unmodified copy of the config.
            設定初期化();
            app = new Excel.Application();
            return ExcelHost.Program.Start(app);
        }

        /// <summary>
        /// シートの1行目から行を書きます。
        /// </summary>
        public static void 書く(Excel.Worksheet ws, params object[][] 行)
        {
            // Zero-based array indexes map to one-based cells; a short row leaves its later cells
            // untouched.
            for (int r = 0; r < 行.Length; r++)
                for (int c = 0; c < 行[r].Length; c++) ws.SetValue(r + 1, c + 1, 行[r][c]);
        }

        /// <summary>
        /// シートの値を行ごとに（空セルは ""）返します。
        /// </summary>
        public static List<string[]> 行(Excel.Worksheet ws)
        {
            var rows = new List<string[]>();
            for (int r = 1; r <= ws.UsedRowCount; r++)
            {
                // Appending "" turns empty cells into "", and every row is padded to the sheet's
                // used column count.
                rows.Add(Enumerable.Range(1, ws.UsedColumnCount).Select(c => ws.GetValue(r, c) + "").ToArray());
            }
            return rows;
        }

        /// <summary>
        /// 行1の見出し title の列の値（行 row）を返します。
        /// </summary>
        public static string 値(Excel.Worksheet ws, string title, int row)
        {
            for (int c = 1; c <= ws.UsedColumnCount; c++)
            {
                // The first column whose header text matches wins; values are compared as text, so
                // numbers match by their printed form.
                if (ws.GetValue(1, c) + "" == title) return ws.GetValue(row, c) + "";
            }
            throw new ArgumentException("見出しがありません: " + title);
        }

        /// <summary>
        /// 今の設定ファイルを書き換えたバックアップ .config を一時フォルダに作ります。
        /// </summary>
        public static string バックアップ(Func<string, string> 書き換え)
        {
            string backup = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N") + ".config");
            // The config is read relative to the current folder, so this must run after 設定初期化 and
            // before a test moves the current folder; 書き換え gets the whole file text.
            File.WriteAllText(backup, 書き換え(File.ReadAllText("ECAddin.dll.config")));
            return backup;
        }
    }

    /// <summary>
    /// 画面の自動操作: メッセージボックスに答え、開いたフォームを操作します。
    /// </summary>
    static class 画面
    {
        /// <summary>
        /// Mono's internal message box form type, looked up by name so message boxes can be told
        /// apart from other forms.
        /// </summary>
        static readonly Type MessageBoxForm = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");

        /// <summary>
        /// 表示されたメッセージボックスの本文
        /// </summary>
        public static List<string> メッセージ = new List<string>();

        /// <summary>
        /// メッセージボックスへの回答（空なら Yes）
        /// </summary>
        public static Queue<DialogResult> 回答 = new Queue<DialogResult>();

        /// <summary>
        /// action を実行し、その間に出たメッセージボックスに答え、新しく開いたフォームに 操作 を一度ずつ行います。
        /// </summary>
        public static List<string> 実行(Action action, Action<Form> 操作 = null)
        {
            // Each call starts a new list and returns it with the texts of the boxes shown during
            // the action.
            メッセージ = new List<string>();
            // Forms already open before the action count as seen, so only forms opened by the
            // action are handled.
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var handled = new List<Form>();
            var boxes = new Timer { Interval = 50 };
            boxes.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType() != MessageBoxForm || !f.Visible || seen.Contains(f)) continue;
                    seen.Add(f);
                    // The box text is read from a private field of the message box form.
                    メッセージ.Add((string)MessageBoxForm.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    // Setting DialogResult closes the modal box; queued answers are used in order,
                    // and Yes is used once the queue is empty.
                    f.DialogResult = 回答.Count > 0 ? 回答.Dequeue() : DialogResult.Yes;
                }
            };
            var forms = new Timer { Interval = 100 };
            forms.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Any other newly visible form is recorded as handled and passed to 操作 exactly
                    // once.
                    if (f.GetType() == MessageBoxForm || !f.Visible || seen.Contains(f)) continue;
                    seen.Add(f);
                    handled.Add(f);
                    if (操作 != null) 操作(f);
                }
            };
            // These timers tick only while a message loop runs, such as a modal dialog or message
            // box opened inside action.
            boxes.Start();
            forms.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing the timers stops polling before the next call starts its own.
                boxes.Dispose();
                forms.Dispose();
                // 閉じたモーダルフォームを破棄する（Mono は終了時に未破棄のフォームで異常終了するため）
                foreach (Form f in handled.Where(f => !f.Visible)) f.Dispose();
            }
            return メッセージ;
        }

        /// <summary>
        /// Mono の OpenFileDialog のファイル名欄に path を入れて「開く」を押します。
        /// フォルダの読込スレッドが終わる前に閉じると Mono が落ちるので、一覧が出るまで待ちます。
        /// </summary>
        public static void ファイルを選ぶ(Form dlg, string path)
        {
            // The dialog form keeps its FileDialog in a field named owner, and the view, name box
            // and open button are private fields of that FileDialog.
            FileDialog fd = 項目<FileDialog>(dlg, "owner");
            Func<string, object> field = n => typeof(FileDialog).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fd);
            ListView view = (ListView)field("mwfFileView");
            // Waits at most 250 × 20 ms, about 5 seconds, pumping messages, then goes on even if
            // the list is still empty.
            for (int i = 0; i < 250 && view.Items.Count == 0; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            ((ComboBox)field("fileNameComboBox")).Text = path;
            ((Button)field("openSaveButton")).PerformClick();
        }

        /// <summary>
        /// フォームの非公開フィールド（コントロール）を返します。
        /// </summary>
        public static T 項目<T>(object form, string name)
        {
            // Public fields are found too; a missing field name leaves GetField with null, so the
            // call fails instead of returning a default.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// フォームのイベントハンドラー（method）を呼び出します。
        /// </summary>
        public static void 押す(object form, string method)
        {
            // The form itself is passed as sender; an exception inside the handler comes back
            // wrapped in TargetInvocationException.
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
        }
    }

    /// <summary>
    /// Web API の代役サーバー（stubs/StandinServer）をテスト用データで起動します。ポートは設定 BCart.URL のものです。
    /// </summary>
    public class サーバー : IDisposable
    {
        readonly Process proc;

        public string データファイル { get; private set; }

        public サーバー() : this(null) { }

        /// <summary>
        /// 準備 でデータを書き換えてから起動します。
        /// </summary>
        public サーバー(Action<JObject> 準備)
        {
            // Each instance writes its own data file, so tests never share server state.
            データファイル = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N") + ".json");
            JObject data = JObject.Parse(File.ReadAllText(Path.Combine(環境.Bin, "standin-data.json")));
            if (準備 != null) 準備(data);
            File.WriteAllText(データファイル, data.ToString());
            // The port comes from the same setting the add-in uses, so the code under test reaches
            // this process.
            int port = new Uri(System.Configuration.ConfigurationManager.AppSettings["BCart.URL"]).Port;
            var psi = new ProcessStartInfo("mono", "StandinServer.exe --port " + port + " --data \"" + データファイル + "\"")
            {
                WorkingDirectory = 環境.Bin, UseShellExecute = false, RedirectStandardOutput = true
            };
            proc = Process.Start(psi);
            string line;
            // Blocks until the server prints a line starting with listening; a null line means the
            // process ended first.
            while ((line = proc.StandardOutput.ReadLine()) != null && !line.StartsWith("listening")) { }
            if (line == null) throw new Exception("StandinServer が起動しませんでした（ポート " + port + "）。");
            // The rest of the output is drained in the background so a full pipe cannot stall the
            // server.
            new System.Threading.Thread(() => proc.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        /// <summary>
        /// サーバーのデータファイルの現在の内容
        /// </summary>
        public JObject データ()
        {
            // The file is read again on every call, so it shows the server's latest writes.
            return JObject.Parse(File.ReadAllText(データファイル));
        }

        public void Dispose()
        {
            // Errors from Kill, such as a process that has already exited, are ignored so the data
            // file is still deleted.
            try { proc.Kill(); proc.WaitForExit(5000); } catch { }
            File.Delete(データファイル);
        }
    }
}
