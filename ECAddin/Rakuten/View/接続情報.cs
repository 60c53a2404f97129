/*
 * Edits stored per-store connection settings in a WinForms dialog, keyed by ストア番号. ini loads the
 * list from AppConfigStoreCtrl into storelist and fills the combo box; picking an entry copies its
 * fields into the text boxes. Saving or deleting changes storelist in memory, then writes the
 * whole list back through 保存 and rebuilds the combo. The menu's backup import copies a chosen
 * config file over the settings file and reloads it through ini. storelist is the single in-memory
 * copy that every handler reads and writes.
 */
using ECAddin.DORDAVIO.Control;
using ECAddin.DORDAVIO.Model;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace ECAddin.Rakuten.View
{
    /// <summary>
    /// 楽天 接続情報（ストア番号をキーに登録・保存・削除）
    /// </summary>
    public class 接続情報 : Form
    {
        /// <summary>
        /// ストア情報
        /// </summary>
        private List<StoreRakutenAppConfModel> storelist = new List<StoreRakutenAppConfModel>();
        private System.ComponentModel.IContainer components = null;
        private Button buttonRakutenストア情報新規登録;
        private Label label1;
        private ComboBox comboBoxストア情報;
        private Label label2;
        private TextBox textBoxストア番号;
        private Label label3;
        private TextBox textBoxストア名;
        private Label label4;
        private TextBox textBoxストアURL;
        private Label label5;
        private TextBox textBoxサービスシークレット;
        private Label label6;
        private TextBox textBoxライセンスキー;
        private Button button保存する;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem バックアップファイルからの読み込みToolStripMenuItem;
        private ToolStripMenuItem 削除ToolStripMenuItem;

        /// <summary>
        /// InitializeComponent must run before ini, because ini fills comboBoxストア情報, which exists
        /// only after it.
        /// </summary>
        public 接続情報()
        {
            InitializeComponent();

            ini();
        }

        private void ini()
        {
            // The list reference is replaced, not merged, so any unsaved edits held in storelist
            // are dropped on reload.
            this.storelist = AppConfigStoreCtrl.GetStoreInfoRakuten();
            SetComboBox();
        }
        private void comboBoxストア情報_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Lookup is an exact text match on ストア番号; if numbers repeat in the list, Find returns
            // the first.
            StoreRakutenAppConfModel model = storelist.Find(x => x.ストア番号 == this.comboBoxストア情報.Text);

            // Fields are cleared before filling, so text that matches no entry, such as a typed
            // value, leaves every box empty.
            クリア();
            if (model != null)
            {
                this.textBoxストア番号.Text = model.ストア番号;
                this.textBoxストア名.Text = model.ストア名;
                this.textBoxストアURL.Text = model.ストアURL;
                this.textBoxサービスシークレット.Text = model.サービスシークレット;
                this.textBoxライセンスキー.Text = model.ライセンスキー;
            }
        }
        /// <summary>
        /// New registration only empties the inputs; nothing is added until 保存する finds no entry
        /// with the typed number.
        /// </summary>
        private void buttonRakutenストア情報新規登録_Click(object sender, EventArgs e)
        {
            クリア();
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
            // The typed store number decides update versus insert, so changing the number of a
            // loaded store appends a second entry instead of renaming the first.
            StoreRakutenAppConfModel model = storelist.Find(x => x.ストア番号 == this.textBoxストア番号.Text);
            if (model == null)
            {
                //新規登録
                model = new StoreRakutenAppConfModel();
                storelist.Add(model);
            }
            model.ストア番号 = this.textBoxストア番号.Text;
            model.ストア名 = this.textBoxストア名.Text;
            model.ストアURL = this.textBoxストアURL.Text;
            model.サービスシークレット = this.textBoxサービスシークレット.Text;
            model.ライセンスキー = this.textBoxライセンスキー.Text;
            // SetComboBox runs whatever 保存 reports, so the combo shows the in-memory list even
            // when writing failed.
            保存();
            SetComboBox();
        }
        private void バックアップファイルからの読み込みToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //ファイルを指定
            string source = FileSelecterCtrl.ファイルを開く("CONFIG", "config");
            if (source != "")
            {
                //保存先のパス（AppConfCtrl が読み書きするフォルダ。ダイアログでカレントフォルダが変わっても変えない）
                string copyfilepath = System.IO.Path.Combine(AppConfCtrl.AppConfigDir, ConfigurationManager.AppSettings["AppConfigName"]);

                // The copy overwrites the existing settings file; ini then rereads it so storelist
                // and the combo match the imported content.
                File.Copy(source, copyfilepath, true);
                //load
                ini();
            }
        }
        private void 削除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("削除しますか。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // RemoveAll drops every entry with the typed number, duplicates included; when none
            // match, the unchanged list is still written.
            storelist.RemoveAll(x => x.ストア番号 == this.textBoxストア番号.Text);
            this.保存();
            クリア();
            SetComboBox();
        }
        /// <summary>
        /// アプリケーション設定ファイルへ登録する
        /// </summary>
        private void 保存()
        {
            try
            {
                // The full list is written each time, so edits and deletes take effect only
                // through this call.
                bool res = AppConfigStoreCtrl.SetStoreInfoRakuten(this.storelist);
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
                // Exceptions are told apart only by message text: one containing 見つかりません shows
                // code 300, any other shows 200, and a false return shows 100.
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
        private void クリア()
        {
            this.textBoxストア番号.Text = "";
            this.textBoxストア名.Text = "";
            this.textBoxストアURL.Text = "";
            this.textBoxサービスシークレット.Text = "";
            this.textBoxライセンスキー.Text = "";
        }
        private void SetComboBox()
        {
            // Items are cleared first so repeated calls after save, delete or reload do not
            // duplicate entries.
            comboBoxストア情報.Items.Clear();
            foreach (StoreRakutenAppConfModel x in this.storelist)
            {
                comboBoxストア情報.Items.Add(x.ストア番号);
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
            this.buttonRakutenストア情報新規登録 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxストア番号 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxストア名 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxストアURL = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxサービスシークレット = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxライセンスキー = new System.Windows.Forms.TextBox();
            this.button保存する = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.バックアップファイルからの読み込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRakutenストア情報新規登録
            // 
            this.buttonRakutenストア情報新規登録.Location = new System.Drawing.Point(474, 49);
            this.buttonRakutenストア情報新規登録.Name = "buttonRakutenストア情報新規登録";
            this.buttonRakutenストア情報新規登録.Size = new System.Drawing.Size(216, 32);
            this.buttonRakutenストア情報新規登録.TabIndex = 2;
            this.buttonRakutenストア情報新規登録.Text = "ストア情報新規登録";
            this.buttonRakutenストア情報新規登録.UseVisualStyleBackColor = true;
            this.buttonRakutenストア情報新規登録.Click += new System.EventHandler(this.buttonRakutenストア情報新規登録_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 56);
            this.label1.Name = "label1";
            this.label1.Text = "ストア";
            // 
            // comboBoxストア情報
            // 
            this.comboBoxストア情報.FormattingEnabled = true;
            this.comboBoxストア情報.Location = new System.Drawing.Point(190, 53);
            this.comboBoxストア情報.Name = "comboBoxストア情報";
            this.comboBoxストア情報.Size = new System.Drawing.Size(267, 26);
            this.comboBoxストア情報.TabIndex = 1;
            this.comboBoxストア情報.SelectedIndexChanged += new System.EventHandler(this.comboBoxストア情報_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 103);
            this.label2.Name = "label2";
            this.label2.Text = "ストア番号";
            // 
            // textBoxストア番号
            // 
            this.textBoxストア番号.Location = new System.Drawing.Point(190, 100);
            this.textBoxストア番号.Name = "textBoxストア番号";
            this.textBoxストア番号.Size = new System.Drawing.Size(267, 25);
            this.textBoxストア番号.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 143);
            this.label3.Name = "label3";
            this.label3.Text = "ストア名";
            // 
            // textBoxストア名
            // 
            this.textBoxストア名.Location = new System.Drawing.Point(190, 140);
            this.textBoxストア名.Name = "textBoxストア名";
            this.textBoxストア名.Size = new System.Drawing.Size(500, 25);
            this.textBoxストア名.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(30, 183);
            this.label4.Name = "label4";
            this.label4.Text = "ストアURL";
            // 
            // textBoxストアURL
            // 
            this.textBoxストアURL.Location = new System.Drawing.Point(190, 180);
            this.textBoxストアURL.Name = "textBoxストアURL";
            this.textBoxストアURL.Size = new System.Drawing.Size(500, 25);
            this.textBoxストアURL.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 223);
            this.label5.Name = "label5";
            this.label5.Text = "サービスシークレット";
            // 
            // textBoxサービスシークレット
            // 
            this.textBoxサービスシークレット.Location = new System.Drawing.Point(190, 220);
            this.textBoxサービスシークレット.Name = "textBoxサービスシークレット";
            this.textBoxサービスシークレット.Size = new System.Drawing.Size(500, 25);
            this.textBoxサービスシークレット.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(30, 263);
            this.label6.Name = "label6";
            this.label6.Text = "ライセンスキー";
            // 
            // textBoxライセンスキー
            // 
            this.textBoxライセンスキー.Location = new System.Drawing.Point(190, 260);
            this.textBoxライセンスキー.Name = "textBoxライセンスキー";
            this.textBoxライセンスキー.Size = new System.Drawing.Size(500, 25);
            this.textBoxライセンスキー.TabIndex = 7;
            // 
            // button保存する
            // 
            this.button保存する.Location = new System.Drawing.Point(470, 310);
            this.button保存する.Name = "button保存する";
            this.button保存する.Size = new System.Drawing.Size(220, 55);
            this.button保存する.TabIndex = 8;
            this.button保存する.Text = "保存する";
            this.button保存する.UseVisualStyleBackColor = true;
            this.button保存する.Click += new System.EventHandler(this.button保存する_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.バックアップファイルからの読み込みToolStripMenuItem,
            this.削除ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Text = "menuStrip1";
            // 
            // バックアップファイルからの読み込みToolStripMenuItem
            // 
            this.バックアップファイルからの読み込みToolStripMenuItem.Name = "バックアップファイルからの読み込みToolStripMenuItem";
            this.バックアップファイルからの読み込みToolStripMenuItem.Text = "バックアップファイルからの読み込み";
            this.バックアップファイルからの読み込みToolStripMenuItem.Click += new System.EventHandler(this.バックアップファイルからの読み込みToolStripMenuItem_Click);
            // 
            // 削除ToolStripMenuItem
            // 
            this.削除ToolStripMenuItem.Name = "削除ToolStripMenuItem";
            this.削除ToolStripMenuItem.Text = "削除する";
            this.削除ToolStripMenuItem.Click += new System.EventHandler(this.削除ToolStripMenuItem_Click);
            // 
            // 接続情報
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(740, 390);
            this.Controls.Add(this.button保存する);
            this.Controls.Add(this.textBoxライセンスキー);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxサービスシークレット);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxストアURL);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxストア名);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxストア番号);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonRakutenストア情報新規登録);
            this.Controls.Add(this.comboBoxストア情報);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "接続情報";
            this.Text = "楽天接続情報";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
