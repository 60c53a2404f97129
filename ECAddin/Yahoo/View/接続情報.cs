/*
 * Edits a list of store connection settings. Stores are loaded into storelist at construction, and
 * the one whose name is picked in the combo box is shown in the text boxes. Save, delete and
 * backup-load each change storelist, then write it out or reload it through AppConfigStoreCtrl.
 * Two buttons drive authorization: one opens an authorization URL built from the client ID and
 * callback URL, and the other exchanges the refresh token, or failing that the authorization code,
 * for a new refresh token. Dates are stored as yyyy-MM-dd HH:mm:ss strings and parsed back when a
 * store is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ECAddin.DORDAVIO.Control;
using ECAddin.DORDAVIO.Model;
using System.Diagnostics;
using ECAddin.Yahoo.Control;
using ECAddin.DORDAVIO;
using ECAddin.Yahoo.Model;
using Newtonsoft.Json;
using System.Web;
using System.Xml.Serialization;
using Excel = Microsoft.Office.Interop.Excel;
using System.Net.Http;
using System.Security.Cryptography;

namespace ECAddin.Yahoo.View
{
    public partial class 接続情報 : Form
    {
        /// <summary>
        /// In-memory copy of all stores. Every handler edits this list and 保存 writes the whole list
        /// back, so a backup load, which reassigns it, drops edits that were not saved.
        /// </summary>
        private List<StoreYahooAppConfModel> storelist = new List<StoreYahooAppConfModel>();
        /// <summary>
        /// Set by TextChanged and cleared on Leave, so the date is stamped only when the code box
        /// was edited since it last lost focus; Text assignments made by the other handlers also
        /// raise TextChanged and set it.
        /// </summary>
        private Boolean flgTextBox認可コードTextChanged = false;

        public 接続情報()
        {
            // Controls must exist before SetComboBox fills the combo box.
            InitializeComponent();
            storelist = AppConfigStoreCtrl.GetStoreInfoYahoo();
            SetComboBox();
        }

        private void バックアップファイルからの読み込みToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty path skips both the copy and the reload.
            string source = FileSelecterCtrl.ファイルを開く("CONFIG", "config");
            if (source != "")
            {
                // Overwrites the app config file with the chosen file, then rereads the stores so
                // storelist and the combo box match the file.
                System.IO.File.Copy(source, System.IO.Path.Combine(AppConfCtrl.AppConfigDir, System.Configuration.ConfigurationManager.AppSettings["AppConfigName"]), true);
                storelist = AppConfigStoreCtrl.GetStoreInfoYahoo();
                SetComboBox();
            }
        }

        private void 削除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("削除しますか。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Keeps every store whose account differs from the one in the text box, so all entries
            // sharing that account are dropped.
            List<StoreYahooAppConfModel> storelist_new = new List<StoreYahooAppConfModel>();

            foreach (var store in storelist)
            {
                if (store.ストアアカウント != this.textBoxストアアカウント.Text)
                {
                    storelist_new.Add(store);
                }
            }

            // Refills the existing list in place instead of replacing the reference.
            storelist.Clear();

            foreach (var store in storelist_new)
            {
                storelist.Add(store);
            }

            this.保存();
            // Clears the form and rebuilds the combo box so the removed store no longer appears.
            this.buttonYahooストア情報新規登録_Click(sender, e);
        }

        private void buttonYahooストア情報新規登録_Click(object sender, EventArgs e)
        {
            this.textBoxストアアカウント.Text = "";
            this.textBoxストア名.Text = "";
            this.textBoxクライアントID.Text = "";
            this.textBoxシークレット.Text = "";
            this.textBoxコールバックURL.Text = "";
            this.textBox認可コード.Text = "";
            this.dateTimePicker認可コード取得日.Value = DateTime.Now;
            this.textBoxリフレッシュトークン.Text = "";
            this.dateTimePickerリフレッシュトークン取得日.Value = DateTime.Now;
            this.textBox証明書ファイルパス.Text = "";
            this.textBox証明書ファイルパスワード.Text = "";
            // Items.Clear also clears the selection; a store entered now is only added to the list
            // when 保存 is pressed.
            this.SetComboBox();
        }

        private void comboBoxストア情報_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Looks up by display name, so with duplicate names the first match in storelist wins,
            // and a name not found leaves the form blank.
            StoreYahooAppConfModel store = storelist.Find(x => x.ストア名 == this.comboBoxストア情報.Text);

            // Blanks every field first so values from the previously shown store never carry over.
            this.textBoxストアアカウント.Text = "";
            this.textBoxストア名.Text = "";
            this.textBoxクライアントID.Text = "";
            this.textBoxシークレット.Text = "";
            this.textBoxコールバックURL.Text = "";
            this.textBox認可コード.Text = "";
            this.dateTimePicker認可コード取得日.Value = DateTime.Now;
            this.textBoxリフレッシュトークン.Text = "";
            this.dateTimePickerリフレッシュトークン取得日.Value = DateTime.Now;
            this.textBox証明書ファイルパス.Text = "";
            this.textBox証明書ファイルパスワード.Text = "";

            if (store != null)
            {
                this.textBoxストアアカウント.Text = store.ストアアカウント;
                this.textBoxストア名.Text = store.ストア名;
                this.textBoxクライアントID.Text = store.クライアントID;
                this.textBoxシークレット.Text = store.シークレット;
                this.textBoxコールバックURL.Text = store.コールバックURL;
                this.textBox認可コード.Text = store.認可コード;

                // If parsing fails the picker keeps the current time set above; an empty string
                // throws, and null converts to DateTime.MinValue, which the picker rejects, so
                // both exceptions are swallowed.
                try
                {
                    this.dateTimePicker認可コード取得日.Value = Convert.ToDateTime(store.認可コード取得日);
                }
                catch
                {

                }

                this.textBoxリフレッシュトークン.Text = store.リフレッシュトークン;

                try
                {
                    // Same fallback as above for the refresh-token date.
                    this.dateTimePickerリフレッシュトークン取得日.Value = Convert.ToDateTime(store.リフレッシュトークン取得日);
                }
                catch
                {

                }


                this.textBox証明書ファイルパス.Text = store.X509Path;
                this.textBox証明書ファイルパスワード.Text = store.X509PWD;
            }
        }

        private void textBox認可コード_TextChanged(object sender, EventArgs e)
        {
            flgTextBox認可コードTextChanged = true;
        }

        private void textBox認可コード_Leave(object sender, EventArgs e)
        {
            // Only a non-empty, edited code updates the acquisition date; clearing the box leaves
            // the old date.
            if (flgTextBox認可コードTextChanged && this.textBox認可コード.Text != "")
            {
                this.dateTimePicker認可コード取得日.Value = DateTime.Now;
            }
            flgTextBox認可コードTextChanged = false;
        }

        private void button保存する_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("保存しますか。\r\nストアアカウントが空欄の場合は登録されません。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Boolean flgMetch = false;

                // Matches by account, not by name, so a renamed store updates its entry, and every
                // entry with that account gets the form's values.
                foreach (var store in storelist)
                {
                    if (store.ストアアカウント == this.textBoxストアアカウント.Text)
                    {
                        flgMetch = true;
                        store.ストアアカウント = this.textBoxストアアカウント.Text;
                        store.ストア名 = this.textBoxストア名.Text;
                        store.クライアントID = this.textBoxクライアントID.Text;
                        store.シークレット = this.textBoxシークレット.Text;
                        store.コールバックURL = this.textBoxコールバックURL.Text;
                        store.認可コード = this.textBox認可コード.Text;
                        // Written in this format so the combo box handler can parse it back with
                        // Convert.ToDateTime.
                        store.認可コード取得日 = this.dateTimePicker認可コード取得日.Value.ToString("yyyy-MM-dd HH:mm:ss");
                        store.リフレッシュトークン = this.textBoxリフレッシュトークン.Text;
                        store.リフレッシュトークン取得日 = this.dateTimePickerリフレッシュトークン取得日.Value.ToString("yyyy-MM-dd HH:mm:ss");
                        store.X509Path = this.textBox証明書ファイルパス.Text;
                        store.X509PWD = this.textBox証明書ファイルパスワード.Text;
                    }
                }

                // No account matched, so the form's values become a new entry at the end of the
                // list.
                if (flgMetch == false)
                {
                    StoreYahooAppConfModel store = new StoreYahooAppConfModel();
                    store.ストアアカウント = this.textBoxストアアカウント.Text;
                    store.ストア名 = this.textBoxストア名.Text;
                    store.クライアントID = this.textBoxクライアントID.Text;
                    store.シークレット = this.textBoxシークレット.Text;
                    store.コールバックURL = this.textBoxコールバックURL.Text;
                    store.認可コード = this.textBox認可コード.Text;
                    store.認可コード取得日 = this.dateTimePicker認可コード取得日.Value.ToString("yyyy-MM-dd HH:mm:ss");
                    store.リフレッシュトークン = this.textBoxリフレッシュトークン.Text;
                    store.リフレッシュトークン取得日 = this.dateTimePickerリフレッシュトークン取得日.Value.ToString("yyyy-MM-dd HH:mm:ss");
                    store.X509Path = this.textBox証明書ファイルパス.Text;
                    store.X509PWD = this.textBox証明書ファイルパスワード.Text;
                    storelist.Add(store);
                }
                // Writes the whole list back; the combo box keeps its current items.
                this.保存();
            }
        }

        private void button認可コード取得_Click(object sender, EventArgs e)
        {
            // Builds an authorization-code request; only redirect_uri is URL-encoded, and the
            // other values are inserted as they are.
            string url = interfaceMgr.ApiHost.Base("Yahoo.AuthURL", "https://auth.login.yahoo.co.jp") + "/yconnect/v1/authorization";
            string client_id = this.textBoxクライアントID.Text;
            string redirect_uri = this.textBoxコールバックURL.Text;
            string scope = "openid";
            // state and nonce are fresh random values on every click.
            string state = CreateRandomString();
            string nonce = CreateRandomString();
            string display = "page";
            string prompt = "login";
            string max_age = "3600";

            string aURL = string.Format(url + "?response_type=code&client_id={0}&redirect_uri={1}&scope={2}&state={3}&nonce={4}&display={5}&prompt={6}&max_age={7}",
                                   client_id, System.Web.HttpUtility.UrlEncode(redirect_uri), scope, state, nonce, display, prompt, max_age);

            // Hands the URL to Process.Start; the user then copies the code from the callback page
            // into the code box.
            System.Diagnostics.Process.Start(aURL);
        }

        /// <summary>
        /// Returns 64 uppercase hex characters from 32 random bytes: BitConverter joins byte pairs
        /// with dashes, so bytes 0x1F,0xA0 give 1F-A0, and removing the dashes gives 1FA0.
        /// </summary>
        private static string CreateRandomString()
        {
            byte[] bytes = new byte[32];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        private void buttonトークン取得_Click(object sender, EventArgs e)
        {
            string err = "";

            // Tries the stored refresh token first; an empty result clears the box so the
            // authorization-code exchange below runs instead.
            if (this.textBoxリフレッシュトークン.Text != "")
            {
                var 取得トークン = トークン制御.GetToken(this.textBoxクライアントID.Text, this.textBoxシークレット.Text, this.textBoxリフレッシュトークン.Text, "V1", out err);
                if (取得トークン == "")
                {
                    this.textBoxリフレッシュトークン.Text = "";
                }
                // The date is stamped whether or not that attempt returned a token.
                this.dateTimePickerリフレッシュトークン取得日.Value = DateTime.Now;
            }

            // Runs when no refresh token was entered or the refresh attempt returned empty, and
            // stores the refresh token from the code exchange.
            if (this.textBoxリフレッシュトークン.Text == "")
            {
                var トークン = トークン制御.GetToken(this.textBoxクライアントID.Text, this.textBoxシークレット.Text, this.textBoxコールバックURL.Text, this.textBox認可コード.Text, "V1", out err);
                this.textBoxリフレッシュトークン.Text = トークン.refresh_token;
                this.dateTimePickerリフレッシュトークン取得日.Value = DateTime.Now;
            }

            // err holds the message from the last GetToken call made; any non-empty value is
            // reported and the success message is skipped.
            if (err != "")
            {
                MessageBox.Show("トークンの取得に失敗しました。" + "\r\n\r\n接続情報設定を確認してください。" + "\r\n\r\n" + err, "トークン取得失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("トークンの照会を実行しました。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// Persists storelist and maps each outcome to a dialog: false from SetStoreInfoYahoo gives
        /// code 100, an exception whose message contains the substring below gives 300, and any
        /// other exception gives 200.
        /// </summary>
        private void 保存()
        {
            try
            {
                if (AppConfigStoreCtrl.SetStoreInfoYahoo(storelist))
                {
                    MessageBox.Show("保存しました。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("保存できませんでした。情報に不備がないかご確認ください。", "失敗(100)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception ex)
            {
                if (ex.Message.IndexOf("見つかりません") >= 0)
                {
                    MessageBox.Show("保存できませんでした。", "失敗(300)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("保存できませんでした。情報に不備がないかご確認ください。", "失敗(200)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Lists store names in storelist order; the combo box handler maps the chosen name back to
        /// a store.
        /// </summary>
        private void SetComboBox()
        {
            this.comboBoxストア情報.Items.Clear();
            foreach (var store in storelist)
            {
                this.comboBoxストア情報.Items.Add(store.ストア名);
            }
        }
    }
}
