/*
 * Reads and writes single key/value entries in an XML settings file. The file's name is the
 * running program's own AppSettings entry "AppConfigName", and its folder is AppConfigDir.
 * GetAppConfig and SetAppConfig build the path the same way. Both call CreateAppConfig first when
 * the file is absent, so the first read or write of any key produces the full default file. Each
 * call loads the whole file with XmlDocument and scans the appSettings children for add elements
 * whose key attribute matches; SetAppConfig then saves the whole document back. Nothing is cached
 * between calls, so every call sees the file as it is on disk at that moment.
 */
using System;
using System.Text;
using ECAddin.DORDAVIO.Model;
using System.Reflection;
using System.Configuration;
using System.Xml;
using System.Windows.Forms;

namespace ECAddin.DORDAVIO.Control
{
    /// <summary>
    /// AppConfigファイルコントロールクラス
    /// </summary>
    public static class AppConfCtrl
    {
        /// <summary>
        /// AppConfigファイルのあるフォルダ（最初に使われた時のカレントフォルダ。後でファイル選択などによりカレントフォルダが変わっても変えない）
        /// </summary>
        public static string AppConfigDir { get; set; } = System.Environment.CurrentDirectory;

        /// <summary>
        /// AppConfigファイルから指定要素の値を取得して返す
        /// </summary>
        /// <param name="keyName">キー名</param>
        /// <returns>値</returns>
        public static string GetAppConfig(string keyName)
        {
            // Stays "" when no add element matches keyName, so a caller cannot tell a missing key
            // from a key whose value is empty.
            string strkeyvalue = "";
            //ソリューションパスを取得（MyDoc）
            Assembly myAssembly = Assembly.GetCallingAssembly();
            // AppConfigDir is set from Environment.CurrentDirectory when the type is initialized
            // and is not re-read here, so a later change of the current folder does not move the
            // settings file unless a caller assigns AppConfigDir.
            string strDllPath = AppConfigDir;
            // Trailing backslashes are removed before combining, so a folder given with or without
            // a final backslash yields the same path. If the program's own AppSettings has no
            // "AppConfigName", Path.Combine receives null and throws ArgumentNullException outside
            // the try block below.
            string strExeDir = strDllPath.TrimEnd('\\');
            //AppConfigファイルパスを作る
            string strAppConfigPath = System.IO.Path.Combine(strExeDir, ConfigurationManager.AppSettings["AppConfigName"]);
            // A missing file is created from the default content before loading, so a first-time
            // lookup returns that content's value for keyName, or "" when it lacks the key.
            if (!System.IO.File.Exists(strAppConfigPath))
            {//ファイルが存在しなかった場合ファイルを作る
                //ファイル作成
                CreateAppConfig(strAppConfigPath);
            }

            // Load, navigation and attribute errors are all caught below and rethrown as a plain
            // Exception carrying only the original message; errors from CreateAppConfig above are
            // not caught here.
            try
            {
                //Xmlドキュメントを作る
                System.Xml.XmlDocument strAppConfigXml = new System.Xml.XmlDocument();
                // Load throws if the file is not well-formed XML. The indexers below yield null
                // when configuration or appSettings is missing, which then fails inside this try.
                strAppConfigXml.Load(strAppConfigPath);
                //appSettingsタグ
                System.Xml.XmlNode node = strAppConfigXml["configuration"]["appSettings"];
                // Enumerating an XmlNode visits all of its child nodes, including comment nodes
                // named "#comment", so the Name test below keeps only add elements.
                foreach (System.Xml.XmlNode xnode in node)
                {
                    if (xnode.Name == "add")
                    {

                        // GetNamedItem returns null for an absent attribute, so an add element
                        // without a key attribute throws here. The loop does not stop at a match:
                        // if a key appears more than once, the last occurrence wins.
                        if (keyName == xnode.Attributes.GetNamedItem("key").Value)
                        {
                            strkeyvalue = xnode.Attributes.GetNamedItem("value").Value;
                        }
                    }

                }
            }
            catch(Exception ex)
            {
                // The original exception is not attached as InnerException; only its message text
                // is kept, behind a fixed prefix.
                throw new Exception("構成ファイルの取得に失敗:" + ex.Message);
            }
            //取得できた値を返す　該当なければ""
            return strkeyvalue;
        }

