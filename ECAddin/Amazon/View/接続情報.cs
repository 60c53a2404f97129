/*
 * Lets the user view, add, change and delete Amazon store connection settings kept in the
 * application configuration. The settings are loaded into storelist at construction, and that list
 * is shared by every handler; the combo box shows its account names. Picking one copies its six
 * fields into the text boxes. Save and delete edit the list in memory, write the whole list back,
 * then rebuild the combo box. The connection test sends the text box values directly without
 * saving them.
 */
using ECAddin.DORDAVIO.Control;
using ECAddin.DORDAVIO.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ECAddin.Amazon.View
{
    /// <summary>
    /// Amazon接続情報
    /// </summary>
    public class 接続情報 : Form
    {
        /// <summary>
        /// ストア情報
        /// </summary>
        private List<StoreAmazonAppConfModel> storelist = new List<StoreAmazonAppConfModel>();
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox comboBoxストア情報;
        private Button buttonAmazonストア情報新規登録;
        private Label label2;
        private TextBox textBoxストアアカウント;
        private Label label3;
        private TextBox textBoxAWSアクセスキー;
        private Label label4;
        private TextBox textBoxシークレットキー;
        private Label label5;
        private TextBox textBoxマーチャントID;
        private Label label6;
        private TextBox textBoxマーケットプレイスID;
        private Label label7;
        private TextBox textBoxサービスURL;
        private Button button接続テスト;
        private Button button削除する;
        private Button button保存する;

        public 接続情報()
        {
            InitializeComponent();

            // The controls must exist before ini fills the combo box.
            ini();
        }

        private void ini()
        {
            // Replaces the in-memory list from configuration, dropping any unsaved edits.
            this.storelist = AppConfigStoreCtrl.GetStoreInfoAmazon();
            SetComboBox();
        }
        private void comboBoxストア情報_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fields are cleared first, so a combo text that matches no account leaves all six
            // boxes empty.
            StoreAmazonAppConfModel get = storelist.Find(x => x.ストアアカウント == this.comboBoxストア情報.Text);

            ClearTextBox();
            if (get != null)
            {
                this.textBoxストアアカウント.Text = get.ストアアカウント;
                this.textBoxAWSアクセスキー.Text = get.AWSアクセスキー;
                this.textBoxシークレットキー.Text = get.シークレットキー;
                this.textBoxマーチャントID.Text = get.マーチャントID;
                this.textBoxマーケットプレイスID.Text = get.マーケットプレイスID;
                this.textBoxサービスURL.Text = get.サービスURL;
            }
        }
        private void buttonAmazonストア情報新規登録_Click(object sender, EventArgs e)
        {
            // Starts a blank entry; the next save appends a new store unless the typed account
            // name already exists.
            ClearTextBox();
            SetComboBox();
        }
        private void button保存する_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("保存しますか。", "確認",
                             MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                MessageBox.Show("処理を中止しました。", "キャンセル",
                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Matching uses the account text box, not the combo; every entry with that name is
            // overwritten. If the name is changed, for example from A to B, nothing matches, so B
            // is appended and A stays in the list.
            bool flag = false;
            foreach (StoreAmazonAppConfModel model in storelist)
            {
                if (model.ストアアカウント == this.textBoxストアアカウント.Text)
                {
                    flag = true;
                    SetModel(model);
                }
            }
            if (!flag)
            {
                //新規登録
                StoreAmazonAppConfModel model = new StoreAmazonAppConfModel();
                SetModel(model);
                storelist.Add(model);
            }
            // The list was changed before this write, so the in-memory edit remains even if saving
            // fails; then the saved account is reselected.
            保存();
            SetComboBox();
            this.comboBoxストア情報.Text = this.textBoxストアアカウント.Text;
        }
        private void button削除する_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("削除しますか。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Removes every entry with that name; if none matches, the unchanged list is still
            // written.
            storelist.RemoveAll(x => x.ストアアカウント == this.textBoxストアアカウント.Text);
            保存();
            ClearTextBox();
            SetComboBox();
        }
        private void button接続テスト_Click(object sender, EventArgs e)
        {
            string msg = "";
            // The values are used exactly as typed, so settings can be tested before saving;
            // success is judged only by an empty msg.
            ECAddin.Amazon.Control.注文制御.ConnectCheck(this.textBoxマーチャントID.Text, this.textBoxマーケットプレイスID.Text,
                                                        this.textBoxAWSアクセスキー.Text, this.textBoxシークレットキー.Text, this.textBoxサービスURL.Text, out msg);
            if (msg == "")
            {
                MessageBox.Show("接続に成功しました。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("接続に失敗しました。" + "\r\n\r\n" + msg, "異常終了", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// アプリケーション設定ファイルへ録する
        /// </summary>
        private void 保存()
        {
            try
            {
                // A false result shows 失敗(100); an exception whose message contains 見つかりません shows
                // 失敗(300); any other exception shows 失敗(200). The callers go on either way.
                bool res = AppConfigStoreCtrl.SetStoreInfoAmazon(this.storelist);
                if (res)
                {
                    MessageBox.Show("保存しました。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("保存できませんでした。情報に不備がないかご確認ください。"
                                        , "失敗(100)",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.IndexOf("見つかりません") >= 0)
                {
                    MessageBox.Show("保存できませんでした。"
                                        , "失敗(300)",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("保存できませんでした。情報に不備がないかご確認ください。"
                                        , "失敗(200)",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// The account name is copied too, so an updated entry takes the text box name as its key.
        /// </summary>
        private void SetModel(StoreAmazonAppConfModel model)
        {
            model.ストアアカウント = this.textBoxストアアカウント.Text;
            model.AWSアクセスキー = this.textBoxAWSアクセスキー.Text;
            model.シークレットキー = this.textBoxシークレットキー.Text;
            model.マーチャントID = this.textBoxマーチャントID.Text;
            model.マーケットプレイスID = this.textBoxマーケットプレイスID.Text;
            model.サービスURL = this.textBoxサービスURL.Text;
        }
        private void ClearTextBox()
        {
            this.textBoxストアアカウント.Text = "";
            this.textBoxAWSアクセスキー.Text = "";
            this.textBoxシークレットキー.Text = "";
            this.textBoxマーチャントID.Text = "";
            this.textBoxマーケットプレイスID.Text = "";
            this.textBoxサービスURL.Text = "";
        }
        private void SetComboBox()
        {
            // Items follow list order; this runs after every save and delete so the combo matches
            // the saved list.
            comboBoxストア情報.Items.Clear();
            foreach (StoreAmazonAppConfModel x in this.storelist)
            {
                comboBoxストア情報.Items.Add(x.ストアアカウント);
            }
        }

        /// <summary>
        /// リソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned by the designer code, so only the base disposal does
            // work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SelectedIndexChanged is wired, so choosing an item fills the fields; typing into the
        /// combo does not.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.buttonAmazonストア情報新規登録 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxストアアカウント = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxAWSアクセスキー = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxシークレットキー = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxマーチャントID = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxマーケットプレイスID = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxサービスURL = new System.Windows.Forms.TextBox();
            this.button接続テスト = new System.Windows.Forms.Button();
            this.button削除する = new System.Windows.Forms.Button();
            this.button保存する = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "ストア";
            // 
            // comboBoxストア情報
            // 
            this.comboBoxストア情報.FormattingEnabled = true;
            this.comboBoxストア情報.Location = new System.Drawing.Point(200, 33);
            this.comboBoxストア情報.Name = "comboBoxストア情報";
            this.comboBoxストア情報.Size = new System.Drawing.Size(330, 26);
            this.comboBoxストア情報.TabIndex = 1;
            this.comboBoxストア情報.SelectedIndexChanged += new System.EventHandler(this.comboBoxストア情報_SelectedIndexChanged);
            // 
            // buttonAmazonストア情報新規登録
            // 
            this.buttonAmazonストア情報新規登録.Location = new System.Drawing.Point(550, 29);
            this.buttonAmazonストア情報新規登録.Name = "buttonAmazonストア情報新規登録";
            this.buttonAmazonストア情報新規登録.Size = new System.Drawing.Size(216, 32);
            this.buttonAmazonストア情報新規登録.TabIndex = 2;
            this.buttonAmazonストア情報新規登録.Text = "ストア情報新規登録";
            this.buttonAmazonストア情報新規登録.UseVisualStyleBackColor = true;
            this.buttonAmazonストア情報新規登録.Click += new System.EventHandler(this.buttonAmazonストア情報新規登録_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 18);
            this.label2.TabIndex = 3;
            this.label2.Text = "ストアアカウント";
            // 
            // textBoxストアアカウント
            // 
            this.textBoxストアアカウント.Location = new System.Drawing.Point(200, 83);
            this.textBoxストアアカウント.Name = "textBoxストアアカウント";
            this.textBoxストアアカウント.Size = new System.Drawing.Size(566, 25);
            this.textBoxストアアカウント.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(40, 126);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(130, 18);
            this.label3.TabIndex = 5;
            this.label3.Text = "AWSアクセスキー";
            // 
            // textBoxAWSアクセスキー
            // 
            this.textBoxAWSアクセスキー.Location = new System.Drawing.Point(200, 123);
            this.textBoxAWSアクセスキー.Name = "textBoxAWSアクセスキー";
            this.textBoxAWSアクセスキー.Size = new System.Drawing.Size(566, 25);
            this.textBoxAWSアクセスキー.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(40, 166);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 18);
            this.label4.TabIndex = 7;
            this.label4.Text = "シークレットキー";
            // 
            // textBoxシークレットキー
            // 
            this.textBoxシークレットキー.Location = new System.Drawing.Point(200, 163);
            this.textBoxシークレットキー.Name = "textBoxシークレットキー";
            this.textBoxシークレットキー.Size = new System.Drawing.Size(566, 25);
            this.textBoxシークレットキー.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(40, 206);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 18);
            this.label5.TabIndex = 9;
            this.label5.Text = "マーチャントID";
            // 
            // textBoxマーチャントID
            // 
            this.textBoxマーチャントID.Location = new System.Drawing.Point(200, 203);
            this.textBoxマーチャントID.Name = "textBoxマーチャントID";
            this.textBoxマーチャントID.Size = new System.Drawing.Size(566, 25);
            this.textBoxマーチャントID.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(40, 246);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(150, 18);
            this.label6.TabIndex = 11;
            this.label6.Text = "マーケットプレイスID";
            // 
            // textBoxマーケットプレイスID
            // 
            this.textBoxマーケットプレイスID.Location = new System.Drawing.Point(200, 243);
            this.textBoxマーケットプレイスID.Name = "textBoxマーケットプレイスID";
            this.textBoxマーケットプレイスID.Size = new System.Drawing.Size(566, 25);
            this.textBoxマーケットプレイスID.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(40, 286);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 18);
            this.label7.TabIndex = 13;
            this.label7.Text = "サービスURL";
            // 
            // textBoxサービスURL
            // 
            this.textBoxサービスURL.Location = new System.Drawing.Point(200, 283);
            this.textBoxサービスURL.Name = "textBoxサービスURL";
            this.textBoxサービスURL.Size = new System.Drawing.Size(566, 25);
            this.textBoxサービスURL.TabIndex = 14;
            // 
            // button接続テスト
            // 
            this.button接続テスト.Location = new System.Drawing.Point(40, 340);
            this.button接続テスト.Name = "button接続テスト";
            this.button接続テスト.Size = new System.Drawing.Size(220, 55);
            this.button接続テスト.TabIndex = 15;
            this.button接続テスト.Text = "接続テスト";
            this.button接続テスト.UseVisualStyleBackColor = true;
            this.button接続テスト.Click += new System.EventHandler(this.button接続テスト_Click);
            // 
            // button削除する
            // 
            this.button削除する.Location = new System.Drawing.Point(310, 340);
            this.button削除する.Name = "button削除する";
            this.button削除する.Size = new System.Drawing.Size(220, 55);
            this.button削除する.TabIndex = 16;
            this.button削除する.Text = "削除する";
            this.button削除する.UseVisualStyleBackColor = true;
            this.button削除する.Click += new System.EventHandler(this.button削除する_Click);
            // 
            // button保存する
            // 
            this.button保存する.Location = new System.Drawing.Point(546, 340);
            this.button保存する.Name = "button保存する";
            this.button保存する.Size = new System.Drawing.Size(220, 55);
            this.button保存する.TabIndex = 17;
            this.button保存する.Text = "保存する";
            this.button保存する.UseVisualStyleBackColor = true;
            this.button保存する.Click += new System.EventHandler(this.button保存する_Click);
            // 
            // 接続情報
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 430);
            this.Controls.Add(this.button保存する);
            this.Controls.Add(this.button削除する);
            this.Controls.Add(this.button接続テスト);
            this.Controls.Add(this.textBoxサービスURL);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxマーケットプレイスID);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxマーチャントID);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxシークレットキー);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxAWSアクセスキー);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxストアアカウント);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonAmazonストア情報新規登録);
            this.Controls.Add(this.comboBoxストア情報);
            this.Controls.Add(this.label1);
            this.Name = "接続情報";
            this.Text = "Amazon接続情報";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
