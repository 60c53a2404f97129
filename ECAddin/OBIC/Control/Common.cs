/*
 * Loads plugin objects out of an assembly passed in by the caller. Each of the four factory
 * methods walks every type the assembly exposes, skips interfaces, and instantiates a matching
 * class through its parameterless constructor. The CSV, users and BCart API factories match by
 * exact class name, and the mapping factory matches by interface assignability. No exception
 * escapes: each method reports the exception text through msg and returns whatever instance it had
 * built so far, or null.
 */
using System;
using interfaceMgr;

namespace ECAddin.OBIC.Control
{
    /// <summary>
    /// プラグイン共通
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// CSV出力系I/Fのインスタンス生成
        /// </summary>
        /// <param name="plugindynamicCSV"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static interfaceMgr.interfaceCSV CreateInstanceCSV(System.Reflection.Assembly plugindynamicCSV, out string msg)
        {
            // Stays null when no type matches, so callers must check the result as well as msg.
            interfaceMgr.interfaceCSV rlt = null;
            msg = "";
            try
            {
                // GetTypes can throw when some types fail to load; that goes to the catch below
                // before anything is created, giving a null result with the loader's message.
                foreach (Type type in plugindynamicCSV.GetTypes())
                {
                    if (type.IsInterface)
                    {
                        continue;
                    }
                    else
                    {
                        switch (type.Name)
                        {
                            case "CSV":
                                // The 'as' cast yields null rather than throwing if a class named
                                // CSV does not implement interfaceCSV. The loop keeps going after
                                // a match, so a later class with the same simple name in another
                                // namespace replaces the earlier instance.
                                rlt = Activator.CreateInstance(type) as interfaceMgr.interfaceCSV;
                                break;
                            case "EnclosedCharacters":
                                break;
                            case "OutputTxtType":
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the scan, including a constructor that is missing or throws. An
                // instance created before the failure is still returned.
                msg = ex.Message;
            }

            return (rlt);
        }
        /// <summary>
        /// CaldaNorマッピング設定I/Fのインスタンス生成
        /// </summary>
        /// <param name="plugindynamicCaldanorCnvObic"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static interfaceMgr.interfaceCaldanorCnvObic CreateInstanceMapping(System.Reflection.Assembly plugindynamicCaldanorCnvObic, out string msg)
        {
            msg = "";
            interfaceMgr.interfaceCaldanorCnvObic rlt = null;
            try
            {
                foreach (Type type in plugindynamicCaldanorCnvObic.GetTypes())
                {
                    if (type.IsInterface)
                    {
                        continue;
                    }
                    else if (typeof(interfaceMgr.interfaceCaldanorCnvObic).IsAssignableFrom(type))
                    {
                                // Unlike the other factories, this one ignores names and takes any
                                // concrete class that implements interfaceCaldanorCnvObic.
                                // Abstract classes also pass the assignability test; creating one
                                // throws into the catch.
                                rlt = Activator.CreateInstance(type) as interfaceMgr.interfaceCaldanorCnvObic;
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }

            return (rlt);
        }
        /// <summary>
        ///  Bカート配送ツール ユーザー系I/Fのインスタンス生成
        /// </summary>
        /// <param name="plugindynamicBCartLogistics"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static interfaceMgr.interfaceBCartLogisticsUserCtrl CreateInstanceBCartLogisticsUserCtrl(System.Reflection.Assembly plugindynamicBCartLogistics, out string msg)
        {
            interfaceMgr.interfaceBCartLogisticsUserCtrl rlt = null;
            msg = "";
            try
            {
                foreach (Type type in plugindynamicBCartLogistics.GetTypes())
                {
                    if (type.IsInterface)
                    {
                        continue;
                    }
                    else
                    {
                        // Same name-based lookup as CreateInstanceCSV, keyed on the class name
                        // UsersCtrl.
                        switch (type.Name)
                        {
                            case "UsersCtrl":
                                rlt = Activator.CreateInstance(type) as interfaceMgr.interfaceBCartLogisticsUserCtrl;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return (rlt);
        }
        /// <summary>
        ///  Bカート配送ツール Bカート情報 I/Fのインスタンス生成
        /// </summary>
        /// <param name="plugindynamicBCartLogistics"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static interfaceMgr.interfaceBCartLogisticsBCartAPI CreateInstanceBCartLogisticsBCartAPI(System.Reflection.Assembly plugindynamicBCartLogistics, out string msg)
        {
            interfaceMgr.interfaceBCartLogisticsBCartAPI rlt = null;
            msg = "";
            try
            {
                foreach (Type type in plugindynamicBCartLogistics.GetTypes())
                {
                    if (type.IsInterface)
                    {
                        continue;
                    }
                    else
                    {
                        // Each call scans the assembly on its own, so the same assembly can be
                        // passed here and to CreateInstanceBCartLogisticsUserCtrl, and each picks
                        // its own class by name.
                        switch (type.Name)
                        {
                            case "BCartAPI":
                                rlt = Activator.CreateInstance(type) as interfaceMgr.interfaceBCartLogisticsBCartAPI;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return (rlt);
        }

    }
}