        /// <summary>
        /// AppConfigファイルの指定要素の値を更新する
        /// </summary>
        /// <param name="keyName">キー名</param>
        /// <param name="keyValule">変更後の値</param>
        /// <returns>結果</returns>
        public static bool SetAppConfig(string keyName,string keyValule)
        {
            // Callers get true on success, and every failure surfaces as an exception from the
            // catch below.
            bool ret = true;
            //ソリューションパスを取得（MyDoc）
            Assembly myAssembly = Assembly.GetCallingAssembly();
            // Unlike GetAppConfig, the folder is not trimmed, but Path.Combine keeps a single
            // separator either way, so both methods build the same path.
            string strDllPath = AppConfigDir;
            //AppConfigファイルパスを作る
            string strAppConfigPath = System.IO.Path.Combine(strDllPath, ConfigurationManager.AppSettings["AppConfigName"]);
            // Creating the default file first means the keys it lists can be updated even when no
            // file existed yet.
            if (!System.IO.File.Exists(strAppConfigPath))
            {//ファイルが存在しなかった場合ファイルを作る
                //ファイル作成
                CreateAppConfig(strAppConfigPath);
            }
            try
            {
                //Xmlドキュメントを作る
                System.Xml.XmlDocument strAppConfigXml = new System.Xml.XmlDocument();
                // Each call is a full load-and-save cycle, so writing N keys costs N reads and N
                // writes of the file.
                strAppConfigXml.Load(strAppConfigPath);
                //appSettingsタグ
                System.Xml.XmlNode node = strAppConfigXml["configuration"]["appSettings"];
                foreach (System.Xml.XmlNode xnode in node)
                {
                    if (xnode.Name == "add")
                    {

                        // Only existing add elements are changed. When keyName is absent nothing
                        // is inserted, yet the document is still saved. Every element carrying
                        // this key is updated, not just the first.
                        if (keyName == xnode.Attributes.GetNamedItem("key").Value)
                        {
                            //存在するなら更新
                            xnode.Attributes.GetNamedItem("value").Value = keyValule;
                        }
                    }

                }
                //保存
                strAppConfigXml.Save(strAppConfigPath);
            }
            catch (Exception ex)
            {
                ret = false;
                // As in GetAppConfig, the original exception is reduced to its message.
                throw new Exception("構成ファイルの更新に失敗:" + ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// アプリケーションの設定ファイルを新規に作成する
        /// </summary>
        /// <param name="appConfigPath">作成するアプリケーションの設定ファイルのパス</param>
        private static void CreateAppConfig(string appConfigPath)
        {
            // A failure to open or write the file is rethrown with a prefixed message. Because
            // GetAppConfig and SetAppConfig call this method before their own try blocks, that
            // exception reaches their callers unchanged.
            try
            {
                //アプリケーションの設定ファイル作成ファイルの作成
                System.IO.StreamWriter writer = null;
                try
                {
                    // Passing false for append truncates any existing file. new UTF8Encoding()
                    // writes UTF-8 without a byte order mark, matching the encoding declared on
                    // the first line.
                    writer = new System.IO.StreamWriter(appConfigPath, false, new UTF8Encoding());

                    writer.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                    writer.WriteLine("<configuration>");
                    writer.WriteLine("<appSettings>");
                    // The default content holds AppConfigName itself, YahooStoreCount set to 1,
                    // and nine keys for each of YahooStore1 to YahooStore5. It has no X509 keys
                    // and no BCartStore, AmazonStore or RakutenStore keys. Since SetAppConfig
                    // never adds elements, only keys written here can later be updated in a
                    // freshly created file.
                    writer.WriteLine("  <add key =\"AppConfigName\" value=\"ECAddin.exe.config\" />");
                    writer.WriteLine("  <add key =\"YahooStoreCount\" value=\"1\" />");
                    writer.WriteLine("  <add key =\"YahooStore1.ストアアカウント\" value=\"ストアアカウント\" />");
                    writer.WriteLine("  <add key =\"YahooStore1.ストア名\" value=\"ストアアカウント名を入力してください。\" />");
                    writer.WriteLine("  <add key =\"YahooStore1.クライアントID\" value=\"デベロッパーネットワークよりクライアントIDを取得してください。\" />");
                    writer.WriteLine("  <add key =\"YahooStore1.シークレット\" value=\"デベロッパーネットワークよりシークレットを取得してください。\" />");
                    writer.WriteLine("  <add key =\"YahooStore1.コールバックURL\" value=\"お客様のヤフー店URLを入力してください。\" />");
                    writer.WriteLine("  <add key =\"YahooStore1.認可コード\" value=\"取得した認可コードを入力してください。\" />");
                    // Both date entries of slot 1 get today's date followed by a literal 00:00:00,
                    // not the current clock time.
                    writer.WriteLine("  <add key =\"YahooStore1.認可コード取得日\" value=\"" + System.DateTime.Now.ToString("yyyy-MM-dd 00:00:00") + "\" />");
                    writer.WriteLine("  <add key =\"YahooStore1.リフレッシュトークン\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore1.リフレッシュトークン取得日\" value=\"" + System.DateTime.Now.ToString("yyyy-MM-dd 00:00:00") + "\" />");
                    writer.WriteLine("  <add key =\"YahooStore2.ストアアカウント\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore2.ストア名\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore2.クライアントID\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore2.シークレット\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore2.コールバックURL\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore2.認可コード\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore2.認可コード取得日\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore2.リフレッシュトークン\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore2.リフレッシュトークン取得日\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore3.ストアアカウント\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore3.ストア名\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore3.クライアントID\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore3.シークレット\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore3.コールバックURL\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore3.認可コード\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore3.認可コード取得日\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore3.リフレッシュトークン\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore3.リフレッシュトークン取得日\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore4.ストアアカウント\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore4.ストア名\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore4.クライアントID\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore4.シークレット\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore4.コールバックURL\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore4.認可コード\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore4.認可コード取得日\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore4.リフレッシュトークン\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore4.リフレッシュトークン取得日\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore5.ストアアカウント\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore5.ストア名\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore5.クライアントID\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore5.シークレット\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore5.コールバックURL\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore5.認可コード\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore5.認可コード取得日\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore5.リフレッシュトークン\" value=\"\" />");
                    writer.WriteLine("  <add key =\"YahooStore5.リフレッシュトークン取得日\" value=\"\" />");

                    writer.WriteLine("</appSettings>");
                    // This section registers client membership and role providers, both with an
                    // empty serviceUri. It is written as plain text and is never read by
                    // GetAppConfig, which looks only under appSettings.
                    writer.WriteLine("<system.web>");
                    writer.WriteLine("<membership defaultProvider =\"ClientAuthenticationMembershipProvider\">");
                    writer.WriteLine("  <providers>");
                    writer.WriteLine("  <add name =\"ClientAuthenticationMembershipProvider\" type=\"System.Web.ClientServices.Providers.ClientFormsAuthenticationMembershipProvider, System.Web.Extensions, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35\" serviceUri=\"\" />");
                    writer.WriteLine("  </providers>");
                    writer.WriteLine("</membership>");
                    writer.WriteLine("<roleManager defaultProvider =\"ClientRoleProvider\" enabled=\"true\">");
                    writer.WriteLine("  <providers>");
                    writer.WriteLine("  <add name =\"ClientRoleProvider\" type=\"System.Web.ClientServices.Providers.ClientRoleProvider, System.Web.Extensions, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35\" serviceUri=\"\" cacheTimeout=\"86400\" />");
                    writer.WriteLine("  </providers>");
                    writer.WriteLine("</roleManager>");
                    writer.WriteLine("</system.web>");
                    writer.WriteLine("</configuration>");
                    writer.Close();

                }
                finally
                {
                    // Closes the writer even when a write fails partway, so the file handle is
                    // released before the exception is wrapped; the partly written file stays on
                    // disk.
                    if (writer != null) writer.Close();
                }

            }
            catch (Exception ex)
            {
                throw new Exception("構成ファイルの作成に失敗:" + ex.Message);
            }
        }
    }
}
