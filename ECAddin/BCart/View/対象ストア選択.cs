/*
 * Shows a store picker for B-cart work and runs one of three jobs on the given Excel sheet, chosen
 * by the proc type fixed at construction. The constructor loads the store list from app config and
 * fills the combo boxes. The button handler finds the chosen store's model, copies the
 * status-change value onto it and dispatches. Order download asks the user to confirm, fetches
 * orders into the sheet, optionally passes them to a plugin's save routine, and asks the cart to
 * change their status only if that all succeeded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration;

namespace ECAddin.BCart.View
{
    public partial class 対象ストア選択 : Form
    {
        /// <summary>
        /// Target sheet that downloads and inventory updates read and write; set once in the
        /// constructor.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Worksheet xlWSA;
        private Microsoft.Office.Tools.Ribbon.RibbonGroup ribbongrp;
        /// <summary>
        /// Stores read from config; the click handler picks its entry by exact store-name match
        /// against the combo text.
        /// </summary>
        private List<ECAddin.DORDAVIO.Model.StoreBCartAppConfModel> storelist = new List<ECAddin.DORDAVIO.Model.StoreBCartAppConfModel>();
        /// <summary>
        /// 1 = order download, 2 = ship-number return, 3 = inventory update; any other value
        /// reaches the default error branch on click.
        /// </summary>
        private int procType = 0;
        /// <summary>
        /// Status filter for order download; stays "" until the user picks an item in the status
        /// combo, and DownloadOrder refuses to run while it is "".
        /// </summary>
        private string targetstatus = "";
        /// <summary>
        /// Optional plugin assembly; when null, downloaded orders are not passed to any save
        /// routine.
        /// </summary>
        private System.Reflection.Assembly plugindynamicTMS受注BCT = null;

        /// <summary>
        /// Callers pass "" as defStoreName to leave the store combo empty.
        /// </summary>
        public 対象ストア選択(
            Microsoft.Office.Tools.Ribbon.RibbonGroup rbngrp,
            Microsoft.Office.Interop.Excel.Worksheet sht,
            int proctype,
            string defStoreName,
            System.Reflection.Assembly PlugindynamicTMS受注BCT)
        {
            InitializeComponent();

            procType = proctype;
            // Only type 1 enables the two status combos; types 2 and 3 keep them disabled as set
            // by the designer and only relabel the button.
            switch (procType)
            {
                case 1:
                    this.buttonBCartストア選択決定.Text = "受注データダウンロード";
                    this.comboBox対応状況.Enabled = true;
                    this.comboBox変更値.Enabled = true;
                    break;
                case 2:
                    this.buttonBCartストア選択決定.Text = "配送番号返却";
                    break;
                case 3:
                    this.buttonBCartストア選択決定.Text = "在庫更新";
                    break;
            }
            this.xlWSA = sht;
            this.ribbongrp = rbngrp;
            this.plugindynamicTMS受注BCT = PlugindynamicTMS受注BCT;
            // Must run before SetComboBox, which builds the store items from this list.
            this.storelist = ECAddin.DORDAVIO.Control.AppConfigStoreCtrl.GetStoreInfoBCart();
            SetComboBox();

            // The name is written as free text and not checked against the list, so an unknown
            // name is only rejected later by the click handler's lookup.
            if (defStoreName != "")
            {
                this.comboBoxストア情報.Text = defStoreName;
            }
        }

        /// <summary>
        /// Index -1 occurs when the selection is cleared, and there is no item to read then.
        /// </summary>
        private void comboBox対応状況_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBox対応状況.SelectedIndex != -1)
            {
                // The cast works because SetComboBox replaces the designer's string items with
                // CombBoxCtrl objects; a plain string item would throw here.
                ECAddin.DORDAVIO.Control.CombBoxCtrl i = (ECAddin.DORDAVIO.Control.CombBoxCtrl)comboBox対応状況.SelectedItem;
                targetstatus = i.Id;
            }
        }

        #region [ボタンcontrol]

        /// <summary>
        /// The button is disabled during the job so a second click cannot start an overlapping run,
        /// and re-enabled on every exit path.
        /// </summary>
        private void buttonBCartストア選択決定_Click(object sender, EventArgs e)
        {
            this.buttonBCartストア選択決定.Enabled = false;
            try
            {
                // The ribbon label changes even when the lookup below then fails.
                this.ribbongrp.Label = comboBoxストア情報.Text;
                // Lets the ribbon and the disabled button repaint before the long-running job
                // blocks the UI thread.
                System.Windows.Forms.Application.DoEvents();

                ECAddin.DORDAVIO.Model.StoreBCartAppConfModel tmp = storelist.Find(r => r.ストア名 == comboBoxストア情報.Text);
                if (tmp == null)
                {
                    MessageBox.Show("ストアを選択してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Re-enabled here because the return skips the re-enable at the end of the
                    // method.
                    this.buttonBCartストア選択決定.Enabled = true;
                    return;
                }
                // Writes onto the shared list entry, so the value stays on that model for later
                // clicks; an empty combo text means no status change after download.
                tmp.ステータス変更値 = comboBox変更値.Text;
                switch (procType)
                {
                    case 1:
                        DownloadOrder(tmp, targetstatus);
                        break;
                    case 2:
                        PostShipNo(tmp);
                        break;
                    case 3:
                        UpdateInventory(tmp);
                        break;
                    // Reached for type 2 or 3 only if procType is outside 1 to 3.
                    default:
                        MessageBox.Show("指定された動作[ " + procType.ToString() + " ]はリリースされていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "予期しないエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs after both normal completion and a caught exception.
            this.buttonBCartストア選択決定.Enabled = true;
        }
        #endregion

        #region [sub]
        /// <summary>
        /// Store names are added in list order, so duplicate names would show twice but Find always
        /// returns the first match.
        /// </summary>
        private void SetComboBox()
        {
            this.comboBoxストア情報.Items.Clear();
            foreach (ECAddin.DORDAVIO.Model.StoreBCartAppConfModel cbx in storelist)
            {
                this.comboBoxストア情報.Items.Add(cbx.ストア名);
            }

            // Clearing drops the designer's string entries, including the leading blank; the
            // status-change combo keeps its designer strings, blank included.
            this.comboBox対応状況.Items.Clear();
            ECAddin.DORDAVIO.Control.CombBoxCtrl c01 = new DORDAVIO.Control.CombBoxCtrl("新規注文", "新規注文");
            ECAddin.DORDAVIO.Control.CombBoxCtrl c02 = new DORDAVIO.Control.CombBoxCtrl("キャンセル", "キャンセル");
            ECAddin.DORDAVIO.Control.CombBoxCtrl c03 = new DORDAVIO.Control.CombBoxCtrl("完了", "完了");
            ECAddin.DORDAVIO.Control.CombBoxCtrl c04 = new DORDAVIO.Control.CombBoxCtrl("送信未完", "送信未完");
            ECAddin.DORDAVIO.Control.CombBoxCtrl c05 = new DORDAVIO.Control.CombBoxCtrl("決済未完了（クレジット）", "決済未完了（クレジット）");
            // The four custom entries take two different strings, unlike the five entries above
            // them, whose two strings match.
            ECAddin.DORDAVIO.Control.CombBoxCtrl c06 = new DORDAVIO.Control.CombBoxCtrl("カスタム1", "処理中");
            ECAddin.DORDAVIO.Control.CombBoxCtrl c07 = new DORDAVIO.Control.CombBoxCtrl("カスタム2", "システムにて取込済");
            ECAddin.DORDAVIO.Control.CombBoxCtrl c08 = new DORDAVIO.Control.CombBoxCtrl("カスタム3", "ゴミ");
            ECAddin.DORDAVIO.Control.CombBoxCtrl c09 = new DORDAVIO.Control.CombBoxCtrl("カスタム4", "保留");
            this.comboBox対応状況.Items.Add(c01);
            this.comboBox対応状況.Items.Add(c02);
            this.comboBox対応状況.Items.Add(c03);
            this.comboBox対応状況.Items.Add(c04);
            this.comboBox対応状況.Items.Add(c05);
            this.comboBox対応状況.Items.Add(c06);
            this.comboBox対応状況.Items.Add(c07);
            this.comboBox対応状況.Items.Add(c08);
            this.comboBox対応状況.Items.Add(c09);

        }


        /// <summary>
        /// Message box icon and title start as informational and are swapped to error values only
        /// on the plugin-failure path.
        /// </summary>
        private void DownloadOrder(ECAddin.DORDAVIO.Model.StoreBCartAppConfModel mdl, string targetstatus)
        {
            bool toGood = true;
            string rtnMsg = "";
            MessageBoxIcon mbi = MessageBoxIcon.Asterisk;
            string title = "終了";
            // No status chosen yet; the job ends without contacting the cart.
            if (targetstatus == "")
            {
                MessageBox.Show("対応状況を指定してください。", title, MessageBoxButtons.OK, mbi);
            }
            else
            {
                // Two confirmation texts: one names the before and after statuses, the other warns
                // that no status change will happen; answering No aborts either way.
                if (mdl.ステータス変更値 != "")
                {
                    if (MessageBox.Show("Bカートへ【" + targetstatus + "】データ問合せしますか。" + "\r\n" + "※ダウンロード後は【" + targetstatus + "】から【" + mdl.ステータス変更値 + "】へステータスが変更されます。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    if (MessageBox.Show("Bカートへ【" + targetstatus + "】データ問合せしますか。" + "\r\n" + "ステータス変更設定値が「空白」のままですのでステータス変更は実施されません。" + "\r\n" + "この場合ステータス変更は管理サイトにて実施してください。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                int slpsec = 0;
                try
                {
                    // A missing key makes int.Parse throw on null, so both missing and non-numeric
                    // values fall back to 300.
                    slpsec = int.Parse(ConfigurationManager.AppSettings["BCart.待機秒数"]);
                }
                catch
                {
                    slpsec = 300;
                }

                int maxcount = 100; // 取込件数上限
                try
                {
                    // The configured value is used as read, without clamping; only a missing or
                    // unparsable value gives 100.
                    maxcount = int.Parse(ConfigurationManager.AppSettings["BCart.一括取得最大件数（最大100まで）"]);
                }
                catch
                {
                    maxcount = 100;
                }

                List<interfaceMgr.注文情報Model> mdlorders = new List<interfaceMgr.注文情報Model>();
                // Three outcomes: false is an unexpected failure; true with a message is a
                // download error; true with no message and at least one order continues to saving
                // and the status change.
                if (ECAddin.BCart.Control.取得データ展開.DownloadNewOrder(this.xlWSA, targetstatus, mdl.トークン, slpsec, out rtnMsg, out mdlorders, maxcount))
                {
                    if (rtnMsg == "")
                    {
                        if (mdlorders.Count > 0)
                        {
                            // Renames the sheet to "BCart", the status and a 12-digit yyMMddHHmmss
                            // stamp, so each download gets a distinct name.
                            xlWSA.Name = "BCart" + targetstatus + DateTime.Now.ToString("yyMMddHHmmss");
                            rtnMsg = "";

                            //////プラグイン追加ポイント対応　BCT

                            if (plugindynamicTMS受注BCT != null)
                            {
                                // Any exception from loading types, creating the instance or
                                // saving is caught here, which blocks the cart status change.
                                try
                                {
                                    // アセンブリの中に定義されている型情報の一覧を取得 
                                    foreach (Type t in plugindynamicTMS受注BCT.GetTypes())
                                    {
                                        // インターフェースなら除外
                                        if (t.IsInterface)
                                        {
                                            continue;
                                        }

                                        // Only a type named exactly 受注 is used; the cast yields
                                        // null if it does not implement interfaceBCartOrder, and
                                        // then saving is skipped silently.
                                        switch (t.Name)
                                        {
                                            case "受注":
                                                interfaceMgr.interfaceBCartOrder Inst = Activator.CreateInstance(t) as interfaceMgr.interfaceBCartOrder;
                                                interfaceMgr.DBServer mgrdb = new interfaceMgr.DBServer();
                                                mgrdb.server = ConfigurationManager.AppSettings["db.Server"];
                                                // Convert.ToUInt32 gives 0 for a missing key but
                                                // throws on non-numeric text, which the catch below
                                                // turns into an error.
                                                mgrdb.localport = Convert.ToUInt32(ConfigurationManager.AppSettings["db.LocalPort"]);
                                                mgrdb.dbuser = ConfigurationManager.AppSettings["db.User"];
                                                mgrdb.dbpassword = ConfigurationManager.AppSettings["db.Password"];
                                                mgrdb.dbname = ConfigurationManager.AppSettings["db.Name"];
                                                // Hands over the same order list that
                                                // UpdateOrderStatus later receives.
                                                if (Inst != null) Inst.保存(mgrdb, targetstatus, mdlorders);
                                                break;
                                        }
                                    }
                                }
                                catch (Exception exPI)
                                {
                                    // Setting toGood too keeps the status change skipped even if
                                    // the exception message is empty.
                                    rtnMsg = exPI.Message;
                                    toGood = false;
                                }
                            }

                            // A non-empty message here can only come from the plugin catch, since
                            // rtnMsg was reset after the download.
                            if (rtnMsg != "")
                            {
                                rtnMsg = "ダウンロード終了しましたがエラーが発生しています。" + "\r\n" + "カート側ステータスは変更されません。" + "\r\n" + rtnMsg;
                                mbi = MessageBoxIcon.Error;
                                title = "異常終了:カート側ステータスは変更されません。";
                                MessageBox.Show(rtnMsg, title, MessageBoxButtons.OK, mbi);
                            }
                            else
                            {
                                // Both conditions are required: a failed plugin or an empty change
                                // value leaves cart statuses unchanged.
                                if (toGood && mdl.ステータス変更値 != "")
                                {
                                    // Reuses the wait seconds and batch size read above, and
                                    // reports failure through its return value and rtnMsg.
                                    toGood = ECAddin.BCart.Control.取得データ展開.UpdateOrderStatus(this.xlWSA, mdl.ステータス変更値, mdl.トークン, slpsec, mdlorders, out rtnMsg, maxcount);
                                    if (toGood)
                                    {
                                        MessageBox.Show("ダウンロード終了。" + "\r\n" + "シートをご確認ください。" +
                                            "\r\n" + "数分後ステータスが「" + mdl.ステータス変更値 + "」へ" +
                                            "変更されたか、" + "管理サイトにてご確認ください。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        MessageBox.Show("ダウンロード終了しましたが、ステータス変更でエラーが発生しました。" + "\r\n" + rtnMsg + "\r\n" + "ステータスはそのままです。管理サイトから該当データを変更してください。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("ダウンロード終了。" + "\r\n" + "シートをご確認ください。"
                                                + "\r\n" + "なお、ステータスはそのままです。" + "管理サイトから該当データを変更してください。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                        else
                        {
                            // True download with zero orders: the sheet keeps its name and no
                            // plugin or status call is made.
                            MessageBox.Show("該当データなし。", title, MessageBoxButtons.OK, mbi);
                        }
                    }
                    else
                    {
                        // The download call succeeded but reported a message, so nothing after it
                        // runs.
                        MessageBox.Show("ダウンロードに失敗しました。" + "\r\n\r\n" + rtnMsg, "取得失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    toGood = false;
                    // toGood is set but not read after this point.
                    MessageBox.Show("予期しないエラーが発生しました。" + "\r\n\r\n" + rtnMsg, "取得失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void PostShipNo(ECAddin.DORDAVIO.Model.StoreBCartAppConfModel mdl)
        {
        }


        /// <summary>
        /// Runs only when the store's token is non-empty; the sheet content is read by
        /// 在庫制御.UpdateCtrl.
        /// </summary>
        private void UpdateInventory(ECAddin.DORDAVIO.Model.StoreBCartAppConfModel mdl)
        {
            string rtnMsg = "";
            string xlSheetstring = "";
            if (mdl.トークン != "" && rtnMsg == "")
            {
                // Success or failure comes from the return value, and rtnMsg carries the error
                // text shown in the else branch.
                if (ECAddin.BCart.Control.在庫制御.UpdateCtrl(this.xlWSA, mdl.トークン, out rtnMsg))
                {
                    if (xlSheetstring != "")
                    {
                        System.Windows.Forms.Clipboard.SetDataObject(xlSheetstring);
                        IDataObject ido = Clipboard.GetDataObject();
                        if (ido.GetDataPresent(DataFormats.Text))
                        {
                            this.xlWSA.get_Range("D1", System.Type.Missing).PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll,
                                Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone);
                        }
                    }
                    MessageBox.Show("Bカートサイトに在庫更新を行いました。" + "サイトに反映されるまでしばらくお待ちください。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("異常終了しました。" + "\r\n\r\n" + rtnMsg, "異常終了", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Shown when the store's token is empty; rtnMsg is still "" here, so the message
                // ends with blank lines.
                MessageBox.Show("トークンの取得に失敗しました。" + "\r\n\r\n接続情報設定を確認してください。" + "\r\n\r\n" + rtnMsg, "トークン取得失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

    }
}
