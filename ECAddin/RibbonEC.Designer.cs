namespace ECAddin
{
    partial class RibbonEC : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RibbonEC()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.tabECAddin = this.Factory.CreateRibbonTab();
            this.groupMenu = this.Factory.CreateRibbonGroup();
            this.menuECサイト切替 = this.Factory.CreateRibbonMenu();
            this.buttonYahoo = this.Factory.CreateRibbonButton();
            this.buttonAmazon = this.Factory.CreateRibbonButton();
            this.buttonRakuten = this.Factory.CreateRibbonButton();
            this.buttonBCart = this.Factory.CreateRibbonButton();
            this.buttonFoodLive = this.Factory.CreateRibbonButton();
            this.label選択中 = this.Factory.CreateRibbonLabel();
            this.buttonストア選択 = this.Factory.CreateRibbonButton();
            this.groupInfo = this.Factory.CreateRibbonGroup();
            this.buttonICONYahoo = this.Factory.CreateRibbonButton();
            this.buttonICONAmazon = this.Factory.CreateRibbonButton();
            this.buttonICONRakuten = this.Factory.CreateRibbonButton();
            this.buttonICONBCart = this.Factory.CreateRibbonButton();
            this.buttonICONFoodlive = this.Factory.CreateRibbonButton();
            this.group3 = this.Factory.CreateRibbonGroup();
            this.buttonデータ取得 = this.Factory.CreateRibbonButton();
            this.button配送番号返却 = this.Factory.CreateRibbonButton();
            this.button在庫更新 = this.Factory.CreateRibbonButton();
            this.groupBCartCnvObic = this.Factory.CreateRibbonGroup();
            this.buttonオービック変換 = this.Factory.CreateRibbonButton();
            this.buttonOBICマッピング情報保存 = this.Factory.CreateRibbonButton();
            this.groupログ = this.Factory.CreateRibbonGroup();
            this.buttonLogフォルダ = this.Factory.CreateRibbonButton();
            this.tab1.SuspendLayout();
            this.tabECAddin.SuspendLayout();
            this.groupMenu.SuspendLayout();
            this.groupInfo.SuspendLayout();
            this.group3.SuspendLayout();
            this.groupBCartCnvObic.SuspendLayout();
            this.groupログ.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.Groups.Add(this.group1);
            this.tab1.Label = "TabAddIns";
            this.tab1.Name = "tab1";
            this.tab1.Visible = false;
            // 
            // group1
            // 
            this.group1.Label = "group1";
            this.group1.Name = "group1";
            // 
            // tabECAddin
            // 
            this.tabECAddin.Groups.Add(this.groupMenu);
            this.tabECAddin.Groups.Add(this.groupInfo);
            this.tabECAddin.Groups.Add(this.group3);
            this.tabECAddin.Groups.Add(this.groupBCartCnvObic);
            this.tabECAddin.Groups.Add(this.groupログ);
            this.tabECAddin.Label = "ECAddin";
            this.tabECAddin.Name = "tabECAddin";
            // 
            // groupMenu
            // 
            this.groupMenu.Items.Add(this.menuECサイト切替);
            this.groupMenu.Items.Add(this.label選択中);
            this.groupMenu.Items.Add(this.buttonストア選択);
            this.groupMenu.Label = "ECサイト切替";
            this.groupMenu.Name = "groupMenu";
            // 
            // menuECサイト切替
            // 
            this.menuECサイト切替.Items.Add(this.buttonYahoo);
            this.menuECサイト切替.Items.Add(this.buttonAmazon);
            this.menuECサイト切替.Items.Add(this.buttonRakuten);
            this.menuECサイト切替.Items.Add(this.buttonBCart);
            this.menuECサイト切替.Items.Add(this.buttonFoodLive);
            this.menuECサイト切替.Label = "対象サイト";
            this.menuECサイト切替.Name = "menuECサイト切替";
            // 
            // buttonYahoo
            // 
            this.buttonYahoo.Image = global::ECAddin.Properties.Resources.yahoo;
            this.buttonYahoo.Label = "ヤフー";
            this.buttonYahoo.Name = "buttonYahoo";
            this.buttonYahoo.ShowImage = true;
            this.buttonYahoo.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonYahoo_Click);
            // 
            // buttonAmazon
            // 
            this.buttonAmazon.Image = global::ECAddin.Properties.Resources.amazon;
            this.buttonAmazon.Label = "アマゾン";
            this.buttonAmazon.Name = "buttonAmazon";
            this.buttonAmazon.ShowImage = true;
            this.buttonAmazon.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonAmazon_Click);
            // 
            // buttonRakuten
            // 
            this.buttonRakuten.Image = global::ECAddin.Properties.Resources.rakuten;
            this.buttonRakuten.Label = "楽天";
            this.buttonRakuten.Name = "buttonRakuten";
            this.buttonRakuten.ShowImage = true;
            this.buttonRakuten.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonRakuten_Click);
            // 
            // buttonBCart
            // 
            this.buttonBCart.Image = global::ECAddin.Properties.Resources.bcart;
            this.buttonBCart.Label = "BCart";
            this.buttonBCart.Name = "buttonBCart";
            this.buttonBCart.ShowImage = true;
            this.buttonBCart.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonBCart_Click);
            // 
            // buttonFoodLive
            // 
            this.buttonFoodLive.Label = "フードライブ";
            this.buttonFoodLive.Name = "buttonFoodLive";
            this.buttonFoodLive.ShowImage = true;
            this.buttonFoodLive.Visible = false;
            this.buttonFoodLive.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonFoodLive_Click);
            // 
            // label選択中
            // 
            this.label選択中.Label = "　";
            this.label選択中.Name = "label選択中";
            this.label選択中.Visible = false;
            // 
            // buttonストア選択
            // 
            this.buttonストア選択.Label = "ストア選択";
            this.buttonストア選択.Name = "buttonストア選択";
            this.buttonストア選択.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonストア選択_Click);
            // 
            // groupInfo
            // 
            this.groupInfo.Items.Add(this.buttonICONYahoo);
            this.groupInfo.Items.Add(this.buttonICONAmazon);
            this.groupInfo.Items.Add(this.buttonICONRakuten);
            this.groupInfo.Items.Add(this.buttonICONBCart);
            this.groupInfo.Items.Add(this.buttonICONFoodlive);
            this.groupInfo.Label = "　";
            this.groupInfo.Name = "groupInfo";
            // 
            // buttonICONYahoo
            // 
            this.buttonICONYahoo.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonICONYahoo.Image = global::ECAddin.Properties.Resources.yahoo;
            this.buttonICONYahoo.Label = "Yahoo!";
            this.buttonICONYahoo.Name = "buttonICONYahoo";
            this.buttonICONYahoo.ShowImage = true;
            this.buttonICONYahoo.Visible = false;
            this.buttonICONYahoo.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonICONYahoo_Click);
            // 
            // buttonICONAmazon
            // 
            this.buttonICONAmazon.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonICONAmazon.Image = global::ECAddin.Properties.Resources.amazon;
            this.buttonICONAmazon.Label = "Amazon";
            this.buttonICONAmazon.Name = "buttonICONAmazon";
            this.buttonICONAmazon.ShowImage = true;
            this.buttonICONAmazon.Visible = false;
            this.buttonICONAmazon.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonICONAmazon_Click);
            // 
            // buttonICONRakuten
            // 
            this.buttonICONRakuten.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonICONRakuten.Image = global::ECAddin.Properties.Resources.rakuten;
            this.buttonICONRakuten.Label = "楽天";
            this.buttonICONRakuten.Name = "buttonICONRakuten";
            this.buttonICONRakuten.ShowImage = true;
            this.buttonICONRakuten.Visible = false;
            this.buttonICONRakuten.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonICONRakuten_Click);
            // 
            // buttonICONBCart
            // 
            this.buttonICONBCart.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonICONBCart.Image = global::ECAddin.Properties.Resources.bcart;
            this.buttonICONBCart.Label = "BCart";
            this.buttonICONBCart.Name = "buttonICONBCart";
            this.buttonICONBCart.ShowImage = true;
            this.buttonICONBCart.Visible = false;
            this.buttonICONBCart.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonICONBCart_Click);
            // 
            // buttonICONFoodlive
            // 
            this.buttonICONFoodlive.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonICONFoodlive.Label = "フードライブ";
            this.buttonICONFoodlive.Name = "buttonICONFoodlive";
            this.buttonICONFoodlive.ShowImage = true;
            this.buttonICONFoodlive.Visible = false;
            this.buttonICONFoodlive.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonICONFoodlive_Click);
            // 
            // group3
            // 
            this.group3.Items.Add(this.buttonデータ取得);
            this.group3.Items.Add(this.button配送番号返却);
            this.group3.Items.Add(this.button在庫更新);
            this.group3.Label = "データ連携";
            this.group3.Name = "group3";
            // 
            // buttonデータ取得
            // 
            this.buttonデータ取得.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonデータ取得.Image = global::ECAddin.Properties.Resources.download_fileG64;
            this.buttonデータ取得.Label = "データ取得";
            this.buttonデータ取得.Name = "buttonデータ取得";
            this.buttonデータ取得.ShowImage = true;
            this.buttonデータ取得.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonデータ取得_Click);
            // 
            // button配送番号返却
            // 
            this.button配送番号返却.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.button配送番号返却.Enabled = false;
            this.button配送番号返却.Image = global::ECAddin.Properties.Resources.uploadg64;
            this.button配送番号返却.Label = "配送番号返却";
            this.button配送番号返却.Name = "button配送番号返却";
            this.button配送番号返却.ShowImage = true;
            this.button配送番号返却.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button配送番号返却_Click);
            // 
            // button在庫更新
            // 
            this.button在庫更新.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.button在庫更新.Image = global::ECAddin.Properties.Resources.boxg64;
            this.button在庫更新.Label = "在庫更新";
            this.button在庫更新.Name = "button在庫更新";
            this.button在庫更新.ShowImage = true;
            this.button在庫更新.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button在庫更新_Click);
            // 
            // groupBCartCnvObic
            // 
            this.groupBCartCnvObic.Items.Add(this.buttonオービック変換);
            this.groupBCartCnvObic.Items.Add(this.buttonOBICマッピング情報保存);
            this.groupBCartCnvObic.Label = "OBIC変換";
            this.groupBCartCnvObic.Name = "groupBCartCnvObic";
            this.groupBCartCnvObic.Visible = false;
            // 
            // buttonオービック変換
            // 
            this.buttonオービック変換.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonオービック変換.Image = global::ECAddin.Properties.Resources.interface64;
            this.buttonオービック変換.Label = "CSV出力";
            this.buttonオービック変換.Name = "buttonオービック変換";
            this.buttonオービック変換.ShowImage = true;
            this.buttonオービック変換.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonオービック変換_Click);
            // 
            // buttonOBICマッピング情報保存
            // 
            this.buttonOBICマッピング情報保存.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonOBICマッピング情報保存.Image = global::ECAddin.Properties.Resources.sort32;
            this.buttonOBICマッピング情報保存.Label = "マッピング";
            this.buttonOBICマッピング情報保存.Name = "buttonOBICマッピング情報保存";
            this.buttonOBICマッピング情報保存.ShowImage = true;
            this.buttonOBICマッピング情報保存.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonOBICマッピング情報保存_Click);
            // 
            // groupログ
            // 
            this.groupログ.Items.Add(this.buttonLogフォルダ);
            this.groupログ.Label = "ログ";
            this.groupログ.Name = "groupログ";
            this.groupログ.Visible = false;
            // 
            // buttonLogフォルダ
            // 
            this.buttonLogフォルダ.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonLogフォルダ.Image = global::ECAddin.Properties.Resources.files_and_folders64;
            this.buttonLogフォルダ.Label = "ログ";
            this.buttonLogフォルダ.Name = "buttonLogフォルダ";
            this.buttonLogフォルダ.ShowImage = true;
            this.buttonLogフォルダ.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonLogフォルダ_Click);
            // 
            // RibbonEC
            // 
            this.Name = "RibbonEC";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tab1);
            this.Tabs.Add(this.tabECAddin);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.RibbonEC_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.tabECAddin.ResumeLayout(false);
            this.tabECAddin.PerformLayout();
            this.groupMenu.ResumeLayout(false);
            this.groupMenu.PerformLayout();
            this.groupInfo.ResumeLayout(false);
            this.groupInfo.PerformLayout();
            this.group3.ResumeLayout(false);
            this.group3.PerformLayout();
            this.groupBCartCnvObic.ResumeLayout(false);
            this.groupBCartCnvObic.PerformLayout();
            this.groupログ.ResumeLayout(false);
            this.groupログ.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        private Microsoft.Office.Tools.Ribbon.RibbonTab tabECAddin;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupログ;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupMenu;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menuECサイト切替;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group3;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupBCartCnvObic;
        public Microsoft.Office.Tools.Ribbon.RibbonGroup groupInfo;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel label選択中;
    }

    partial class ThisRibbonCollection
    {
        internal RibbonEC RibbonEC
        {
            get { return this.GetRibbon<RibbonEC>(); }
        }
    }
}
