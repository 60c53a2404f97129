/*
 * Keeps a list of store connection records (store name, token, status value) in storelist, read
 * and written through AppConfigStoreCtrl. Picking a name in the combo box copies the matching
 * record into the three text boxes. Saving or deleting changes storelist, persists the whole list,
 * then rebuilds the combo items. Loading a backup copies a chosen file over the configuration file
 * and reloads the list.
 */
using ECAddin.DORDAVIO.Control;
using ECAddin.DORDAVIO.Model;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace ECAddin.BCart.View
{
    public partial class 接続情報 : Form
    {
        /// <summary>
        /// ストア情報
        /// </summary>
        private List<StoreBCartAppConfModel> storelist = new List<StoreBCartAppConfModel>();
        public 接続情報()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because ini fills the combo box that it creates.
            ini();
        }

        private void ini()
        {
            this.storelist = AppConfigStoreCtrl.GetStoreInfoBCart();
            SetComboBox();
        }
        private void comboBoxストア情報_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Records are matched by name. If two share a name, Find returns the first; if none
            // match, the boxes stay cleared.
            StoreBCartAppConfModel get = storelist.Find(x => x.ストア名 == this.comboBoxストア情報.Text);

            this.textBoxストア名.Text = "";
            this.textBoxトークン.Text = "";
            this.textBoxステータス変更値.Text = "";
            if (get!=null)
            {
                this.textBoxストア名.Text = get.ストア名;
                this.textBoxトークン.Text = get.トークン;
                this.textBoxステータス変更値.Text = get.ステータス変更値;
            }
        }
        /// <summary>
        /// Only clears the inputs and rebuilds the combo items; nothing joins storelist until save.
        /// </summary>
        private void buttonBCartストア情報新規登録_Click(object sender, EventArgs e)
        {
            this.textBoxストア名.Text = "";
            this.textBoxトークン.Text = "";
            this.textBoxステータス変更値.Text = "";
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
            bool flag = false;
            foreach (StoreBCartAppConfModel model in storelist)
            {
                // Store name is the only key, so changing the name box and saving adds a new
                // record and leaves the old one in place. Every record with an equal name is
                // overwritten.
                if (model.ストア名 == this.textBoxストア名.Text)
                {
                    flag = true;
                    model.ストア名 = this.textBoxストア名.Text;
                    model.トークン = this.textBoxトークン.Text;
                    model.ステータス変更値 = this.textBoxステータス変更値.Text;
                }
            }
            // A blank name is not rejected and is added as a record of its own.
            if (!flag)
            {
                //新規登録
                StoreBCartAppConfModel model = new StoreBCartAppConfModel();
                model.ストア名 = this.textBoxストア名.Text;
                model.トークン = this.textBoxトークン.Text;
                model.ステータス変更値 = this.textBoxステータス変更値.Text;
                storelist.Add(model);
            }
            保存();
            SetComboBox();
        }
        private void バックアップファイルからの読み込みToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //ファイルを指定
            string source = FileSelecterCtrl.ファイルを開く("CONFIG", "config");
            // An empty path skips the copy and the reload.
            if (source != "")
            {
                //設定ファイルのフォルダを取得（ダイアログでカレントフォルダが変わっても変えない）
                string nowdirPath = AppConfCtrl.AppConfigDir;
                //保存先のパス
                string copyfilepath = System.IO.Path.Combine(nowdirPath, ConfigurationManager.AppSettings["AppConfigName"]);

                try
                {
                    // The true argument overwrites the existing configuration file. On failure the
                    // method returns before ini, so storelist keeps its earlier contents.
                    File.Copy(source, copyfilepath, true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "予期しないエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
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
            // Uses the name box, not the combo selection, and removes every record with that name.
            // It still saves when nothing matched.
            storelist.RemoveAll(x => x.ストア名 == this.textBoxストア名.Text);
            保存();
            SetComboBox();
        }
        /// <summary>
        /// アプリケーション設定ファイルへ録する
        /// </summary>
        private void 保存()
        {
            try
            {
                // A false result and a thrown exception lead to different titles: code 100 for
                // false, 200 or 300 for exceptions.
                bool res = AppConfigStoreCtrl.SetStoreInfoBCart(this.storelist);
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
                // A message containing 見つかりません gets code 300; any other exception gets code 200.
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
        private void SetComboBox()
        {
            // Items are rebuilt in storelist order; the text boxes and combo text are left
            // untouched.
            comboBoxストア情報.Items.Clear();
            foreach (StoreBCartAppConfModel x in this.storelist)
            {
                comboBoxストア情報.Items.Add(x.ストア名);
            }
        }
    }
}
