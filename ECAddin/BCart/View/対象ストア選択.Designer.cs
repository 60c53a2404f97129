namespace ECAddin.BCart.View
{
    partial class 対象ストア選択
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(対象ストア選択));
            this.buttonBCartストア選択決定 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox対応状況 = new System.Windows.Forms.ComboBox();
            this.comboBox変更値 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonBCartストア選択決定
            // 
            this.buttonBCartストア選択決定.Location = new System.Drawing.Point(549, 84);
            this.buttonBCartストア選択決定.Name = "buttonBCartストア選択決定";
            this.buttonBCartストア選択決定.Size = new System.Drawing.Size(216, 123);
            this.buttonBCartストア選択決定.TabIndex = 10;
            this.buttonBCartストア選択決定.Text = "受注データダウンロード";
            this.buttonBCartストア選択決定.UseVisualStyleBackColor = true;
            this.buttonBCartストア選択決定.Click += new System.EventHandler(this.buttonBCartストア選択決定_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(78, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 18);
            this.label1.TabIndex = 9;
            this.label1.Text = "ストア";
            // 
            // comboBoxストア情報
            // 
            this.comboBoxストア情報.FormattingEnabled = true;
            this.comboBoxストア情報.Location = new System.Drawing.Point(215, 84);
            this.comboBoxストア情報.Name = "comboBoxストア情報";
            this.comboBoxストア情報.Size = new System.Drawing.Size(311, 26);
            this.comboBoxストア情報.TabIndex = 8;
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Location = new System.Drawing.Point(0, 246);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(829, 22);
            this.statusStrip1.TabIndex = 26;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(78, 136);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 18);
            this.label2.TabIndex = 27;
            this.label2.Text = "対応状況";
            // 
            // comboBox対応状況
            // 
            this.comboBox対応状況.Enabled = false;
            this.comboBox対応状況.FormattingEnabled = true;
            this.comboBox対応状況.Items.AddRange(new object[] {
            "",
            "新規注文",
            "キャンセル",
            "完了",
            "送信未完",
            "決済未完了（クレジット）",
            "カスタム1",
            "カスタム2",
            "カスタム3",
            "カスタム4"});
            this.comboBox対応状況.Location = new System.Drawing.Point(215, 133);
            this.comboBox対応状況.Name = "comboBox対応状況";
            this.comboBox対応状況.Size = new System.Drawing.Size(311, 26);
            this.comboBox対応状況.TabIndex = 28;
            this.comboBox対応状況.SelectedIndexChanged += new System.EventHandler(this.comboBox対応状況_SelectedIndexChanged);
            // 
            // comboBox変更値
            // 
            this.comboBox変更値.Enabled = false;
            this.comboBox変更値.FormattingEnabled = true;
            this.comboBox変更値.Items.AddRange(new object[] {
            "",
            "新規注文",
            "キャンセル",
            "完了",
            "送信未完",
            "決済未完了（クレジット）",
            "カスタム1",
            "カスタム2",
            "カスタム3",
            "カスタム4"});
            this.comboBox変更値.Location = new System.Drawing.Point(215, 186);
            this.comboBox変更値.Name = "comboBox変更値";
            this.comboBox変更値.Size = new System.Drawing.Size(311, 26);
            this.comboBox変更値.TabIndex = 30;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(78, 189);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 18);
            this.label3.TabIndex = 29;
            this.label3.Text = "ステータス変更値";
            // 
            // 対象ストア選択
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(829, 268);
            this.Controls.Add(this.comboBox変更値);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox対応状況);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonBCartストア選択決定);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxストア情報);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "対象ストア選択";
            this.Text = "対象ストア選択";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonBCartストア選択決定;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ComboBox comboBoxストア情報;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox対応状況;
        private System.Windows.Forms.ComboBox comboBox変更値;
        private System.Windows.Forms.Label label3;
    }
}
