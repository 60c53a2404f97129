namespace ECAddin.BCart.View
{
    partial class 接続情報
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(接続情報));
            this.buttonBCartストア情報新規登録 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.textBoxトークン = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button保存する = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.バックアップファイルからの読み込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textBoxストア名 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxステータス変更値 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonBCartストア情報新規登録
            // 
            this.buttonBCartストア情報新規登録.Location = new System.Drawing.Point(474, 49);
            this.buttonBCartストア情報新規登録.Name = "buttonBCartストア情報新規登録";
            this.buttonBCartストア情報新規登録.Size = new System.Drawing.Size(216, 32);
            this.buttonBCartストア情報新規登録.TabIndex = 7;
            this.buttonBCartストア情報新規登録.Text = "ストア情報新規登録";
            this.buttonBCartストア情報新規登録.UseVisualStyleBackColor = true;
            this.buttonBCartストア情報新規登録.Click += new System.EventHandler(this.buttonBCartストア情報新規登録_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(60, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 18);
            this.label1.TabIndex = 6;
            this.label1.Text = "ストア";
            // 
            // comboBoxストア情報
            // 
            this.comboBoxストア情報.FormattingEnabled = true;
            this.comboBoxストア情報.Location = new System.Drawing.Point(127, 53);
            this.comboBoxストア情報.Name = "comboBoxストア情報";
            this.comboBoxストア情報.Size = new System.Drawing.Size(330, 26);
            this.comboBoxストア情報.TabIndex = 5;
            this.comboBoxストア情報.SelectedIndexChanged += new System.EventHandler(this.comboBoxストア情報_SelectedIndexChanged);
            // 
            // textBoxトークン
            // 
            this.textBoxトークン.Location = new System.Drawing.Point(127, 150);
            this.textBoxトークン.Multiline = true;
            this.textBoxトークン.Name = "textBoxトークン";
            this.textBoxトークン.Size = new System.Drawing.Size(962, 520);
            this.textBoxトークン.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(60, 150);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 18);
            this.label3.TabIndex = 9;
            this.label3.Text = "トークン";
            // 
            // button保存する
            // 
            this.button保存する.Location = new System.Drawing.Point(869, 742);
            this.button保存する.Name = "button保存する";
            this.button保存する.Size = new System.Drawing.Size(220, 55);
            this.button保存する.TabIndex = 24;
            this.button保存する.Text = "保存する";
            this.button保存する.UseVisualStyleBackColor = true;
            this.button保存する.Click += new System.EventHandler(this.button保存する_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Location = new System.Drawing.Point(0, 832);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1141, 22);
            this.statusStrip1.TabIndex = 25;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.バックアップファイルからの読み込みToolStripMenuItem,
            this.削除ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1141, 33);
            this.menuStrip1.TabIndex = 26;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // バックアップファイルからの読み込みToolStripMenuItem
            // 
            this.バックアップファイルからの読み込みToolStripMenuItem.Name = "バックアップファイルからの読み込みToolStripMenuItem";
            this.バックアップファイルからの読み込みToolStripMenuItem.Size = new System.Drawing.Size(267, 29);
            this.バックアップファイルからの読み込みToolStripMenuItem.Text = "バックアップファイルからの読み込み";
            this.バックアップファイルからの読み込みToolStripMenuItem.Click += new System.EventHandler(this.バックアップファイルからの読み込みToolStripMenuItem_Click);
            // 
            // 削除ToolStripMenuItem
            // 
            this.削除ToolStripMenuItem.Name = "削除ToolStripMenuItem";
            this.削除ToolStripMenuItem.Size = new System.Drawing.Size(89, 29);
            this.削除ToolStripMenuItem.Text = "削除する";
            this.削除ToolStripMenuItem.Click += new System.EventHandler(this.削除ToolStripMenuItem_Click);
            // 
            // textBoxストア名
            // 
            this.textBoxストア名.Location = new System.Drawing.Point(127, 100);
            this.textBoxストア名.Name = "textBoxストア名";
            this.textBoxストア名.Size = new System.Drawing.Size(621, 25);
            this.textBoxストア名.TabIndex = 28;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(60, 103);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 18);
            this.label2.TabIndex = 27;
            this.label2.Text = "ストア名";
            // 
            // textBoxステータス変更値
            // 
            this.textBoxステータス変更値.Location = new System.Drawing.Point(127, 723);
            this.textBoxステータス変更値.Name = "textBoxステータス変更値";
            this.textBoxステータス変更値.Size = new System.Drawing.Size(307, 25);
            this.textBoxステータス変更値.TabIndex = 30;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(60, 690);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(358, 18);
            this.label4.TabIndex = 29;
            this.label4.Text = "新規注文データダウンロード後のステータス変更値";
            // 
            // 接続情報
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1141, 854);
            this.Controls.Add(this.textBoxステータス変更値);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxストア名);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.button保存する);
            this.Controls.Add(this.textBoxトークン);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonBCartストア情報新規登録);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxストア情報);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "接続情報";
            this.Text = "接続情報";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonBCartストア情報新規登録;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxトークン;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button保存する;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem バックアップファイルからの読み込みToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 削除ToolStripMenuItem;
        private System.Windows.Forms.TextBox textBoxストア名;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxストア情報;
        private System.Windows.Forms.TextBox textBoxステータス変更値;
        private System.Windows.Forms.Label label4;
    }
}
