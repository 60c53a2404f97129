// Excel（VSTO アドインを読み込むホスト）の代わりのプログラムの入口。
// ECAddin.dll.config を構成ファイルに、出力フォルダーを現在のフォルダーにして ECAddin を起動する（VSTO と Excel がするように）。
using System;
using System.IO;
using System.Reflection;
using ECAddin;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public static class Program
    {
        /// <summary>
        /// ECAddin.dll.config を構成ファイルにした AppDomain で本体を動かす
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            if (AppDomain.CurrentDomain.IsDefaultAppDomain())
            {
                AppDomainSetup setup = new AppDomainSetup();
                setup.ApplicationBase = dir;
                setup.ConfigurationFile = Path.Combine(dir, "ECAddin.dll.config");
                AppDomain domain = AppDomain.CreateDomain("ECAddin", null, setup);
                return domain.ExecuteAssembly(Assembly.GetExecutingAssembly().Location, args);
            }

            Environment.CurrentDirectory = dir;
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
            System.Windows.Forms.Application.ThreadException += (s, e) => HostForm.ShowError(e.Exception);
            HostForm form = new HostForm(new Excel.Application(), args.Length > 0 ? args[0] : null);
            System.Windows.Forms.Application.Run(form);
            return 0;
        }

        /// <summary>
        /// Globals を設定して RibbonEC を作り、Load を起こす（窓なしでテストからも使う）
        /// </summary>
        public static RibbonEC Start(Excel.Application app)
        {
            構成システム保持();
            // Here Globals and the ribbon collection are filled by hand, and the ribbon's Load is
            // raised directly, whereas VSTO fills them itself when Excel loads the add-in.
            Globals.ThisAddIn = new ThisAddIn();
            Globals.ThisAddIn.Application = app;
            Globals.Factory = new Microsoft.Office.Tools.Excel.ApplicationFactory();
            RibbonEC ribbon = new RibbonEC();
            Globals.Ribbons = new ThisRibbonCollection();
            Globals.Ribbons.Add(ribbon);
            ribbon.PerformLoad();
            return ribbon;
        }

        /// <summary>
        /// Mono では System.Web の初期化（HttpUtility の初回使用）が ConfigurationManager の構成システムを Web 用に差し替え、
        /// 既定でない AppDomain では以後 appSettings（BCart.URL、db.* など）が読めなくなる。先に初期化させて元の構成システムに戻す。
        /// </summary>
        static void 構成システム保持()
        {
            FieldInfo f = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            Type web = Type.GetType("System.Web.HttpRuntime, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
            if (f == null || web == null) return;
            object sys = f.GetValue(null);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(web.TypeHandle);
            f.SetValue(null, sys);
        }
    }
}
