/*
 * WinForms dialog that ties rows of a returned warehouse sheet to Bカート shipments and then sends
 * their delivery numbers back. The user first picks a store, a match column from the row-1 headers
 * and an optional base date; the link button hands these to the controller, which fills ctrl.title
 * with the column letters of the Bカート order ID, order number and shipment ID columns and builds
 * ctrl.未配送リスト. The unshipped-list button depends on that link: it fetches order details for each
 * unshipped shipment and opens a picker for the active row. The return button reads the sheet
 * headers directly, sends every eligible row in one API call, writes the returned statuses back
 * and clears the unshipped list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using ECAddin.DORDAVIO.Control;
using ECAddin.DORDAVIO.Model;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.BCart.View
{
    /// <summary>
    /// Bカート 配送番号返却（倉庫からの返却シートとBカートの出荷情報を紐づけ、配送番号を返却する）
    /// </summary>
    public class 配送番号返却 : Form
    {
        /// <summary>
        /// Holds state shared across button clicks: title (the column letters found by linking),
        /// 未配送リスト, 受注 and 受注明細.
        /// </summary>
        private ECAddin.BCart.Control.配送番号返却 ctrl;
        private Assembly pluginBCart;
        /// <summary>
        /// pluginLog is passed to LogCtrl only; when it is null, logging does nothing and the
        /// dialog still works.
        /// </summary>
        private Assembly pluginLog;
        private Excel.Worksheet xlWSA;
        /// <summary>
        /// Starts as the row passed to the constructor and is replaced by the active cell's row on
        /// each unshipped-list click.
        /// </summary>
        private int row;
        /// <summary>
        /// Stores are looked up by matching ストア名 to the combo text, so text typed in that matches
        /// no configured store yields null and a "select a store" prompt.
        /// </summary>
        private List<StoreBCartAppConfModel> storelist = new List<StoreBCartAppConfModel>();
        /// <summary>
        /// 列情報
        /// </summary>
        private ECAddin.BCart.Model.配送返却情報列モデル cols = new ECAddin.BCart.Model.配送返却情報列モデル();
        /// <summary>
        /// 発送状況の列
        /// </summary>
        private string col発送状況 = "";

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox comboBoxストア情報;
        private Label label2;
        private ComboBox comboBox紐づけ列;
        private Label label3;
        private DateTimePicker dateTimePicker基準日;
        private Button buttonBカート紐づけ;
        private Button button未配送リスト;
        private Button button配送番号返却;

        /// <summary>
        /// Fills both combo boxes before the form is shown, so none of the buttons needs to
        /// populate them.
        /// </summary>
        public 配送番号返却(ECAddin.BCart.Control.配送番号返却 ctrl, Assembly pluginBCart, Assembly pluginLog, Excel.Worksheet xlWSA, int row0, string storecode)
        {
            InitializeComponent();

            this.ctrl = ctrl;
            this.pluginBCart = pluginBCart;
            this.pluginLog = pluginLog;
            this.xlWSA = xlWSA;
            this.row = row0;

            this.storelist = AppConfigStoreCtrl.GetStoreInfoBCart();
            foreach (StoreBCartAppConfModel s in storelist)
            {
                this.comboBoxストア情報.Items.Add(s.ストア名);
            }
            // The store text is set even when no configured store has that name; the buttons then
            // ask the user to choose a store.
            this.comboBoxストア情報.Text = storecode;

            //１行目のタイトル（A列から空白セルの手前まで）
            int col = 1;
            string t = xlWSA.Range[ExcelCtrl.R1ToA(col) + "1"].Value2 + "";
            while (t != "")
            {
                this.comboBox紐づけ列.Items.Add(t);
                col++;
                t = xlWSA.Range[ExcelCtrl.R1ToA(col) + "1"].Value2 + "";
            }
            // 電話番号 is preselected only when that header exists; otherwise the match column starts
            // empty and linking refuses to run until one is chosen.
            if (this.comboBox紐づけ列.Items.Contains("電話番号"))
            {
                this.comboBox紐づけ列.Text = "電話番号";
            }
        }

        #region [ボタンcontrol]

        private void buttonBカート紐づけ_Click(object sender, EventArgs e)
        {
            // Disabled for the length of the work to block overlapping clicks; because the catch
            // handles every exception, the re-enable below is always reached.
            this.buttonBカート紐づけ.Enabled = false;
            try
            {
                StoreBCartAppConfModel store = storelist.Find(x => x.ストア名 == this.comboBoxストア情報.Text);
                string title = this.comboBox紐づけ列.Text;
                // An unchecked date picker passes "" rather than a date, so the controller gets no
                // base date.
                string 基準日 = this.dateTimePicker基準日.Checked ? this.dateTimePicker基準日.Value.ToString("yyyy/MM/dd") : "";
                // Logged before validation, so attempts rejected by the checks below are recorded
                // too.
                LogCtrl.出力(pluginLog, "配送番号返却：Bカート紐づけ（" + this.comboBoxストア情報.Text + "／" + title + "／" + 基準日 + "）", out _);
                if (store == null)
                {
                    MessageBox.Show("ストアを選択してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (title == "")
                {
                    MessageBox.Show("紐づけ列のタイトルを選択してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    ctrl.アルカンBカート配送番号返却(pluginBCart, xlWSA, store.ストア名, title, 基準日);
                    // The controller reports a missing match column by leaving COLMatchingTitle as
                    // "".
                    if (ctrl.title.COLMatchingTitle == "")
                    {
                        MessageBox.Show("１行目に「" + title + "」列が見つかりません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Refreshes cols right away so they pick up the ID columns the link just
                        // produced.
                        列情報取得();
                        MessageBox.Show("紐づけが終了しました。" + "\r\n" + "未配送件数：" + ctrl.未配送リスト.Count.ToString(), "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "予期しないエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.buttonBカート紐づけ.Enabled = true;
        }

        private void button未配送リスト_Click(object sender, EventArgs e)
        {
            this.button未配送リスト.Enabled = false;
            try
            {
                // The row is taken from the active cell at click time, so the user selects the
                // target row in the sheet before clicking.
                this.row = xlWSA.Application.ActiveCell.Row;
                LogCtrl.出力(pluginLog, "配送番号返却：未配送リスト（" + this.row.ToString() + "行目）", out _);
                StoreBCartAppConfModel store = storelist.Find(x => x.ストア名 == this.comboBoxストア情報.Text);
                // All three Bカート ID column letters must be set by a prior link; a missing title or
                // any empty letter blocks the picker.
                if (ctrl.title == null || ctrl.title.COLBカート受注ID == "" || ctrl.title.COLBカート受注番号 == "" || ctrl.title.COLBカート発送ID == "")
                {
                    MessageBox.Show("先にBカート紐づけを実行してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (this.row < 2)
                {
                    MessageBox.Show("データ行を選択してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (store == null)
                {
                    MessageBox.Show("ストアを選択してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    列情報取得();

                    //未配送の出荷すべての受注情報を揃える
                    string errcd = "";
                    interfaceMgr.interfaceBCartLogisticsBCartAPI api = ECAddin.OBIC.Control.Common.CreateInstanceBCartLogisticsBCartAPI(pluginBCart, out errcd);
                    // Shipments whose detail lines are already loaded are skipped, so repeated
                    // clicks call the API only for shipments not yet fetched; the int logistics_id
                    // is compared as text with the string shipment id.
                    foreach (interfaceMgr.LogisticsModel l in ctrl.未配送リスト)
                    {
                        if (ctrl.受注明細.Exists(x => x.logistics_id.ToString() == l.id))
                        {
                            continue;
                        }
                        interfaceMgr.OrderModel o;
                        List<interfaceMgr.OrderDtlModel> d;
                        string m;
                        // Nothing is added unless the call succeeds and returns at least one
                        // detail line; the order is added only if its id is not already present,
                        // while its detail lines are appended.
                        if (api.GetOrderDetailbyShipID(store.トークン, l.id, out o, out d, out m) && d != null && d.Count > 0)
                        {
                            if (o != null && !ctrl.受注.Exists(x => x.id == o.id))
                            {
                                ctrl.受注.Add(o);
                            }
                            ctrl.受注明細.AddRange(d);
                        }
                    }

                    string r = this.row.ToString();
                    interfaceMgr.参照元お届先情報 info = new interfaceMgr.参照元お届先情報();
                    // Only reference columns found in row 1 are read; the rest stay at their
                    // default in info. ColMatchingTitleTEL holds whichever column was used for
                    // linking, so 電話番号 receives that column's value even when it is not a phone
                    // number.
                    if (cols.ColMatchingTitlePOST != "") info.郵便番号 = xlWSA.Range[cols.ColMatchingTitlePOST + r].Value2 + "";
                    if (cols.ColMatchingTitleADD != "") info.住所 = xlWSA.Range[cols.ColMatchingTitleADD + r].Value2 + "";
                    if (cols.ColMatchingTitleNAME != "") info.氏名 = xlWSA.Range[cols.ColMatchingTitleNAME + r].Value2 + "";
                    if (cols.ColMatchingTitleTEL != "") info.電話番号 = xlWSA.Range[cols.ColMatchingTitleTEL + r].Value2 + "";

                    // The three ID cells of the active row are passed so the picker can write the
                    // chosen order ID, order number and shipment ID into them.
                    ctrl.未配送リストフォーム呼出(pluginBCart, xlWSA.Range[cols.ColMatchingTitleBCartID + r], xlWSA.Range[cols.ColMatchingTitleBCartCode + r], xlWSA.Range[cols.ColMatchingTitleBCartShipID + r], info);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "予期しないエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.button未配送リスト.Enabled = true;
        }

        private void button配送番号返却_Click(object sender, EventArgs e)
        {
            // Uses the same pattern as the other buttons: disabled during the work and always
            // re-enabled after the try/catch.
            this.button配送番号返却.Enabled = false;
            try
            {
                LogCtrl.出力(pluginLog, "配送番号返却：配送番号返却（" + this.comboBoxストア情報.Text + "）", out _);
                配送番号返却処理();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "予期しないエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.button配送番号返却.Enabled = true;
        }
        #endregion

        #region [sub]

        /// <summary>
        /// 紐づけ結果（紐づけ済みの場合）と１行目のタイトルから列情報を作る
        /// </summary>
        private void 列情報取得()
        {
            // A fresh instance resets every column to its default; without a prior link the four
            // linking columns keep those defaults.
            cols = new ECAddin.BCart.Model.配送返却情報列モデル();
            if (ctrl.title != null)
            {
                cols.ColMatchingTitleTEL = ctrl.title.COLMatchingTitle;
                cols.ColMatchingTitleBCartID = ctrl.title.COLBカート受注ID;
                cols.ColMatchingTitleBCartCode = ctrl.title.COLBカート受注番号;
                cols.ColMatchingTitleBCartShipID = ctrl.title.COLBカート発送ID;
            }
            // Each header is found by scanning row 1 across up to 16000 columns; a header that is
            // not present gives "".
            cols.ColMatchingTitleDeliCD = ExcelCtrl.SearchCOLPosition(xlWSA, "配送番号", 1, 16000);
            cols.ColMatchingTitleSendDate = ExcelCtrl.SearchCOLPosition(xlWSA, "発送日", 1, 16000);
            cols.ColMatchingTitleMEMO = ExcelCtrl.SearchCOLPosition(xlWSA, "メモ", 1, 16000);
            cols.ColMatchingTitleShipMgrCD = ExcelCtrl.SearchCOLPosition(xlWSA, "出荷管理番号", 1, 16000);
            cols.ColMatchingTitlePOST = ExcelCtrl.SearchCOLPosition(xlWSA, "郵便番号", 1, 16000);
            cols.ColMatchingTitleADD = ExcelCtrl.SearchCOLPosition(xlWSA, "住所", 1, 16000);
            cols.ColMatchingTitleNAME = ExcelCtrl.SearchCOLPosition(xlWSA, "氏名", 1, 16000);
            col発送状況 = ExcelCtrl.SearchCOLPosition(xlWSA, "発送状況", 1, 16000);
        }

        /// <summary>
        /// シートの配送番号をBカートへ返却する
        /// </summary>
        private void 配送番号返却処理()
        {
            StoreBCartAppConfModel store = storelist.Find(x => x.ストア名 == this.comboBoxストア情報.Text);
            if (store == null)
            {
                MessageBox.Show("ストアを選択してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            列情報取得();
            // The shipment ID column is found from the header rather than from ctrl.title, so a
            // sheet already holding Bカート発送ID values can be returned without linking again in this
            // session.
            string colShipID = ExcelCtrl.SearchCOLPosition(xlWSA, "Bカート発送ID", 1, 16000);
            string colDeliCD = cols.ColMatchingTitleDeliCD;
            string colStatus = col発送状況;
            string colSendDate = cols.ColMatchingTitleSendDate;
            string colMemo = cols.ColMatchingTitleMEMO;
            string colShipMgrCD = cols.ColMatchingTitleShipMgrCD;
            if (colShipID == "")
            {
                MessageBox.Show("１行目に「Bカート発送ID」列が見つかりません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Both the shipment ID and 配送番号 columns are required; the other columns are optional.
            if (colDeliCD == "")
            {
                MessageBox.Show("１行目に「配送番号」列が見つかりません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //返却対象の行を集める
            List<interfaceMgr.LogisticsModel> list = new List<interfaceMgr.LogisticsModel>();
            List<int> rows = new List<int>();
            // Data starts at row 2 and stops at the first blank 配送番号 cell, so rows after a gap are
            // never sent.
            int i = 2;
            string deli = xlWSA.Range[colDeliCD + i.ToString()].Value2 + "";
            while (deli != "")
            {
                string r = i.ToString();
                string id = xlWSA.Range[colShipID + r].Value2 + "";
                string status = colStatus == "" ? "" : xlWSA.Range[colStatus + r].Value2 + "";
                // A row is sent only when it has a shipment ID and its status is not 発送済. For
                // example, row 2 with ID 123, delivery number ABC and an empty status is sent, and
                // row 3 marked 発送済 is skipped; with no status column, every row with an ID
                // qualifies.
                if (id != "" && status != "発送済")
                {
                    interfaceMgr.LogisticsModel l = new interfaceMgr.LogisticsModel();
                    l.id = id;
                    l.delivery_code = deli;
                    // shipment_code comes from the 出荷管理番号 column when it exists; otherwise it is
                    // taken from the unshipped list built by linking, and it is "" when neither
                    // source has a value.
                    if (colShipMgrCD != "")
                    {
                        l.shipment_code = xlWSA.Range[colShipMgrCD + r].Value2 + "";
                    }
                    else
                    {
                        interfaceMgr.LogisticsModel unship = ctrl.未配送リスト.Find(x => x.id == id);
                        l.shipment_code = unship == null ? "" : unship.shipment_code;
                    }
                    if (colSendDate != "")
                    {
                        object v = xlWSA.Range[colSendDate + r].Value2;
                        // Excel returns date-formatted cells as a double serial number, which is
                        // converted and written as yyyy/MM/dd; text cells are passed through as
                        // they are.
                        l.shipment_date = v is double ? DateTime.FromOADate((double)v).ToString("yyyy/MM/dd") : v + "";
                    }
                    if (colMemo != "")
                    {
                        l.memo = xlWSA.Range[colMemo + r].Value2 + "";
                    }
                    list.Add(l);
                    // rows runs parallel to list, so index n maps each sent shipment back to its
                    // sheet row when results are written back.
                    rows.Add(i);
                }
                i++;
                deli = xlWSA.Range[colDeliCD + i.ToString()].Value2 + "";
            }

            if (list.Count == 0)
            {
                MessageBox.Show("返却対象のデータがありません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Answering No stops before any API call is made; the warning asks the user not to
            // send the same delivery number twice.
            if (MessageBox.Show("Bカートへ配送番号を返却しますか。" + "\r\n" + "同一配送番号を繰り返し返却処理を実施しないようにご注意ください。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string errcd = "";
            string msg = "";
            List<interfaceMgr.LogisticsModel> rslt;
            interfaceMgr.interfaceBCartLogisticsBCartAPI api = ECAddin.OBIC.Control.Common.CreateInstanceBCartLogisticsBCartAPI(pluginBCart, out errcd);
            // The whole list goes in one call; both the returned flag and msg decide success
            // further down.
            bool ok = api.UpdateShippingNo(store.トークン, list, out rslt, out msg);

            //返却結果の発送状況を書き戻す
            if (colStatus != "" && rslt != null)
            {
                for (int n = 0; n < list.Count; n++)
                {
                    interfaceMgr.LogisticsModel ret = rslt.Find(x => x.id == list[n].id);
                    if (ret != null)
                    {
                        xlWSA.Range[colStatus + rows[n].ToString()].Value2 = ret.status;
                    }
                }
            }
            // Cleared whether the call succeeded or failed, so the fallback for shipment_code and
            // the unshipped list stay empty until linking runs again.
            ctrl.未配送リスト.Clear();

            // Success requires ok and an empty msg; the count shown is the number of results
            // returned, which can differ from the number of rows sent.
            if (ok && msg == "")
            {
                MessageBox.Show("配送番号を返却しました。（" + (rslt == null ? 0 : rslt.Count).ToString() + "件）", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("配送番号の返却に失敗しました。" + "\r\n\r\n" + msg, "異常終了", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// リソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only when called from Dispose(), not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout; the date picker shows a checkbox and starts unchecked, so the
        /// base date is "" unless the user checks it, and each button is wired to its click handler
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox紐づけ列 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker基準日 = new System.Windows.Forms.DateTimePicker();
            this.buttonBカート紐づけ = new System.Windows.Forms.Button();
            this.button未配送リスト = new System.Windows.Forms.Button();
            this.button配送番号返却 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 33);
            this.label1.Name = "label1";
            this.label1.Text = "ストア";
            // 
            // comboBoxストア情報
            // 
            this.comboBoxストア情報.FormattingEnabled = true;
            this.comboBoxストア情報.Location = new System.Drawing.Point(140, 30);
            this.comboBoxストア情報.Name = "comboBoxストア情報";
            this.comboBoxストア情報.Size = new System.Drawing.Size(330, 26);
            this.comboBoxストア情報.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 78);
            this.label2.Name = "label2";
            this.label2.Text = "紐づけ列";
            // 
            // comboBox紐づけ列
            // 
            this.comboBox紐づけ列.FormattingEnabled = true;
            this.comboBox紐づけ列.Location = new System.Drawing.Point(140, 75);
            this.comboBox紐づけ列.Name = "comboBox紐づけ列";
            this.comboBox紐づけ列.Size = new System.Drawing.Size(330, 26);
            this.comboBox紐づけ列.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 123);
            this.label3.Name = "label3";
            this.label3.Text = "基準日";
            // 
            // dateTimePicker基準日
            // 
            this.dateTimePicker基準日.CustomFormat = "yyyy/MM/dd";
            this.dateTimePicker基準日.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker基準日.Location = new System.Drawing.Point(140, 120);
            this.dateTimePicker基準日.Name = "dateTimePicker基準日";
            this.dateTimePicker基準日.ShowCheckBox = true;
            this.dateTimePicker基準日.Checked = false;
            this.dateTimePicker基準日.Size = new System.Drawing.Size(200, 25);
            this.dateTimePicker基準日.TabIndex = 3;
            // 
            // buttonBカート紐づけ
            // 
            this.buttonBカート紐づけ.Location = new System.Drawing.Point(30, 170);
            this.buttonBカート紐づけ.Name = "buttonBカート紐づけ";
            this.buttonBカート紐づけ.Size = new System.Drawing.Size(140, 55);
            this.buttonBカート紐づけ.TabIndex = 4;
            this.buttonBカート紐づけ.Text = "Bカート紐づけ";
            this.buttonBカート紐づけ.UseVisualStyleBackColor = true;
            this.buttonBカート紐づけ.Click += new System.EventHandler(this.buttonBカート紐づけ_Click);
            // 
            // button未配送リスト
            // 
            this.button未配送リスト.Location = new System.Drawing.Point(185, 170);
            this.button未配送リスト.Name = "button未配送リスト";
            this.button未配送リスト.Size = new System.Drawing.Size(140, 55);
            this.button未配送リスト.TabIndex = 5;
            this.button未配送リスト.Text = "未配送リスト";
            this.button未配送リスト.UseVisualStyleBackColor = true;
            this.button未配送リスト.Click += new System.EventHandler(this.button未配送リスト_Click);
            // 
            // button配送番号返却
            // 
            this.button配送番号返却.Location = new System.Drawing.Point(340, 170);
            this.button配送番号返却.Name = "button配送番号返却";
            this.button配送番号返却.Size = new System.Drawing.Size(140, 55);
            this.button配送番号返却.TabIndex = 6;
            this.button配送番号返却.Text = "配送番号返却";
            this.button配送番号返却.UseVisualStyleBackColor = true;
            this.button配送番号返却.Click += new System.EventHandler(this.button配送番号返却_Click);
            // 
            // 配送番号返却
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 250);
            this.Controls.Add(this.button配送番号返却);
            this.Controls.Add(this.button未配送リスト);
            this.Controls.Add(this.buttonBカート紐づけ);
            this.Controls.Add(this.dateTimePicker基準日);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox紐づけ列);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxストア情報);
            this.Controls.Add(this.label1);
            this.Name = "配送番号返却";
            this.Text = "Bカート配送番号返却";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
