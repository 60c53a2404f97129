/*
 * Lets the user pick a configured store and run one operation against it, writing results into the
 * Excel worksheet passed in. The constructor's proctype chooses the operation, sets the button
 * text and decides whether the date picker shows. The click handler finds the store by ストアアカウント,
 * puts its name on the ribbon group label and dispatches to DownloadOrder or UpdateInventory. Both
 * first turn the store's refresh token into an access token through トークン制御, stopping with a
 * message when it is empty, then call 注文制御 or 在庫制御.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ECAddin.DORDAVIO.Control;
using ECAddin.DORDAVIO.Model;
using ECAddin.Yahoo.Control;
using ECAddin.Yahoo.Model;

namespace ECAddin.Yahoo.View
{
    public class 対象ストア選択 : Form
    {
        private Microsoft.Office.Interop.Excel.Worksheet xlWSA = null;
        private Microsoft.Office.Tools.Ribbon.RibbonGroup ribbongrp;
        private Button buttonYahooストア選択決定;
        private Label label1;
        private ComboBox comboBoxストア情報;
        private DateTimePicker dateTimePicker注文日From;
        private Label label注文日;
        private List<StoreYahooAppConfModel> storelist = new List<StoreYahooAppConfModel>();
        private int procType = 0;
        private System.ComponentModel.IContainer components = null;

        public 対象ストア選択(Microsoft.Office.Tools.Ribbon.RibbonGroup rbngrp, Microsoft.Office.Interop.Excel.Worksheet sht, int proctype, string defStoreName)
        {
            InitializeComponent();
            this.procType = proctype;
            // The start time defaults to exactly 24 hours before the form opens, keeping the
            // current time of day.
            this.dateTimePicker注文日From.Value = DateTime.Now.AddDays(-1);
            switch (this.procType)
            {
                case 1:
                    this.buttonYahooストア選択決定.Text = "受注データダウンロード";
                    this.dateTimePicker注文日From.Visible = true;
                    this.label注文日.Visible = true;
                    break;
                case 2:
                    this.buttonYahooストア選択決定.Text = "配送番号返却";
                    break;
                case 3:
                    this.buttonYahooストア選択決定.Text = "在庫更新";
                    break;
            }
            this.xlWSA = sht;
            this.ribbongrp = rbngrp;
            this.storelist = AppConfigStoreCtrl.GetStoreInfoYahoo();
            SetComboBox();
            // Setting Text preselects the store; a name missing from the list still shows as typed
            // and is rejected on click by Find.
            if (defStoreName != "")
            {
                this.comboBoxストア情報.Text = defStoreName;
            }
        }

        private void buttonYahooストア選択決定_Click(object sender, EventArgs e)
        {
            // Disabling blocks a second click during the run; re-enabling sits after the catch, so
            // it happens even when an exception occurred.
            this.buttonYahooストア選択決定.Enabled = false;
            try
            {
                // The label changes before the lookup, so it shows the typed text even without a
                // match; DoEvents lets the UI repaint before the long calls.
                this.ribbongrp.Label = this.comboBoxストア情報.Text;
                System.Windows.Forms.Application.DoEvents();

                StoreYahooAppConfModel ss = storelist.Find(x => x.ストアアカウント == this.comboBoxストア情報.Text);
                if (ss == null)
                {
                    MessageBox.Show("ストアを選択してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Only 1 and 3 have handlers; procType 2 reaches default, so its button text
                    // shows but clicking ends with the not-released message.
                    switch (this.procType)
                    {
                        case 1:  //注文情報ダウンロード
                            DownloadOrder(ss);
                            break;
                        case 3:  //在庫一括更新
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
            this.buttonYahooストア選択決定.Enabled = true;
        }

        private void SetComboBox()
        {
            this.comboBoxストア情報.Items.Clear();
            foreach (StoreYahooAppConfModel d in storelist)
            {
                this.comboBoxストア情報.Items.Add(d.ストアアカウント);
            }
        }

        /// <summary>
        /// リフレッシュトークンからアクセストークンを取得します。失敗時はメッセージを表示し "" を返します。
        /// </summary>
        private string GetAccessToken(StoreYahooAppConfModel mdl)
        {
            string err = "";
            // The version is fixed at "V1", which トークン要求 lowercases into the endpoint path.
            string token = トークン制御.GetToken(mdl.クライアントID, mdl.シークレット, mdl.リフレッシュトークン, "V1", out err);
            if (token == "")
            {
                MessageBox.Show("トークンの取得に失敗しました。" + "\r\n\r\n接続情報設定を確認してください。" + "\r\n\r\n" + err, "トークン取得失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return token;
        }

        private void DownloadOrder(StoreYahooAppConfModel mdl)
        {
            // Only the download asks for confirmation; UpdateInventory starts at once.
            if (MessageBox.Show("Yahoo!へデータ問合せしますか。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string token = GetAccessToken(mdl);
            if (token == "")
            {
                return;
            }

            string msg = "";
            string ordertimefrom = this.dateTimePicker注文日From.Value.ToString("yyyyMMddHHmmss");
            List<注文モデル> orders = new List<注文モデル>();
            // Start positions are 1-based in steps of 100 (1, 101, 201); 250 orders take three
            // requests returning 100, 100 and 50, while exactly 200 needs a third, empty request.
            int start = 1;
            while (true)
            {
                List<注文モデル> page = 注文制御.注文検索API(mdl.ストアアカウント, token, start, 100, ordertimefrom, out msg, mdl.X509Path, mdl.X509PWD);
                // Each page is added before msg is checked, but any error then blocks all output
                // below.
                orders.AddRange(page);
                if (msg != "" || page.Count < 100)
                {
                    break;
                }
                start += 100;
            }

            if (msg == "" && orders.Count > 0)
            {
                // The header goes in row 1 and data from row 2; row advances once per detail line,
                // or once for an order whose detail call failed, writing the error text instead of
                // a detail.
                取得データ展開.OutputOrderHeader(this.xlWSA, 1);
                int row = 2;
                foreach (注文モデル o in orders)
                {
                    string detailmsg = "";
                    List<OrderDetailModel> details = 注文制御.注文詳細検索API(mdl.ストアアカウント, token, o.OrderId, out detailmsg, mdl.X509Path, mdl.X509PWD);
                    if (detailmsg != "")
                    {
                        取得データ展開.OutputOrder(this.xlWSA, row++, o.OrderId, null, detailmsg);
                    }
                    else
                    {
                        foreach (OrderDetailModel d in details)
                        {
                            取得データ展開.OutputOrder(this.xlWSA, row++, o.OrderId, d, "");
                        }
                    }
                }

                // The sheet is renamed with a yyMMddHHmmss stamp only after a successful download,
                // giving Yahoo followed by twelve digits.
                this.xlWSA.Name = "Yahoo" + DateTime.Now.ToString("yyMMddHHmmss");
                MessageBox.Show("ダウンロード終了。\r\nシートをご確認ください。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("エラーもしくは指定された期間の該当データは返却されませんでした。\r\n" + msg, "該当データなし", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void UpdateInventory(StoreYahooAppConfModel mdl)
        {
            string token = GetAccessToken(mdl);
            if (token == "")
            {
                return;
            }

            string msg = "";
            string detail = "";
            // Success needs both a true return and an empty msg; the detail out value is not shown
            // to the user.
            if (在庫制御.UpdateCtrl(this.xlWSA, mdl.ストアアカウント, token, out msg, out detail) && msg == "")
            {
                MessageBox.Show("Yahoo!ショッピングに在庫更新を行いました。" + "サイトに反映されるまでしばらくお待ちください。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonYahooストア選択決定 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.dateTimePicker注文日From = new System.Windows.Forms.DateTimePicker();
            this.label注文日 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonYahooストア選択決定
            // 
            this.buttonYahooストア選択決定.Location = new System.Drawing.Point(619, 72);
            this.buttonYahooストア選択決定.Name = "buttonYahooストア選択決定";
            this.buttonYahooストア選択決定.Size = new System.Drawing.Size(216, 79);
            this.buttonYahooストア選択決定.TabIndex = 37;
            this.buttonYahooストア選択決定.Text = "実行する";
            this.buttonYahooストア選択決定.UseVisualStyleBackColor = true;
            this.buttonYahooストア選択決定.Click += new System.EventHandler(this.buttonYahooストア選択決定_Click);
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
            // dateTimePicker注文日From
            // 
            this.dateTimePicker注文日From.CustomFormat = "yyyy/MM/dd HH:mm";
            this.dateTimePicker注文日From.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker注文日From.Location = new System.Drawing.Point(149, 119);
            this.dateTimePicker注文日From.Name = "dateTimePicker注文日From";
            this.dateTimePicker注文日From.Size = new System.Drawing.Size(203, 25);
            this.dateTimePicker注文日From.TabIndex = 40;
            this.dateTimePicker注文日From.Visible = false;
            // 
            // label注文日
            // 
            this.label注文日.AutoSize = true;
            this.label注文日.Location = new System.Drawing.Point(63, 124);
            this.label注文日.Name = "label注文日";
            this.label注文日.Size = new System.Drawing.Size(62, 18);
            this.label注文日.TabIndex = 43;
            this.label注文日.Text = "注文日";
            this.label注文日.Visible = false;
            // 
            // 対象ストア選択
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 237);
            this.Controls.Add(this.label注文日);
            this.Controls.Add(this.dateTimePicker注文日From);
            this.Controls.Add(this.buttonYahooストア選択決定);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxストア情報);
            this.Name = "対象ストア選択";
            this.Text = "Yahoo対象ストア選択";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
