/*
 * Drives an Excel ribbon that switches between EC sites, shows the matching store and settings
 * buttons, and opens per-site forms for order download, shipping-number return and stock update on
 * the active sheet. At load it probes the add-in's base directory for optional plugin DLLs; the
 * loaded assemblies decide which ribbon groups appear and are handed on to forms and log helpers.
 * The chosen site lives in ECTypeNo, set by the menu buttons or the DefaultSite setting and
 * applied to the controls by ShowGroup, which writes the choice back to configuration. Handlers
 * read the store code from the store button's label, and the stock and Amazon shipping handlers
 * first let 作業ヘッダ追加 write missing title cells, opening their form only when none were missing.
 * getExcelObject fills the sheet fields, and ProcLog relies on the proclog sheet it sets.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools;
using System.Net.Http;
using interfaceMgr;
using System.Linq;
using System.Configuration;
using System.Deployment.Application;
using System.Reflection;
using ECAddin.DORDAVIO.Control;

using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

using System.Diagnostics;
using ECAddin.OBIC.Control;

namespace ECAddin
{
    public partial class RibbonEC
    {
        /// <summary>
        /// バージョン番号
        /// </summary>
        private string version = "";

        /// <summary>
        /// アドインライブラリの格納されている場所を検出して格納するための属性値
        /// </summary>
        public Assembly plugindynamicLog { get; set; }

        /// <summary>
        /// アドインライブラリの格納されている場所を検出して格納するための属性値
        /// </summary>
        public Assembly plugindynamicCaldanorCnvObic { get; set; }

        /// <summary>
        /// アドインライブラリの格納されている場所を検出して格納するための属性値
        /// </summary>
        public Assembly plugindynamicCSV { get; set; }

        /// <summary>
        /// アドインライブラリの格納されている場所を検出して格納するための属性値
        /// </summary>
        public Assembly plugindynamicBCartLogistics { get; set; }

        /// <summary>
        /// アドインライブラリの格納されている場所を検出して格納するための属性値
        /// </summary>
        public Assembly plugindynamicTMS受注BCT { get; set; }

        /// <summary>
        /// One shipping-return state object is shared by every BCart return form opened from this
        /// ribbon, so its order, detail and unshipped lists persist between clicks; only the
        /// ECTypeNo setter empties them.
        /// </summary>
        private BCart.Control.配送番号返却 clsBCT配送番号返却 = new BCart.Control.配送番号返却();


        /// <summary>
        /// 表示に使用するProcLog出力情報
        /// </summary>
        private int rowproc = 0;

        /// <summary>
        /// どのサイトのストアを操作するのか対象ストアを特定属性
        /// </summary>
        public string storecode { get; set; }

        /// <summary>
        /// ECのタイプ。当該ECAddin.にて何のプラットフォームの制御をするのか対象プラットフォームを判別
        /// 注意：対象とするエクセルを開いたタイミングで初期化されるため、エクセル一つを選んで作業している限り、プラットフォームは変更されない為、データ破損のリスクが低減する。
        /// </summary>
        private int ECTypeNo
        {
            get
            {
                return ectypeint;
            }
            // Every assignment clears the three lists in clsBCT配送番号返却, even when the same site is
            // set again, so order data gathered under one site is not handed to a form opened
            // under another. ShowGroup assigns the value a second time, so a menu click clears the
            // lists twice, which has no further effect.
            set
            {
                ectypeint = value;
                // 対象ＥＣ変わったら前の情報は削除する。
                this.clsBCT配送番号返却.受注.Clear();
                this.clsBCT配送番号返却.受注明細.Clear();
                this.clsBCT配送番号返却.未配送リスト.Clear();
            }
        }

        /// <summary>
        /// ECのタイプ。当該ECAddin.にて何のプラットフォームの制御をするのか対象プラットフォームを判別
        /// </summary>
        private int ectypeint = 0;
        /// <summary>
        /// Excelアプリケーションの格納先
        /// </summary>
        private Excel.Application xlApp;
        /// <summary>
        /// Excelワークブックの格納先
        /// </summary>
        private Excel.Workbook xlWBook;
        /// <summary>
        /// Excel作業用シートの格納先
        /// </summary>
        private Excel.Worksheet xlWSA;
        /// <summary>
        /// 参照用Excelシートの格納先シート
        /// </summary>
        private Excel.Worksheet xlSht1;
        /// <summary>
        /// どのくらい処理をしたかの履歴を確認したい場合に利用してください。
        /// </summary>
        private Excel.Worksheet xlSht2;

        /// <summary>
        /// 受注情報格納用のシートの格納先
        /// </summary>
        private Excel.Worksheet xlSht3;

        /// <summary>
        /// アドイン起動時のメインロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RibbonEC_Load(object sender, RibbonUIEventArgs e)
        {
            string errinfo = "";

            // 起動時のバージョン
            plugindynamicLog = null;
            // All five plugin properties are reset before probing, so after the checks below a
            // null value means the DLL was absent or failed to load.
            plugindynamicCaldanorCnvObic = null;
            plugindynamicCSV = null;
            plugindynamicBCartLogistics = null;
            plugindynamicTMS受注BCT = null;
            // Each check sets its property only when the DLL file exists beside the add-in and
            // loads without an exception; any exception is swallowed and the property stays null.
            this.PluginCheck_dynamicLOG(); // アドインライブラリの格納先をチェック
            this.PluginCheck_dynamicCaldanorCnvObic(); // アドインライブラリの格納先をチェック
            this.PluginCheck_dynamicCSV(); // アドインライブラリの格納先をチェック
            this.PluginCheck_dynamicBCartLogistics(); // アドインライブラリの格納先をチェック
            this.PluginCheck_dynamicTMS受注BCT(); // アドインライブラリの格納先をチェック

            // The log group is shown only when the log plugin loaded, since its single button
            // passes that assembly to LogCtrl to open the log folder.
            this.groupログ.Visible = false;
            if (plugindynamicLog != null)
            {
                this.groupログ.Visible = true;
            }
            // The OBIC group starts hidden here; only the BCart case of ShowGroup can reveal it,
            // and only when both conversion plugins loaded and the cnvobic setting is ON.
            this.groupBCartCnvObic.Visible = false;

            // The start message reports the OBIC conversion, CSV and BCart logistics assemblies as
            // add-ins No01, No02 and No03 in that order; the log and TMS assemblies are not
            // listed.
            string startInfo = "ECアドインが起動しました。";
            if (plugindynamicCaldanorCnvObic != null)
            {
                startInfo = startInfo + "(アドインNo01はインストールされています。)";
            }
            else
            {
                startInfo = startInfo + "(アドインNo01はインストールされていません。)";
            }
            if (plugindynamicCSV != null)
            {
                startInfo = startInfo + "(アドインNo02はインストールされています。)";
            }
            else
            {
                startInfo = startInfo + "(アドインNo02はインストールされていません。)";
            }
            if (plugindynamicBCartLogistics != null)
            {
                startInfo = startInfo + "(アドインNo03はインストールされています。)";
            }
            else
            {
                startInfo = startInfo + "(アドインNo03はインストールされていません。)";
            }

            // どのモールを起動時に利用するのかモール特定
            switch (ConfigurationManager.AppSettings["DefaultSite"])
            {
                // アマゾン単独起動時
                case "AMZ":
                    // DefaultSite holds the code ShowGroup last wrote, so the ribbon reopens on
                    // the previous site. A missing key reads as null and, like any other unmatched
                    // value, hits no case, leaving ECTypeNo at 0, every site icon hidden and the
                    // store button on its designer caption.
                    ECTypeNo = (int)ECType.Amazon;
                    ShowGroup(ECTypeNo);
                    break;
                // ヤフー単独起動時
                case "YHO":
                    ECTypeNo = (int)ECType.Yahoo;
                    ShowGroup(ECTypeNo);
                    break;
                case "RMS":
                    ECTypeNo = (int)ECType.Rakuten;
                    ShowGroup(ECTypeNo);
                    break;
                case "BCT":
                    ECTypeNo = (int)ECType.BCart;
                    ShowGroup(ECTypeNo);
                    break;
            }
            if(ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;
                version = ad.CurrentVersion.ToString() ?? "";
            }
            else
            {
                version = "0.0.0.0";
            }

            // The version replaces the site group's designer caption, e.g. ver.1.2.3.4, and is
            // prefixed with a colon to the start message handed to the log helper.
            groupMenu.Label = "ver." + version;
            LogCtrl.出力(plugindynamicLog, version + ":" + startInfo, out errinfo);
        }
        /// <summary>
        /// 処理ログクラスによる処理履歴情報のログ出力も行いたい方は次のおまじないを処理ログ情報にメソッドに追加してください。
        /// </summary>
        /// <param name="message"></param>
        private void ProcLog(string message)
        {
            string errinfo = "";

            // The message goes to the log helper with a *** prefix. Only when the helper reports
            // error text through errinfo is a row written to the proclog sheet, so xlSht2 must
            // have been set by getExcelObject before that happens.
            LogCtrl.出力(plugindynamicLog, "*** " + message, out errinfo);
            if (errinfo != "")
            {
                // Excel
                rowproc++;
                // rowproc starts at 0 and is raised before each write, so the first entry lands in
                // row 1, the next in row 2, and so on; the counter lives on the ribbon, not on the
                // sheet, and keeps counting when the active workbook changes.
                xlSht2.Range["A" + rowproc.ToString()].Value2 = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                xlSht2.Range["B" + rowproc.ToString()].Value2 = errinfo;
            }

        }

        /// <summary>
        /// Excelの処理に必要なオブジェクトを揃えるために利用します。
        /// </summary>
        private void getExcelObject()
        {
            // The outer catch swallows any failure, leaving whatever fields were set up to that
            // point and the others null, so callers must cope with missing sheets.
            try
            {
                // xlApp, xlWBook, xlSht1 and xlSht2 are cleared first so sheets from a previously
                // active workbook do not survive a failed lookup in the current one.
                xlApp = null;
                xlWBook = null;
                xlSht1 = null;
                xlSht2 = null;

                xlApp = Globals.ThisAddIn.Application;
                xlWBook = xlApp.ActiveWorkbook;

                // The active sheet is captured before any sheet is added, because adding a sheet
                // changes which sheet is active.
                this.xlWSA = xlWBook.ActiveSheet;
                // 参照シート
                try
                {
                    // Worksheets is 1-based, so index 1 is the first sheet; if the indexer throws,
                    // a new sheet is added and used as the reference sheet instead.
                    this.xlSht1 = xlWBook.Worksheets[1];
                }
                catch
                {
                    this.xlSht1 = xlWBook.Worksheets.Add();
                }

                // 処理ログシート "proclog"
                try
                {
                    // Looking up a worksheet by a name that does not exist throws, which is what
                    // routes a workbook without a proclog sheet into the catch that creates one
                    // under that name.
                    this.xlSht2 = xlWBook.Worksheets["proclog"];
                }
                catch
                {
                    // Worksheets.Add activates the new sheet, which is why xlWSA was taken
                    // beforehand and is selected again at the end of the try block.
                    this.xlSht2 = xlWBook.Worksheets.Add();
                    xlSht2.Name = "proclog";
                }
                try
                {
                    // The third sheet when the workbook has at least three; otherwise the
                    // exception leaves xlSht3 null rather than adding a sheet.
                    this.xlSht3 = xlWBook.Worksheets[3];
                }
                catch
                {
                    this.xlSht3 = null;
                }

                // Reselecting the captured sheet undoes the activation caused by any sheet added
                // above, so the user stays on the sheet they were working on.
                xlWSA.Select();
            }
            catch
            {
            }
        }

        // 動的読込み
        private T CreateInstance<T>(string filepath) where T : class
        {
            // Loads the assembly at filepath and instantiates the first public, non-abstract class
            // that implements an interface whose full name equals T's full name, returning it cast
            // to T, or null when the created object is not a T.
            Assembly instance = null;
            string t = string.Empty;
            //ファイルから構造情報を取得し、アセンブリを返す為のクラスの作成
            string interfaceName = typeof(T).FullName;
            //アセンブリを新規作成する

            instance = Assembly.LoadFrom(filepath);
            if (instance == null)
            {
                return null;
            }
            else
            {
                // Types are scanned in the order the assembly reports them and the loop stops at
                // the first match, so if several classes implement the interface only one is
                // created.
                foreach (Type type in instance.GetTypes())
                {
                    //公開された具象クラスで、指定のインターフェイスを実装しているものを特定
                    if (type.IsClass && type.IsPublic && !type.IsAbstract && type.GetInterface(interfaceName) != null)
                    {
                        // The full type name is what Assembly.CreateInstance expects; when no
                        // class matches, t is still the empty string set at the top.
                        t = type.FullName;
                        break;
                    }
                }
                //instanceに格納されているクラスを作成する
                return instance.CreateInstance(t) as T;
            }
        }

        /// <summary>
        /// 動的読み込みの対象モジュールがあるかチェック
        /// アドインライブラリの格納されている場所を検出するためのメソッドです。
        /// </summary>
        private void PluginCheck_dynamicLOG()
        {
            // dll格納先…どこにコピーされるかわからないので念の為）
            string PluginDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dynamicLog.dll");
            // File.Exists is checked first so an absent log DLL simply leaves plugindynamicLog
            // null; a file that exists but cannot be loaded is caught below and also leaves it
            // null.
            try
            {
                if (System.IO.File.Exists(PluginDir))
                {
                    plugindynamicLog = Assembly.LoadFrom(PluginDir);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 動的読み込みの対象モジュールがあるかチェック
        /// アドインライブラリの格納されている場所を検出するためのメソッドです。
        /// </summary>
        private void PluginCheck_dynamicCaldanorCnvObic()
        {
            // dll格納先…どこにコピーされるかわからないので念の為）
            string PluginDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dynamicCaldanorCnvObic.dll");
            // Same probe for the OBIC conversion DLL; ShowGroup needs this assembly together with
            // the CSV one before the OBIC group can appear, and both mapping actions receive it.
            try
            {
                if (System.IO.File.Exists(PluginDir))
                {
                    plugindynamicCaldanorCnvObic = Assembly.LoadFrom(PluginDir);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 動的読み込みの対象モジュールがあるかチェック
        /// アドインライブラリの格納されている場所を検出するためのメソッドです。
        /// </summary>
        private void PluginCheck_dynamicCSV()
        {
            // dll格納先…どこにコピーされるかわからないので念の為）
            string PluginDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dynamicCSV.dll");
            // The CSV assembly is the second precondition for the OBIC group and is passed to
            // Convert.実行 along with the conversion assembly.
            try
            {
                if (System.IO.File.Exists(PluginDir))
                {
                    plugindynamicCSV = Assembly.LoadFrom(PluginDir);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 動的読み込みの対象モジュールがあるかチェック
        /// アドインライブラリの格納されている場所を検出するためのメソッドです。
        /// </summary>
        private void PluginCheck_dynamicBCartLogistics()
        {
            // dll格納先…どこにコピーされるかわからないので念の為）
            string PluginDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dynamicBCartLogistics.dll");
            // This assembly enables the shipping-number return button in the BCart case of
            // ShowGroup and is handed to the BCart return form.
            try
            {
                if (System.IO.File.Exists(PluginDir))
                {
                    plugindynamicBCartLogistics = Assembly.LoadFrom(PluginDir);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 動的読み込みの対象モジュールがあるかチェック
        /// アドインライブラリの格納されている場所を検出するためのメソッドです。
        /// </summary>
        private void PluginCheck_dynamicTMS受注BCT()
        {
            // dll格納先…どこにコピーされるかわからないので念の為）
            string PluginDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dynamicTMS受注BCT.dll");
            // No control's visibility depends on this assembly; it is passed to the BCart download
            // and stock forms whether it loaded or is null.
            try
            {
                if (System.IO.File.Exists(PluginDir))
                {
                    plugindynamicTMS受注BCT = Assembly.LoadFrom(PluginDir);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// ストア選択ボタンが押された場合、指定したECサイトのストア一覧を表示する画面を表示する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonストア選択_Click(object sender, RibbonControlEventArgs e)
        {
            // getExcelObject runs before ProcLog because ProcLog may write to the proclog sheet
            // that getExcelObject locates or creates.
            getExcelObject();

            xlWSA.Select();

            ProcLog("ストア選択をクリックしました。");

            // The form receives the ribbon store button itself, the active sheet and the current
            // site number. It is shown modeless, so the log line after it runs at once and records
            // label選択中, which holds the site name set by ShowGroup rather than the store the user
            // then picks.
            DORDAVIO.View.対象ストア選択 frm対象ストア選択 = new DORDAVIO.View.対象ストア選択(this.buttonストア選択
                , this.xlWSA
                , ECTypeNo);
            frm対象ストア選択.Show();
            ProcLog("ストア選択により、" + this.label選択中.Label + "が選択されました。");
        }

        /// <summary>
        /// ログ出力アドインが存在する場合、そのアドインを介してログを出力します。
        /// </summary>
        private void LOG(string filename, string msg)
        {

            // Without the log plugin the method returns silently, writing nothing and raising no
            // error.
            if (plugindynamicLog == null)
            {
                return; // 出力対象アドインは存在しない。
            }
            try
            {
                //プロジェクトに含まれているクラスを取得
                foreach (Type type in plugindynamicLog.GetTypes())
                {
                    // Every non-interface type in the plugin assignable to interfaceLog is created
                    // with its parameterless constructor and given the message, so two
                    // implementing classes would each write it once.
                    if (type.IsInterface || !typeof(interfaceMgr.interfaceLog).IsAssignableFrom(type))
                    {
                        //インターフェイスと、interfaceLog を実装していないクラスは対象外
                        continue;
                    }

                    //クラスオブジェクトにキャストできるインターフェイスの場合に返却処理。
                    //クラスオブジェクトにキャストできないインターフェイスの場合はnullを返却する
                    interfaceMgr.interfaceLog fi = System.Activator.CreateInstance(type) as interfaceMgr.interfaceLog; //インスタンス作成

                    if (fi != null)
                    {
                        // 出力処理
                        fi.OutputPrintLog(filename, "log", msg, false);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as a type with no parameterless constructor, ends the loop
                // for the remaining types and is only shown in a message box.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Yahoo!ボタンが押された場合の制御です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonYahoo_Click(object sender, RibbonControlEventArgs e)
        {
            // The site menu buttons only set the site number and let ShowGroup rebuild the ribbon
            // state for that site.
            ECTypeNo = (int)ECType.Yahoo;
            ShowGroup(ECTypeNo);
        }

        /// <summary>
        /// アマゾンボタンが押された場合の制御です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAmazon_Click(object sender, RibbonControlEventArgs e)
        {
            ECTypeNo = (int)ECType.Amazon;
            ShowGroup(ECTypeNo);
        }
        /// <summary>
        /// 楽天ボタンが押された場合の制御です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRakuten_Click(object sender, RibbonControlEventArgs e)
        {
            ECTypeNo = (int)ECType.Rakuten;
            ShowGroup(ECTypeNo);
        }
        /// <summary>
        /// ビーカートボタンが押された場合の制御です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBCart_Click(object sender, RibbonControlEventArgs e)
        {
            ECTypeNo = (int)ECType.BCart;
            ShowGroup(ECTypeNo);
        }

        /// <summary>
        /// フードライブボタンが押された場合の制御です。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFoodLive_Click(object sender, RibbonControlEventArgs e)
        {
            // The FoodLive menu button is hidden in the designer, so this handler runs only after
            // its Visible flag is set to true.
            ECTypeNo = (int)ECType.FoodLive;
            ShowGroup(ECTypeNo);
        }

        /// <summary>
        /// ボタン表示を切り替えた時の制御メソッド
        /// </summary>
        /// <param name="ectype"></param>
        private void ShowGroup(int ectype)
        {
            // Every site icon is hidden first so that exactly one icon, or none for an unmatched
            // number, is visible after the switch.
            this.buttonICONYahoo.Visible = false;
            this.buttonICONAmazon.Visible = false;
            this.buttonICONRakuten.Visible = false;
            this.buttonICONBCart.Visible = false;
            this.buttonICONFoodlive.Visible = false;

            // This assignment goes through the ECTypeNo setter again, emptying the shared
            // shipping-return lists.
            ECTypeNo = ectype;
            // Download and stock buttons are always re-enabled, while the shipping-return button
            // and the OBIC group are turned off here and can be turned back on only by the BCart
            // case below.
            this.buttonデータ取得.Enabled = true;
            this.button在庫更新.Enabled = true;

            this.button配送番号返却.Visible = false;
            this.button配送番号返却.Enabled = false;
            this.groupBCartCnvObic.Visible = false;

            // Clearing the label lets the final check fall back to the ストア選択 placeholder when the
            // stored store name is empty or the number matches no case.
            this.buttonストア選択.Label = "";

            switch (ectype)
            {
                case (int)ECType.Yahoo:
                    this.buttonICONYahoo.Visible = true;
                    this.label選択中.Label = "Yahoo!";
                    // The last store chosen for the site is read from configuration under a
                    // per-site key; writing DefaultSite here is what lets RibbonEC_Load reopen
                    // this site at the next start.
                    this.buttonストア選択.Label = AppConfCtrl.GetAppConfig("LastSelectedStoreYahoo");
                    // 前回選択したプラットフォーム等の情報を格納 
                    AppConfCtrl.SetAppConfig("DefaultSite", "YHO");
                    break;

                case (int)ECType.Amazon:
                    this.buttonICONAmazon.Visible = true;
                    this.label選択中.Label = "Amazon";
                    this.buttonストア選択.Label = AppConfCtrl.GetAppConfig("LastSelectedStoreAmazon");
                    // 前回選択したプラットフォーム等の情報を格納 
                    AppConfCtrl.SetAppConfig("DefaultSite", "AMZ");
                    break;
                case (int)ECType.Rakuten:
                    this.buttonICONRakuten.Visible = true;
                    this.label選択中.Label = "楽天";
                    this.buttonストア選択.Label = AppConfCtrl.GetAppConfig("LastSelectedStoreRauten");
                    // 前回選択したプラットフォーム等の情報を格納 
                    AppConfCtrl.SetAppConfig("DefaultSite", "RMS");
                    break;
                case (int)ECType.BCart:
                    this.buttonICONBCart.Visible = true;
                    this.label選択中.Label = "Bカート";
                    this.buttonストア選択.Label = AppConfCtrl.GetAppConfig("LastSelectedStoreBCart");
                    AppConfCtrl.SetAppConfig("DefaultSite", "BCT");
                    // The OBIC group needs both conversion plugins and the cnvobic app setting
                    // equal to ON; a missing setting reads as null and keeps the group hidden.
                    if (plugindynamicCaldanorCnvObic != null && plugindynamicCSV != null && ConfigurationManager.AppSettings["cnvobic"] == "ON")
                    {
                        this.groupBCartCnvObic.Visible = true; // OBIC変換ボタンがあるグループを表示
                    }
                    // Without the logistics plugin the shipping-return button stays hidden and
                    // disabled from the reset above, so BCart then offers only download and stock
                    // update.
                    if (plugindynamicBCartLogistics != null)
                    {
                        this.button配送番号返却.Visible = true;
                        this.button配送番号返却.Enabled = true;
                    }
                    break;
                case (int)ECType.FoodLive:
                    this.buttonICONFoodlive.Visible = true;
                    this.label選択中.Label = "フードライブ";
                    // FoodLive writes no DefaultSite, so the stored value keeps the previous site
                    // and that site, not FoodLive, is restored at the next start.
                    this.buttonストア選択.Label = AppConfCtrl.GetAppConfig("LastSelectedStoreFoodLive");
                    break;
            }
            // The placeholder text doubles as the no-store marker: the action handlers turn a
            // label equal to ストア選択 into an empty store code.
            if (this.buttonストア選択.Label == "")
            {
                this.buttonストア選択.Label = "ストア選択";
            }
        }




        /// <summary>
        /// ログフォルダを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLogフォルダ_Click(object sender, RibbonControlEventArgs e)
        {
            string errinfo = "";
            // Any error text from opening the log folder lands in errinfo and is not used further.
            LogCtrl.フォルダを開く(plugindynamicLog, out errinfo);
        }

        /// <summary>
        /// データ取得数ボタンが押された場合の画面表示処理です。
        /// 選択しているECのタイプに応じたデータ取得画面を表示します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonデータ取得_Click(object sender, RibbonControlEventArgs e)
        {
            // This local storecode shadows the storecode property. It takes the store button's
            // label unless that label is the placeholder, e.g. a label of shopA gives shopA, while
            // ストア選択 gives an empty string that still reaches the form.
            string storecode = "";
            // ボタンのラベル名称が初期化されていない場合
            if (buttonストア選択.Label != "ストア選択")
            {
                storecode = buttonストア選択.Label;
            }

            ProcLog("データ取得をクリックしました。（" + storecode + "）");
            // The third argument 1 puts each site form into download mode; the same forms receive
            // 2 from the shipping-return handler and 3 from the stock handler. The forms are
            // modal, so the ribbon waits until they close.
            switch (ECTypeNo)
            {
                case (int)ECType.Yahoo:
                    Yahoo.View.対象ストア選択 frm対象ストアY1 = new Yahoo.View.対象ストア選択(this.groupInfo
                        , this.GetActiveSheet()
                        , 1
                        , storecode);
                    frm対象ストアY1.ShowDialog();
                    break;

                case (int)ECType.Amazon:
                    Amazon.View.対象ストア選択 frm対象ストアA1 = new Amazon.View.対象ストア選択(this.groupInfo
                        , this.GetActiveSheet()
                        , 1
                        , storecode);
                    frm対象ストアA1.ShowDialog();
                    break;
                case (int)ECType.Rakuten:
                    Rakuten.View.対象ストア選択 frm対象ストア選択楽天 = new Rakuten.View.対象ストア選択(this.groupInfo
                        , this.GetActiveSheet()
                        , 1
                        , storecode);
                    frm対象ストア選択楽天.ShowDialog();
                    break;
                case (int)ECType.BCart:

                    // Only the BCart form also receives the TMS assembly, which is null when that
                    // DLL was not found.
                    BCart.View.対象ストア選択 frm対象ストア選択B = new BCart.View.対象ストア選択(this.groupInfo
                        , this.GetActiveSheet()
                        , 1
                        , storecode
                        , plugindynamicTMS受注BCT);
                    frm対象ストア選択B.ShowDialog();
                    break;
                // FoodLive has no download form, and a site number of 0 from an unmatched
                // DefaultSite matches no case, so both do nothing after the log line.
                case (int)ECType.FoodLive:
                    break;
            }
        }

        /// <summary>
        /// 配送番号返却ボタンが押された際の処理
        /// 選択しているECのタイプによって中の処理を行う。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button配送番号返却_Click(object sender, RibbonControlEventArgs e)
        {
            string storecode = "";
            // ボタンのラベル名称が初期化されていない場合
            if (buttonストア選択.Label != "ストア選択")
            {
                storecode = buttonストア選択.Label;
            }

            ProcLog("配送番号返却をクリックしました。（" + storecode + "）");
            // With no store chosen the click only writes the log line above; no sheet is touched
            // and no form opens.
            if (storecode != "")
            {
                getExcelObject();

                switch (ECTypeNo)
                {
                    case (int)ECType.Yahoo:
                        MessageBox.Show("この機能は未実装です。", "未リリース", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case (int)ECType.Amazon:
                        // 作業ヘッダ追加 returns true when it had to add titles, so on a sheet still
                        // lacking any of the five Amazon titles the click only writes them and
                        // explains; the warning and the mode-2 form follow only when all titles
                        // were already present.
                        if (this.作業ヘッダ追加((int)ECType.Amazon,2) == false)
                        {
                            MessageBox.Show("同一配送番号を繰り返し返却処理を実施しないようにご注意ください。\r\n状態がUnshipedであるものだけ処理するようにしてください。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            Amazon.View.対象ストア選択 frm対象ストア選択A = new Amazon.View.対象ストア選択(this.groupInfo
                                , this.GetActiveSheet()
                                , 2
                                , storecode);
                            frm対象ストア選択A.ShowDialog();
                        }

                        break;
                    case (int)ECType.Rakuten:
                        MessageBox.Show("この機能は未実装です。", "未リリース", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case (int)ECType.BCart:
                        // The data sheet is reselected before reading so the active cell taken
                        // below belongs to it.
                        this.xlWSA.Select();

                        // Appending an empty string turns a null cell into an empty string; an
                        // empty A1 is read as no returned data pasted onto the sheet, so the user
                        // is told where to paste it and the case ends without opening a form.
                        string topCellData1 = xlWSA.Range["A1"].Value2 + "";
                        if(topCellData1 == "")
                        {
                            MessageBox.Show("倉庫からの返却情報をExcelにて開いてください。（１行目はタイトル行）A列からデータを展開してください。", "データを展開してください。", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            ProcLog("１行目はタイトル行が、空白だったため対象シートには何もデータが展開されていないものと判断しました。処理は実行されません。");
                            break;
                        }
                        // Row number of the active cell at click time, passed to the form together
                        // with the data sheet.
                        int row0 = this.xlWSA.Application.ActiveCell.Row;

                        // The shared clsBCT配送番号返却 and both plugin assemblies go to a modeless
                        // form, so the ribbon stays usable while it is open, and a site change in
                        // the meantime empties the lists of the object that form received.
                        BCart.View.配送番号返却 frm配送番号返却 = new BCart.View.配送番号返却(clsBCT配送番号返却, plugindynamicBCartLogistics, plugindynamicLog, xlWSA, row0, storecode);
                        frm配送番号返却.Show();
                        break;
                    case (int)ECType.FoodLive:
                        // 作業ヘッダ追加 has no FoodLive titles for proctype 2, so this call changes
                        // nothing, shows no message and returns false, which is ignored here.
                        作業ヘッダ追加((int)ECType.FoodLive,2);

                        break;
                }
            }
        }

        /// <summary>
        /// 在庫連携制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button在庫更新_Click(object sender, RibbonControlEventArgs e)
        {
            string storecode = "";
            // ボタンのラベル名称が初期化されていない場合
            if (buttonストア選択.Label != "ストア選択")
            {
                storecode = buttonストア選択.Label;
            }

            ProcLog("在庫更新をクリックしました。（" + storecode + "）");
            // Unlike shipping return, stock update runs even without a chosen store, passing an
            // empty store code. Each site first gets its stock titles checked, and the mode-3 form
            // opens only when none had to be added, so on a bare sheet the first click writes
            // titles and the second opens the form.
            switch (ECTypeNo)
            {
                case (int)ECType.Yahoo:
                    if (this.作業ヘッダ追加((int)ECType.Yahoo,3) == false)
                    {
                        Yahoo.View.対象ストア選択 frm対象ストアY3 = new Yahoo.View.対象ストア選択(this.groupInfo, this.GetActiveSheet(),3, storecode);
                        frm対象ストアY3.ShowDialog();
                    }
                    

                    break;

                case (int)ECType.Amazon:
                    if (this.作業ヘッダ追加((int)ECType.Amazon, 3) == false)
                    {
                        Amazon.View.対象ストア選択 frm対象ストアA3 = new Amazon.View.対象ストア選択(this.groupInfo, this.GetActiveSheet(),3, storecode);
                        frm対象ストアA3.ShowDialog();
                    }
                        break;
                case (int)ECType.Rakuten:
                    if (this.作業ヘッダ追加((int)ECType.Rakuten, 3) == false)
                    {
                        Rakuten.View.対象ストア選択 frm対象ストア選択楽天3 = new Rakuten.View.対象ストア選択(this.groupInfo, this.GetActiveSheet(),3, storecode);
                        frm対象ストア選択楽天3.ShowDialog();
                    }

                    break;
                case (int)ECType.BCart:

                    // As with download, the BCart stock form also receives the TMS assembly, which
                    // may be null.
                    if (this.作業ヘッダ追加((int)ECType.BCart, 3) == false)
                    {
                        BCart.View.対象ストア選択 frm対象ストア選択B = new BCart.View.対象ストア選択(this.groupInfo
                        , this.GetActiveSheet()
                        , 3
                        , storecode
                        , plugindynamicTMS受注BCT);
                        frm対象ストア選択B.ShowDialog();
                    }
                    break;
                case (int)ECType.FoodLive:
                    // FoodLive, and a site number of 0, do nothing beyond the log line.
                    break;
            }
        }

        /// <summary>
        /// ヤフョー！ICONボタンが押された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonICONYahoo_Click(object sender, RibbonControlEventArgs e)
        {
            // Each icon button opens the connection settings for the site it shows; ShowGroup
            // makes only the current site's icon visible.
            Show接続情報((int)ECType.Yahoo);
        }
        /// <summary>
        /// アマゾンICONボタンが押された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonICONAmazon_Click(object sender, RibbonControlEventArgs e)
        {
            Show接続情報((int)ECType.Amazon);
        }
        /// <summary>
        /// 楽天ICONボタンが押された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonICONRakuten_Click(object sender, RibbonControlEventArgs e)
        {
            Show接続情報((int)ECType.Rakuten);
        }
        /// <summary>
        /// ビィカートボタンが押された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonICONBCart_Click(object sender, RibbonControlEventArgs e)
        {
            // Only the BCart icon logs its click before opening the settings dialog; the log line
            // may write to xlSht2, which getExcelObject has to have set earlier.
            ProcLog("Bカートの設定情報画面をクリックしました。");
            Show接続情報((int)ECType.BCart);
        }

        /// <summary>
        /// フードライブICONボタンが押された場合の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonICONFoodlive_Click(object sender, RibbonControlEventArgs e)
        {
            Show接続情報((int)ECType.FoodLive);
        }

        /// <summary>
        /// 連携設定画面の表示制御
        /// </summary>
        /// <param name="ectype"></param>
        private void Show接続情報(int ectype)
        {
            // Each case opens that site's connection settings form modally; a number that matches
            // no case opens nothing.
            switch (ectype)
            {
                case (int)ECType.Yahoo:
                    Yahoo.View.接続情報 frmY1 = new Yahoo.View.接続情報();
                    frmY1.ShowDialog();
                    break;

                case (int)ECType.Amazon:
                    Amazon.View.接続情報 frmA1 = new Amazon.View.接続情報();
                    frmA1.ShowDialog();
                    break;
                case (int)ECType.Rakuten:
                    Rakuten.View.接続情報 frmR1 = new Rakuten.View.接続情報();
                    frmR1.ShowDialog();
                    break;
                case (int)ECType.BCart:
                    BCart.View.接続情報 frmB1 = new BCart.View.接続情報();
                    frmB1.ShowDialog();
                    break;
                case (int)ECType.FoodLive:
                    FoodLive.View.接続情報 frmF1 = new FoodLive.View.接続情報();
                    frmF1.ShowDialog();
                    break;
            }
        }
        /// <summary>
        /// アクティブのシートを取得するメソッド
        /// </summary>
        /// <returns>
        /// Excel.Worksheet オブジェクト
        /// </returns>
        private Excel.Worksheet GetActiveSheet()
        {
            // The active sheet is read fresh from the application on every call, using locals that
            // shadow the xlApp and xlWBook fields, so forms get the sheet active at click time
            // even when getExcelObject was not run first.
            Excel.Application xlApp;
            // Excelワークブック
            Excel.Workbook xlWBook;

            xlApp = Globals.ThisAddIn.Application;
            xlWBook = xlApp.ActiveWorkbook;
            Excel.Worksheet WSA = xlWBook.ActiveSheet;

            return WSA;
        }

        /// <summary>
        /// アクティブシートに各プロセスに対応したアクション時使用するために必要なタイトルを記載
        /// </summary>
        /// <param name="ectype">
        /// 1:Yahoo
        /// 2:Amazon
        /// 3:Rakuten
        /// 4:Bcart
        /// 5:FoodLive
        /// </param>
        /// <param name="proctype">
        /// 1:未使用
        /// 2:配送番号返却
        /// 3:在庫連携
        /// </param>
        /// <returns> シートにタイトルを追加した場合はtrue </returns>
        private bool 作業ヘッダ追加(int ectype, int proctype)
        {
            // The returned flag starts false and becomes true only in the final check, when at
            // least one title was written to the active sheet.
            bool isResult = false;

            Excel.Worksheet xlWSA = this.GetActiveSheet();

            // msg starts as a fixed heading and every missing title appends one line; comparing
            // msg with that heading at the end is what decides the return value.
            string msg = "以下をタイトル設定しました。";
            // proctype 1 writes no titles, so it always returns false without a message.
            if (proctype == 1)//未使用
            {

            }
            // 配送番号返却
            else if(proctype == 2)
            {
                switch (ectype)
                {
                    case (int)ECType.Yahoo:
                        break;
                    case (int)ECType.Amazon:

                        // SearchCOLPosition is called with the title and the numbers 1 and 100; an
                        // empty result is treated as that title being absent from the sheet.
                        string col1 = ExcelCtrl.SearchCOLPosition(xlWSA, "注文番号", 1, 100);
                        string col2 = ExcelCtrl.SearchCOLPosition(xlWSA, "出荷日", 1, 100);
                        string col3 = ExcelCtrl.SearchCOLPosition(xlWSA, "配送番号", 1, 100);
                        string col4 = ExcelCtrl.SearchCOLPosition(xlWSA, "運送会社", 1, 100);
                        string col5 = ExcelCtrl.SearchCOLPosition(xlWSA, "状態", 1, 100);
                        // Only a missing first title inserts a new row 1, pushing existing data
                        // down; the other titles go into the fixed cells B1 to E1 without
                        // inserting. For raw Amazon rows with no titles, all five lookups are
                        // empty, so a row is inserted, A1 to E1 receive the five titles, msg gains
                        // five lines and true is returned.
                        if (col1 == "")
                        {
                            msg = msg + "\r\n(A列)注文番号";
                            xlWSA.Range["1:1"].Insert();
                            xlWSA.Range["A1"].Value2 = "注文番号";
                        }
                        if (col2 == "")
                        {
                            msg = msg + "\r\n(B列)出荷日";
                            xlWSA.Range["B1"].Value2 = "出荷日";
                        }
                        if (col3 == "")
                        {
                            msg = msg + "\r\n(C列)配送番号";
                            xlWSA.Range["C1"].Value2 = "配送番号";
                        }
                        if (col4 == "")
                        {
                            msg = msg + "\r\n(D列)運送会社";
                            xlWSA.Range["D1"].Value2 = "運送会社";
                        }
                        if (col5 == "")
                        {
                            msg = msg + "\r\n(E列)状態";
                            xlWSA.Range["E1"].Value2 = "状態";
                            // The E1 note tells the user that only rows whose value is Unshiped
                            // are sent back.
                            xlWSA.Range["E1"].AddComment("この列の値が「Unshiped」の行が返却対象となります。\r\n管理サイトにてUnshiped状態であることをご確認ください。");
                        }
                        break;
                    case (int)ECType.Rakuten:

                        break;
                    case (int)ECType.BCart:

                        // BCart shipping return needs three titles, with the shipping ID in column
                        // A, the shipping number in B and the status in C.
                        string BCTcol1 = ExcelCtrl.SearchCOLPosition(xlWSA, "Bカート発送ID", 1, 100);
                        string BCTcol2 = ExcelCtrl.SearchCOLPosition(xlWSA, "配送番号", 1, 100);
                        string BCTcol3 = ExcelCtrl.SearchCOLPosition(xlWSA, "発送状況", 1, 100);

                        if (BCTcol1 == "")
                        {
                            msg = msg + "\r\n(A列)配送ID";
                            xlWSA.Range["1:1"].Insert();
                            xlWSA.Range["A1"].Value2 = "配送ID";
                            // AddComment fails when the cell already has a comment, so here and in
                            // the other wrapped calls the error is ignored and the title written
                            // just before stays in place.
                            try
                            {
                                xlWSA.Range["A1"].AddComment("[受注商品情報]-[出荷情報]-Bカートの[発送ID]を指定ください。");
                            }
                            catch
                            {
                            }
                        }
                        if (BCTcol2 == "")
                        {
                            msg = msg + "\r\n(B列)配送番号";
                            xlWSA.Range["B1"].Value2 = "配送番号";
                        }
                        if (BCTcol3 == "")
                        {
                            msg = msg + "\r\n(C列)発送状況";
                            xlWSA.Range["C1"].Value2 = "発送状況";
                            try
                            {
                                // The C1 note lists the three shipping status values the column is
                                // expected to hold.
                                xlWSA.Range["C1"].AddComment("未発送\r\n発送指示\r\n発送済");
                            }
                            catch
                            {
                            }
                        }

                        break;
                    case (int)ECType.FoodLive:

                        break;
                }
            }
            // 在庫連携
            else if (proctype == 3)
            {
                switch (ectype)
                {
                    case (int)ECType.Yahoo:
                        // Yahoo stock update needs only a code title in column A and a stock-count
                        // title in column B.
                        string col1 = ExcelCtrl.SearchCOLPosition(xlWSA, "コード", 1, 100);
                        string col2 = ExcelCtrl.SearchCOLPosition(xlWSA, "在庫数", 1, 100);
                        if (col1 == "")
                        {
                            msg = msg + "\r\n(A列)コード";
                            xlWSA.Range["1:1"].Insert();
                            xlWSA.Range["A1"].Value2 = "コード";
                        }
                        if (col2 == "")
                        {
                            msg = msg + "\r\n(B列)在庫数";
                            xlWSA.Range["B1"].Value2 = "在庫数";
                        }

                        break;

                    case (int)ECType.Amazon:
                        // Amazon stock update adds a third title for shipping lead days in column
                        // C.
                        string col3 = ExcelCtrl.SearchCOLPosition(xlWSA, "コード", 1, 100);
                        string col4 = ExcelCtrl.SearchCOLPosition(xlWSA, "在庫数", 1, 100);
                        string col5 = ExcelCtrl.SearchCOLPosition(xlWSA, "出荷作業日数", 1, 100);
                        if (col3 == "")
                        {
                            msg = msg + "\r\n(A列)コード";
                            xlWSA.Range["1:1"].Insert();
                            xlWSA.Range["A1"].Value2 = "コード";
                        }
                        if (col4 == "")
                        {
                            msg = msg + "\r\n(B列)在庫数";
                            xlWSA.Range["B1"].Value2 = "在庫数";
                        }
                        if (col5 == "")
                        {
                            msg = msg + "\r\n(C列)出荷作業日数";
                            xlWSA.Range["C1"].Value2 = "出荷作業日数";
                        }

                        break;
                    case (int)ECType.Rakuten:
                        // Rakuten stock update needs code, stock type and stock count, with the
                        // stock type in column B.
                        string col6 = ExcelCtrl.SearchCOLPosition(xlWSA, "コード", 1, 100);
                        string col7 = ExcelCtrl.SearchCOLPosition(xlWSA, "在庫タイプ", 1, 100);
                        string col8 = ExcelCtrl.SearchCOLPosition(xlWSA, "在庫数", 1, 100);
                        if (col6 == "")
                        {
                            msg = msg + "\r\n(A列)コード";
                            xlWSA.Range["1:1"].Insert();
                            xlWSA.Range["A1"].Value2 = "コード";
                        }
                        if (col7 == "")
                        {
                            msg = msg + "\r\n(B列)在庫タイプ";
                            xlWSA.Range["B1"].Value2 = "在庫タイプ";
                            try
                            {
                                // The B1 note lists the three accepted stock type numbers, 1 to 3,
                                // with their meanings.
                                xlWSA.Range["B1"].AddComment("1:在庫設定しない\r\n2:通常在庫設定\r\n3:項目選択肢別在庫設定");
                            }
                            catch
                            {
                            }
                        }
                        if (col8 == "")
                        {
                            msg = msg + "\r\n(C列)在庫数";
                            xlWSA.Range["C1"].Value2 = "在庫数";
                        }
                        break;

                    // Bカート
                    case (int)ECType.BCart:
                        string col9 = ExcelCtrl.SearchCOLPosition(xlWSA, "コード", 1, 100);
                        string col10 = ExcelCtrl.SearchCOLPosition(xlWSA, "セットID", 1, 100);
                        string col11 = ExcelCtrl.SearchCOLPosition(xlWSA, "在庫数", 1, 100);
                        if (col9 == "")
                        {
                            msg = msg + "\r\n(A列)コード";
                            xlWSA.Range["1:1"].Insert();
                            xlWSA.Range["A1"].Value2 = "コード";
                        }
                        if (col10 == "")
                        {
                            msg = msg + "\r\n(B列)セットID";
                            xlWSA.Range["B1"].Value2 = "セットID";
                        }
                        if (col11 == "")
                        {
                            msg = msg + "\r\n(C列)在庫数";
                            xlWSA.Range["C1"].Value2 = "在庫数";
                        }
                        // If any BCart stock title was missing, all three are rewritten into A1 to
                        // C1 so the header row is complete. For example, with コード found in A, 在庫数
                        // found in D and セットID missing, B1 gets セットID and then A1 to C1 are
                        // rewritten with all three titles.
                        if (col9 == "" || col10 == "" || col11 == "")
                        {
                            xlWSA.Range["A1"].Value2 = "コード";
                            xlWSA.Range["B1"].Value2 = "セットID";
                            xlWSA.Range["C1"].Value2 = "在庫数";
                        }

                        break;

                    // フードライブ
                    case (int)ECType.FoodLive:


                        break;
                }
            }
            // Any appended line makes msg differ from its heading; the user is then warned to
            // arrange values under the new titles, and true tells the caller not to open its form
            // yet.
            if (msg != "以下をタイトル設定しました。")
            {
                isResult = true;
                MessageBox.Show(msg + "\r\nタイトルと各値が一致するように値を展開ください。", "タイトル設定", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return isResult;
        }

        /// <summary>
        /// OBIC項目CSV変換ボタンが押されてさ時のアクション
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonオービック変換_Click(object sender, RibbonControlEventArgs e)
        {
            string errinfo = "";
            ProcLog("オービック変換をクリックしました。");
            // getExcelObject supplies both the active data sheet and the proclog sheet that the
            // conversion receives.
            this.getExcelObject();

            // Output goes to a DAT folder beside the add-in; CreateDirectory does nothing when the
            // folder already exists, so repeated runs reuse it and the same OBIC.DAT path.
            string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DAT");
            System.IO.Directory.CreateDirectory(path); // 無ければ作成

            string OBICFilePath = System.IO.Path.Combine(path, "OBIC.DAT");

            // Convert.実行 receives the active sheet, the proclog sheet, both conversion assemblies
            // and the target path, and reports failure through its return value with the reason in
            // errinfo.
            if (OBIC.Control.Convert.実行(xlWSA, xlSht2, plugindynamicCaldanorCnvObic, plugindynamicCSV, OBICFilePath, out errinfo) == true)
            {
                if (MessageBox.Show("OBICデータ受入に対応したファイルを出力しました。\r\n" + OBICFilePath + "\r\n\r\nフォルダを開きますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {

                    // OBIC出力先フォルダを出力する
                    try
                    {
                        ProcessStartInfo pInfo = new ProcessStartInfo();
                        pInfo.FileName = path;
                        // The explore verb opens the folder in Windows Explorer; if starting it
                        // fails, the file already written is kept and the message gives its folder
                        // path for manual lookup.
                        pInfo.Verb = "explore";
                        Process.Start(pInfo);
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("出力フォルダの起動に失敗しました。\r\n次のフォルダから出力結果を確認ください。" + path + "\r\n" + ex.Message, "オービック変換用CSVファイル作成失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                // A failed conversion shows the text returned in errinfo, so the user sees the
                // reason reported by the conversion code.
                MessageBox.Show("出力に失敗しました。\r\n" + errinfo, "オービック変換用CSVファイル作成失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// OBICマッピング情報保存ボタンが押されて際の処理。
        /// シートの展開に情報を再度上書きするので注意すること。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOBICマッピング情報保存_Click(object sender, RibbonControlEventArgs e)
        {

            string errinfo = "";
            // getExcelObject sets the data sheet and the proclog sheet that both mapping calls
            // receive.
            this.getExcelObject();

            //作業シートを常に行選択
            this.xlWSA.Select();

            ProcLog("OBICマッピング情報保存をクリックしました。");
            //変換値
            if ((xlWSA.Range["A1"].Value2 + "") == "")
            {
                // An empty A1 is read as a sheet without mapping rows, so Mapping.読込 is asked to
                // lay the mapping out on it; errinfo is shown in both outcomes, as the result
                // message on success and as the reason on failure.
                if (Mapping.読込(xlWSA, xlSht2, this.plugindynamicCaldanorCnvObic, out errinfo) == true)
                {
                    MessageBox.Show(errinfo, "オービック変換用:マッピング情報読込", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(errinfo, "オービック変換用:マッピング情報の展開失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // With data in A1 the column layout is explained first, and Mapping.保存 runs only
                // after an explicit Yes to a prompt warning that the previous mapping cannot be
                // restored; No only reports the cancellation.
                MessageBox.Show("A列：OBIC側の受入データ項目\r\nB列：Bカートの受注データをシートに展開した時の列位置（アルファベット）を設定ください。\r\nC列：固定値（B列の値が0値のみ有効）\r\n\r\nB列が空欄直前の行までを対象として保存します。", "オービック変換用:マッピング情報", MessageBoxButtons.OK, MessageBoxIcon.Information);

                if (MessageBox.Show("マッピング情報を更新しますか。\r\n\r\n元の状態に戻せませんのでご注意ください。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (Mapping.保存(xlWSA, xlSht2, this.plugindynamicCaldanorCnvObic, out errinfo) == true)
                    {
                        MessageBox.Show("マッピング構成情報を保存しました。", "オービック変換用:マッピング情報保存", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(errinfo, "オービック変換用:マッピング情報の保存失敗", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
    }
}
