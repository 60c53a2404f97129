/*
 * Sends log lines and log-folder requests to a log plugin supplied as an Assembly. Each call scans
 * the plugin's types and creates a new instance of every concrete interfaceLog implementation,
 * then invokes it, so no instance is kept between calls. Both public methods return false with no
 * error text when the plugin is null, return false with the exception message in errinfo if
 * anything throws, and otherwise return true. A plugin with no matching types therefore returns
 * true even though nothing was logged.
 */
using System;
using System.Reflection;

namespace ECAddin.DORDAVIO.Control
{
    /// <summary>
    /// ログ出力コントロールクラス（dynamicLog プラグイン経由）
    /// </summary>
    public static class LogCtrl
    {
        /// <summary>
        /// ログ出力プラグインを介してログを出力します。プラグインが無い場合は何もしません。
        /// </summary>
        public static bool 出力(Assembly plugin, string message, out string errinfo)
        {
            errinfo = "";
            if (plugin == null)
            {
                return false; // 出力対象アドインは存在しない。
            }
            try
            {
                // Every implementation found receives the message; an exception from one of them
                // stops the rest and makes the call return false.
                foreach (interfaceMgr.interfaceLog fi in ログ(plugin))
                {
                    fi.OutputPrintLog("ECAddin", "log", message, false);
                }
            }
            catch (Exception ex)
            {
                errinfo = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// ログ出力プラグインを介してログフォルダを開きます。
        /// </summary>
        public static bool フォルダを開く(Assembly plugin, out string errinfo)
        {
            errinfo = "";
            if (plugin == null)
            {
                return false;
            }
            try
            {
                foreach (interfaceMgr.interfaceLog fi in ログ(plugin))
                {
                    fi.OpenLogFolder("");
                }
            }
            catch (Exception ex)
            {
                errinfo = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// プラグインに含まれる interfaceLog の実装クラスのインスタンスを作成します。
        /// </summary>
        private static System.Collections.Generic.List<interfaceMgr.interfaceLog> ログ(Assembly plugin)
        {
            var lst = new System.Collections.Generic.List<interfaceMgr.interfaceLog>();
            // GetTypes is called inside the callers' try block, so a type-load failure becomes a
            // false return with its message.
            foreach (Type type in plugin.GetTypes())
            {
                if (type.IsInterface || type.IsAbstract || !typeof(interfaceMgr.interfaceLog).IsAssignableFrom(type))
                {
                    continue;
                }
                // Needs a public parameterless constructor; otherwise Activator throws, and that
                // is reported as a false return.
                lst.Add((interfaceMgr.interfaceLog)Activator.CreateInstance(type));
            }
            return lst;
        }
    }
}
