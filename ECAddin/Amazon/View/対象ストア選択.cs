/*
 * Runs one Amazon action for a store the user picks, against the Excel worksheet handed in by the
 * caller. The constructor reads the action number, sets the button caption, loads the stored
 * Amazon settings and fills the combo box with their account names. On click, the handler looks up
 * the selected account in that list and routes its settings to the download, shipping-number
 * return or inventory update controller. The result is shown in a message box, and the button
 * stays disabled while the action runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ECAddin.DORDAVIO.Control;
using ECAddin.DORDAVIO.Model;

namespace ECAddin.Amazon.View
{
    /// <summary>
    /// Amazon対象ストア選択
    /// </summary>
    public class 対象ストア選択 : Form
    {
        /// <summary>
        /// Target worksheet for every action; a successful order download also renames it.
        /// </summary>
        Excel.Worksheet xlWSA = null;
        /// <summary>
        /// Ribbon group whose label is overwritten with the combo text on each click.
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonGroup ribbongrp;
        private Button buttonAmazonストア選択決定;
        private Label label1;
        private ComboBox comboBoxストア情報;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// Loaded once in the constructor, so settings saved elsewhere after the form opens are not
        /// seen here.
        /// </summary>
        List<StoreAmazonAppConfModel> storelist = new List<StoreAmazonAppConfModel>();
        /// <summary>
        /// 1 downloads orders, 2 returns shipping numbers, 3 updates inventory; any other value
        /// keeps the default caption and makes the click report that the action is not released.
        /// </summary>
        int procType = 0;
        private System.ComponentModel.IContainer components = null;

        public 対象ストア選択(Microsoft.Office.Tools.Ribbon.RibbonGroup rbngrp, Excel.Worksheet sht, int proctype, string defStoreName)
        {
            InitializeComponent();
            this.procType = proctype;
            switch (this.procType)
            {
                case 1:
                    this.buttonAmazonストア選択決定.Text = "受注データダウンロード";
                    break;
                case 2:
                    this.buttonAmazonストア選択決定.Text = "配送番号返却";
                    break;
                case 3:
                    this.buttonAmazonストア選択決定.Text = "在庫更新";
                    break;
            }
            xlWSA = sht;
            ribbongrp = rbngrp;
            // The list must be loaded before SetComboBox, which builds the items from it.
            storelist = AppConfigStoreCtrl.GetStoreInfoAmazon();
            SetComboBox();
            // The default name only fills the text; it counts as a selection only if it exactly
            // matches an account when the button is clicked.
            if (defStoreName != "")
            {
                this.comboBoxストア情報.Text = defStoreName;
            }
        }

        private void buttonAmazonストア選択決定_Click(object sender, EventArgs e)
        {
            // Blocks a second click while the action runs; it is re-enabled at the end even after
            // an exception, because the catch below swallows it.
            this.buttonAmazonストア選択決定.Enabled = false;
            try
            {
                // The label changes before the lookup, so it shows the typed text even when no
                // store matches; DoEvents lets the ribbon repaint before the long call blocks the
                // UI thread.
                ribbongrp.Label = this.comboBoxストア情報.Text;
                System.Windows.Forms.Application.DoEvents();
                // Exact text equality on the account name; with duplicate names Find returns the
                // first in list order.
                StoreAmazonAppConfModel ss = storelist.Find(x => x.ストアアカウント == this.comboBoxストア情報.Text);
                if (ss == null)
                {
                    MessageBox.Show("ストアを選択してください。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    switch (this.procType)
                    {
                        case 1:  //注文情報ダウンロード
                            DownloadOrder(ss);
                            break;
                        case 2: //配送番号返却
                            PostShipNo(ss);
                            break;
                        case 3:  //在庫更新
                            UpdateInventory(ss);
                            break;
                        default:
                            MessageBox.Show("指定された動作[ " + this.procType.ToString() + " ]はリリースされていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "予期しないエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.buttonAmazonストア選択決定.Enabled = true;
        }

        /// <summary>
        /// One item per store in list order, so duplicate account names appear twice.
        /// </summary>
        private void SetComboBox()
        {
            this.comboBoxストア情報.Items.Clear();
            foreach (StoreAmazonAppConfModel d in storelist)
            {
                this.comboBoxストア情報.Items.Add(d.ストアアカウント);
            }
        }

        /// <summary>
        /// 受注データダウンロード
        /// </summary>
        private void DownloadOrder(StoreAmazonAppConfModel mdl)
        {
            string msg = "";
            int cnt = 0;
            if (MessageBox.Show("Amazonへデータ問合せしますか。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Writes into xlWSA and reports progress on the status label; 100 and an empty int
            // list are passed as fixed arguments.
            bool ret = ECAddin.Amazon.Control.取得データ展開.DownloadOrder(xlWSA, mdl.マーチャントID, mdl.マーケットプレイスID, mdl.AWSアクセスキー, mdl.シークレットキー, mdl.サービスURL,
                                                                        100, new List<int>(), this.toolStripStatusLabel1, out msg, out cnt);
            // Success needs both a true result and an empty message; the sheet is then named
            // "Amazon" plus a 12-digit yyMMddHHmmss timestamp.
            if (ret && msg == "")
            {
                xlWSA.Name = "Amazon" + DateTime.Now.ToString("yyMMddHHmmss");
                MessageBox.Show("ダウンロード終了。\r\nシートをご確認ください。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (msg == "該当データなし")
            {
                // Reached only when the first test failed and the controller returned exactly this
                // text; it is treated as a normal end rather than an error.
                MessageBox.Show("該当データなし。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("ダウンロードに失敗しました。" + "\r\n\r\n" + msg, "取得失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 配送番号返却
        /// </summary>
        private void PostShipNo(StoreAmazonAppConfModel mdl)
        {
            string msg = "";
            string feedId = "";
            string col = "";
            // Besides a true result, the FeedSubmissionId must be neither empty nor the literal
            // "Error"; col is received but not shown.
            if (ECAddin.Amazon.Control.配送番号返却.POST(xlWSA, mdl, out msg, out feedId, out col) && feedId != "" && feedId != "Error")
            {
                MessageBox.Show("配送番号を返却しました。\r\nFeedSubmissionId：" + feedId, "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("異常終了しました。" + "\r\n\r\n" + msg, "異常終了", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 在庫更新
        /// </summary>
        private void UpdateInventory(StoreAmazonAppConfModel mdl)
        {
            string msg = "";
            string detail = "";
            // Unlike the download, no service URL is passed; success needs true and an empty msg,
            // and detail is not displayed.
            if (ECAddin.AmazonFeed.Control.在庫制御.UpdateCtrl(xlWSA, mdl.マーチャントID, mdl.マーケットプレイスID, mdl.AWSアクセスキー, mdl.シークレットキー, out msg, out detail) && msg == "")
            {
                MessageBox.Show("Amazonに在庫更新を行いました。" + "サイトに反映されるまでしばらくお待ちください。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("異常終了しました。" + "\r\n\r\n" + msg, "異常終了", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// リソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer code never assigns components, so in practice only the base disposal
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the button's Click is wired here; the combo box has no handler, so the choice is
        /// read only at click time.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonAmazonストア選択決定 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAmazonストア選択決定
            // 
            this.buttonAmazonストア選択決定.Location = new System.Drawing.Point(619, 72);
            this.buttonAmazonストア選択決定.Name = "buttonAmazonストア選択決定";
            this.buttonAmazonストア選択決定.Size = new System.Drawing.Size(216, 79);
            this.buttonAmazonストア選択決定.TabIndex = 37;
            this.buttonAmazonストア選択決定.Text = "実行する";
            this.buttonAmazonストア選択決定.UseVisualStyleBackColor = true;
            this.buttonAmazonストア選択決定.Click += new System.EventHandler(this.buttonAmazonストア選択決定_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(63, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 18);
            this.label1.TabIndex = 36;
            this.label1.Text = "ストア";
            // 
            // comboBoxストア情報
            // 
            this.comboBoxストア情報.FormattingEnabled = true;
            this.comboBoxストア情報.Location = new System.Drawing.Point(149, 72);
            this.comboBoxストア情報.Name = "comboBoxストア情報";
            this.comboBoxストア情報.Size = new System.Drawing.Size(444, 26);
            this.comboBoxストア情報.TabIndex = 35;
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 215);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(992, 22);
            this.statusStrip1.TabIndex = 38;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // 対象ストア選択
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 237);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonAmazonストア選択決定);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxストア情報);
            this.Name = "対象ストア選択";
            this.Text = "Amazon対象ストア選択";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
