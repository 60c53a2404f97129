namespace ECAddin.Yahoo.View
{
    partial class 接続情報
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(接続情報));
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.バックアップファイルからの読み込みToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.削除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonYahooストア情報新規登録 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxストアアカウント = new System.Windows.Forms.TextBox();
            this.textBoxストア名 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxクライアントID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxシークレット = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxコールバックURL = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox認可コード = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.dateTimePicker認可コード取得日 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerリフレッシュトークン取得日 = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxリフレッシュトークン = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.button保存する = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.button認可コード取得 = new System.Windows.Forms.Button();
            this.buttonトークン取得 = new System.Windows.Forms.Button();
            this.textBox証明書ファイルパス = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox証明書ファイルパスワード = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxストア情報
            // 
            this.comboBoxストア情報.FormattingEnabled = true;
            this.comboBoxストア情報.Location = new System.Drawing.Point(256, 95);
            this.comboBoxストア情報.Name = "comboBoxストア情報";
            this.comboBoxストア情報.Size = new System.Drawing.Size(196, 26);
            this.comboBoxストア情報.TabIndex = 0;
            this.comboBoxストア情報.SelectedIndexChanged += new System.EventHandler(this.comboBoxストア情報_SelectedIndexChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip1.Location = new System.Drawing.Point(0, 846);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(992, 22);
            this.statusStrip1.TabIndex = 1;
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
            this.menuStrip1.Size = new System.Drawing.Size(992, 33);
            this.menuStrip1.TabIndex = 2;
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
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 98);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 18);
            this.label1.TabIndex = 3;
            this.label1.Text = "ストア";
            // 
            // buttonYahooストア情報新規登録
            // 
            this.buttonYahooストア情報新規登録.Location = new System.Drawing.Point(469, 91);
            this.buttonYahooストア情報新規登録.Name = "buttonYahooストア情報新規登録";
            this.buttonYahooストア情報新規登録.Size = new System.Drawing.Size(216, 32);
            this.buttonYahooストア情報新規登録.TabIndex = 4;
            this.buttonYahooストア情報新規登録.Text = "ストア情報新規登録";
            this.buttonYahooストア情報新規登録.UseVisualStyleBackColor = true;
            this.buttonYahooストア情報新規登録.Click += new System.EventHandler(this.buttonYahooストア情報新規登録_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(55, 153);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 18);
            this.label2.TabIndex = 5;
            this.label2.Text = "ストアアカウント";
            // 
            // textBoxストアアカウント
            // 
            this.textBoxストアアカウント.Location = new System.Drawing.Point(256, 150);
            this.textBoxストアアカウント.Name = "textBoxストアアカウント";
            this.textBoxストアアカウント.Size = new System.Drawing.Size(429, 25);
            this.textBoxストアアカウント.TabIndex = 6;
            // 
            // textBoxストア名
            // 
            this.textBoxストア名.Location = new System.Drawing.Point(256, 201);
            this.textBoxストア名.Name = "textBoxストア名";
            this.textBoxストア名.Size = new System.Drawing.Size(621, 25);
            this.textBoxストア名.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(55, 204);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 18);
            this.label3.TabIndex = 7;
            this.label3.Text = "ストア名";
            // 
            // textBoxクライアントID
            // 
            this.textBoxクライアントID.Location = new System.Drawing.Point(256, 250);
            this.textBoxクライアントID.Name = "textBoxクライアントID";
            this.textBoxクライアントID.Size = new System.Drawing.Size(621, 25);
            this.textBoxクライアントID.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(55, 253);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 18);
            this.label4.TabIndex = 9;
            this.label4.Text = "クライアントID";
            // 
            // textBoxシークレット
            // 
            this.textBoxシークレット.Location = new System.Drawing.Point(256, 298);
            this.textBoxシークレット.Name = "textBoxシークレット";
            this.textBoxシークレット.Size = new System.Drawing.Size(621, 25);
            this.textBoxシークレット.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(55, 301);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(87, 18);
            this.label5.TabIndex = 11;
            this.label5.Text = "シークレット";
            // 
            // textBoxコールバックURL
            // 
            this.textBoxコールバックURL.Location = new System.Drawing.Point(256, 349);
            this.textBoxコールバックURL.Name = "textBoxコールバックURL";
            this.textBoxコールバックURL.Size = new System.Drawing.Size(621, 25);
            this.textBoxコールバックURL.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(55, 352);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 18);
            this.label6.TabIndex = 13;
            this.label6.Text = "コールバックURL";
            // 
            // textBox認可コード
            // 
            this.textBox認可コード.Location = new System.Drawing.Point(256, 403);
            this.textBox認可コード.Name = "textBox認可コード";
            this.textBox認可コード.Size = new System.Drawing.Size(200, 25);
            this.textBox認可コード.TabIndex = 16;
            this.textBox認可コード.TextChanged += new System.EventHandler(this.textBox認可コード_TextChanged);
            this.textBox認可コード.Leave += new System.EventHandler(this.textBox認可コード_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(55, 406);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(84, 18);
            this.label7.TabIndex = 15;
            this.label7.Text = "認可コード";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(55, 519);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(138, 18);
            this.label8.TabIndex = 17;
            this.label8.Text = "認可コード取得日";
            // 
            // dateTimePicker認可コード取得日
            // 
            this.dateTimePicker認可コード取得日.Location = new System.Drawing.Point(256, 514);
            this.dateTimePicker認可コード取得日.Name = "dateTimePicker認可コード取得日";
            this.dateTimePicker認可コード取得日.Size = new System.Drawing.Size(200, 25);
            this.dateTimePicker認可コード取得日.TabIndex = 18;
            // 
            // dateTimePickerリフレッシュトークン取得日
            // 
            this.dateTimePickerリフレッシュトークン取得日.Location = new System.Drawing.Point(256, 623);
            this.dateTimePickerリフレッシュトークン取得日.Name = "dateTimePickerリフレッシュトークン取得日";
            this.dateTimePickerリフレッシュトークン取得日.Size = new System.Drawing.Size(200, 25);
            this.dateTimePickerリフレッシュトークン取得日.TabIndex = 22;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(55, 628);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(189, 18);
            this.label9.TabIndex = 21;
            this.label9.Text = "リフレッシュトークン取得日";
            // 
            // textBoxリフレッシュトークン
            // 
            this.textBoxリフレッシュトークン.Location = new System.Drawing.Point(256, 571);
            this.textBoxリフレッシュトークン.Name = "textBoxリフレッシュトークン";
            this.textBoxリフレッシュトークン.Size = new System.Drawing.Size(621, 25);
            this.textBoxリフレッシュトークン.TabIndex = 20;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(55, 574);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(135, 18);
            this.label10.TabIndex = 19;
            this.label10.Text = "リフレッシュトークン";
            // 
            // button保存する
            // 
            this.button保存する.Location = new System.Drawing.Point(657, 775);
            this.button保存する.Name = "button保存する";
            this.button保存する.Size = new System.Drawing.Size(220, 55);
            this.button保存する.TabIndex = 23;
            this.button保存する.Text = "保存する";
            this.button保存する.UseVisualStyleBackColor = true;
            this.button保存する.Click += new System.EventHandler(this.button保存する_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(253, 448);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(624, 48);
            this.label11.TabIndex = 24;
            this.label11.Text = "コールバックURLに指定されたページのアドレスバーに「code=xxxxx&state=yyyyy」と値がセットされます。この「xxxxx」部分を認可コードとして入力ください。";
            // 
            // button認可コード取得
            // 
            this.button認可コード取得.Location = new System.Drawing.Point(469, 399);
            this.button認可コード取得.Name = "button認可コード取得";
            this.button認可コード取得.Size = new System.Drawing.Size(216, 32);
            this.button認可コード取得.TabIndex = 25;
            this.button認可コード取得.Text = "取得";
            this.button認可コード取得.UseVisualStyleBackColor = true;
            this.button認可コード取得.Click += new System.EventHandler(this.button認可コード取得_Click);
            // 
            // buttonトークン取得
            // 
            this.buttonトークン取得.Location = new System.Drawing.Point(431, 775);
            this.buttonトークン取得.Name = "buttonトークン取得";
            this.buttonトークン取得.Size = new System.Drawing.Size(220, 55);
            this.buttonトークン取得.TabIndex = 26;
            this.buttonトークン取得.Text = "トークン取得";
            this.buttonトークン取得.UseVisualStyleBackColor = true;
            this.buttonトークン取得.Click += new System.EventHandler(this.buttonトークン取得_Click);
            // 
            // textBox証明書ファイルパス
            // 
            this.textBox証明書ファイルパス.Location = new System.Drawing.Point(256, 670);
            this.textBox証明書ファイルパス.Name = "textBox証明書ファイルパス";
            this.textBox証明書ファイルパス.Size = new System.Drawing.Size(621, 25);
            this.textBox証明書ファイルパス.TabIndex = 28;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(55, 673);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(142, 18);
            this.label12.TabIndex = 27;
            this.label12.Text = "証明書ファイルパス";
            // 
            // textBox証明書ファイルパスワード
            // 
            this.textBox証明書ファイルパスワード.Location = new System.Drawing.Point(256, 719);
            this.textBox証明書ファイルパスワード.Name = "textBox証明書ファイルパスワード";
            this.textBox証明書ファイルパスワード.Size = new System.Drawing.Size(200, 25);
            this.textBox証明書ファイルパスワード.TabIndex = 30;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(55, 722);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(184, 18);
            this.label13.TabIndex = 29;
            this.label13.Text = "証明書ファイルパスワード";
            // 
            // 接続情報
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 868);
            this.Controls.Add(this.textBox証明書ファイルパスワード);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.textBox証明書ファイルパス);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.buttonトークン取得);
            this.Controls.Add(this.button認可コード取得);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.button保存する);
            this.Controls.Add(this.dateTimePickerリフレッシュトークン取得日);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.textBoxリフレッシュトークン);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.dateTimePicker認可コード取得日);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBox認可コード);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxコールバックURL);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxシークレット);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxクライアントID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxストア名);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxストアアカウント);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonYahooストア情報新規登録);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.comboBoxストア情報);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "接続情報";
            this.Text = "Yahoo!接続情報";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxストア情報;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonYahooストア情報新規登録;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxストアアカウント;
        private System.Windows.Forms.TextBox textBoxストア名;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxクライアントID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxシークレット;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxコールバックURL;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox認可コード;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DateTimePicker dateTimePicker認可コード取得日;
        private System.Windows.Forms.DateTimePicker dateTimePickerリフレッシュトークン取得日;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBoxリフレッシュトークン;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button button保存する;
        private System.Windows.Forms.ToolStripMenuItem バックアップファイルからの読み込みToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 削除ToolStripMenuItem;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button認可コード取得;
        private System.Windows.Forms.Button buttonトークン取得;
        private System.Windows.Forms.TextBox textBox証明書ファイルパス;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox証明書ファイルパスワード;
        private System.Windows.Forms.Label label13;
    }
}
