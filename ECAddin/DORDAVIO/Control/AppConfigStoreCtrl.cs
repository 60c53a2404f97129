/*
 * Converts lists of per-store settings models to numbered keys in the file handled by AppConfCtrl,
 * and back, with one Get/Set pair per store type. A Get method reads a count key such as
 * YahooStoreCount, then reads each field of slots 1 to count through GetAppConfig. A Set method
 * renumbers the entries it keeps from 1, writes each field with SetAppConfig, and writes the count
 * last. Every field goes through its own call, so each field costs a full load of the file, and
 * for Set also a save. GetStoreNameList builds on the Get methods to list one identifying field
 * per store.
 */
using ECAddin.DORDAVIO.Model;
using System;
using System.Collections.Generic;

namespace ECAddin.DORDAVIO.Control
{
    /// <summary>
    /// AppConfigストア情報管理クラス
    /// </summary>
    public static class AppConfigStoreCtrl
    {
        /// <summary>
        /// AppConfigファイルからYahooストア情報を取得して返す
        /// </summary>
        /// <returns></returns>
        public static List<StoreYahooAppConfModel> GetStoreInfoYahoo()
        {
            List<StoreYahooAppConfModel> lst = new List<StoreYahooAppConfModel>();
            // count stays 0 when the count key is missing, empty or not an integer. GetAppConfig
            // returns "" for a missing key, Convert.ToInt32("") throws FormatException, and the
            // empty catch swallows it, so the method returns an empty list. File errors raised by
            // GetAppConfig in this first call are swallowed the same way.
            int count = 0;
            try
            {
                count = Convert.ToInt32(AppConfCtrl.GetAppConfig("YahooStoreCount"));
            }
            catch { }
            try
            {
                if (count > 0)
                {
                    // Slots are numbered from 1 up to and including count; for count 2,
                    // YahooStore1.* is read, then YahooStore2.*.
                    for (int i = 1; i < (count + 1); i++)
                    {
                        StoreYahooAppConfModel strInfo = new StoreYahooAppConfModel();
                        strInfo.ストアアカウント = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".ストアアカウント");
                        strInfo.ストア名 = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".ストア名");
                        strInfo.クライアントID = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".クライアントID");
                        strInfo.シークレット = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".シークレット");
                        strInfo.コールバックURL = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".コールバックURL");
                        strInfo.認可コード = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".認可コード");
                        strInfo.認可コード取得日 = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".認可コード取得日");
                        strInfo.リフレッシュトークン = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".リフレッシュトークン");
                        strInfo.リフレッシュトークン取得日 = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".リフレッシュトークン取得日");
                        // A field whose key is absent comes back as "", which is the case for
                        // .X509.Path and .X509.PWD in a freshly created default file.
                        strInfo.X509Path = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".X509.Path");
                        strInfo.X509PWD = AppConfCtrl.GetAppConfig("YahooStore" + i.ToString() + ".X509.PWD");
                        lst.Add(strInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // The rewrap keeps the message but passes ex.InnerException rather than ex itself,
                // so the caught exception's type and stack trace are not carried along.
                throw new Exception(ex.Message, ex.InnerException);
            }
            return lst;
        }
        /// <summary>
        /// AppConfigファイルにYahooストア情報を設定(上書き)
        /// </summary>
        /// <returns></returns>
        public static bool SetStoreInfoYahoo(List<StoreYahooAppConfModel> lst)
        {
            // Returns true or throws; the catch sets false and then rethrows.
            bool ret = true;
            try
            {
                int cnt = 0;
                // Entries whose ストアアカウント is "" are skipped, and the rest are renumbered
                // consecutively. For the list [A, "", B], A goes to slot 1, B to slot 2, and
                // YahooStoreCount becomes 2. A null ストアアカウント is not equal to "" and is kept.
                foreach (StoreYahooAppConfModel strInfo in lst)
                {
                    if (strInfo.ストアアカウント != "") { 
                        cnt = cnt + 1;
                        // Values take effect only in slots whose keys already exist in the file,
                        // because SetAppConfig updates add elements but never adds them. Slots
                        // above the new count keep their old values but are not read, since
                        // GetStoreInfoYahoo stops at the count.
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".ストアアカウント", strInfo.ストアアカウント);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".ストア名", strInfo.ストア名);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".クライアントID", strInfo.クライアントID);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".シークレット", strInfo.シークレット);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".コールバックURL", strInfo.コールバックURL);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".認可コード", strInfo.認可コード);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".認可コード取得日", strInfo.認可コード取得日);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".リフレッシュトークン", strInfo.リフレッシュトークン);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".リフレッシュトークン取得日", strInfo.リフレッシュトークン取得日);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".X509.Path", strInfo.X509Path);
                        AppConfCtrl.SetAppConfig("YahooStore" + cnt.ToString() + ".X509.PWD", strInfo.X509PWD);
                    }
                }
                // The count is written after the slots, so a failure partway leaves the previous
                // count in the file alongside partly updated slots.
                AppConfCtrl.SetAppConfig("YahooStoreCount", cnt.ToString());
            }
            catch (Exception ex)
            {
                ret = false;
                // Same rewrap as in GetStoreInfoYahoo.
                throw new Exception(ex.Message, ex.InnerException);
            }
            return ret;
        }
        /// <summary>
        /// ストア名を取得
        /// ectype
        /// 1:Yahoo
        /// 2:Amazon
        /// 3:Rakuten
        /// 4:BCart
        /// 5:FoodLive
        /// </summary>
        /// <param name="ectype"></param>
        /// <returns></returns>
        public static List<string> GetStoreNameList(int ectype)
        {
            // FoodLive, and any ectype matching no case, yield an empty list.
            List<string> storelst = new List<string>();
            switch (ectype)
            {
                // Each case compares ectype with the ECType member cast to int. Exceptions thrown
                // by the Get methods propagate to the caller.
                case (int)ECType.Yahoo:
                    List<StoreYahooAppConfModel> yahoolst = new List<StoreYahooAppConfModel>();
                    yahoolst = GetStoreInfoYahoo();
                    foreach (StoreYahooAppConfModel model in yahoolst)
                    {
                        storelst.Add(model.ストアアカウント);
                    }
                    break;
                case (int)ECType.Amazon:
                    List<StoreAmazonAppConfModel> amzlst = new List<StoreAmazonAppConfModel>();
                    amzlst = GetStoreInfoAmazon();
                    foreach (StoreAmazonAppConfModel model in amzlst)
                    {
                        storelst.Add(model.ストアアカウント);
                    }
                    break;
                case (int)ECType.Rakuten:
                    List<StoreRakutenAppConfModel> rakuten = new List<StoreRakutenAppConfModel>();
                    rakuten = GetStoreInfoRakuten();
                    foreach (StoreRakutenAppConfModel model in rakuten)
                    {
                        // Rakuten stores are listed by ストア番号, the same field SetStoreInfoRakuten
                        // tests to decide whether to keep an entry.
                        storelst.Add(model.ストア番号);
                    }
                    break;
                case (int)ECType.BCart:
                    List<StoreBCartAppConfModel> bCart = new List<StoreBCartAppConfModel>();
                    bCart = GetStoreInfoBCart();
                    foreach (StoreBCartAppConfModel model in bCart)
                    {
                        // BCart stores are listed by ストア名, the field SetStoreInfoBCart tests to
                        // keep an entry.
                        storelst.Add(model.ストア名);
                    }
                    break;
                case (int)ECType.FoodLive:

                    // This case adds nothing, so the list stays empty.
                    break;
            }
            return storelst;
        }
        /// <summary>
        /// AppConfigファイルからBCartストア情報を取得して返す
        /// </summary>
        /// <returns></returns>
        public static List<StoreBCartAppConfModel> GetStoreInfoBCart()
        {
            List<StoreBCartAppConfModel> lst = new List<StoreBCartAppConfModel>();
            int count = 0;
            try
            {
                // Same count handling as GetStoreInfoYahoo. The default file written by
                // AppConfCtrl has no BCartStoreCount, so on such a file the count is 0 and the
                // list is empty.
                count = Convert.ToInt32(AppConfCtrl.GetAppConfig("BCartStoreCount"));
            }
            catch { }
            try
            {
                if (count > 0)
                {
                    // Reads three fields per slot, from BCartStore1.* up to the slot numbered
                    // count.
                    for (int i = 1; i < (count + 1); i++)
                    {
                        StoreBCartAppConfModel strInfo = new StoreBCartAppConfModel();
                        strInfo.ストア名 = AppConfCtrl.GetAppConfig("BCartStore" + i.ToString() + ".ストア名");
                        strInfo.トークン = AppConfCtrl.GetAppConfig("BCartStore" + i.ToString() + ".トークン");
                        strInfo.ステータス変更値 = AppConfCtrl.GetAppConfig("BCartStore" + i.ToString() + ".ステータス変更値");
                        lst.Add(strInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                // Same rewrap as in GetStoreInfoYahoo: the message is kept, and the caught
                // exception's own inner exception is passed on.
                throw new Exception(ex.Message, ex.InnerException);
            }
            return lst;
        }
        /// <summary>
        /// AppConfigファイルにBCartストア情報を設定(上書き)
        /// </summary>
        /// <returns></returns>
        public static bool SetStoreInfoBCart(List<StoreBCartAppConfModel> lst)
        {
            bool ret = true;
            try
            {
                int cnt = 0;
                foreach (StoreBCartAppConfModel strInfo in lst)
                {
                    // Entries whose ストア名 is "" are dropped, and the rest are renumbered from 1.
                    if (strInfo.ストア名 != "")
                    {
                        cnt = cnt + 1;
                        // As in the other Set methods, these updates take effect only where
                        // BCartStore keys already exist in the file; the default file contains
                        // none.
                        AppConfCtrl.SetAppConfig("BCartStore" + cnt.ToString() + ".ストア名", strInfo.ストア名);
                        AppConfCtrl.SetAppConfig("BCartStore" + cnt.ToString() + ".トークン", strInfo.トークン);
                        AppConfCtrl.SetAppConfig("BCartStore" + cnt.ToString() + ".ステータス変更値", strInfo.ステータス変更値);
                    }
                }
                // Written last; it equals the number of entries kept, not the length of lst.
                AppConfCtrl.SetAppConfig("BCartStoreCount", cnt.ToString());
            }
            catch (Exception ex)
            {
                ret = false;
                throw new Exception(ex.Message, ex.InnerException);
            }
            return ret;
        }
        /// <summary>
        /// AppConfigファイルからAmazonストア情報を取得して返す
        /// </summary>
        /// <returns></returns>
        public static List<StoreAmazonAppConfModel> GetStoreInfoAmazon()
        {
            List<StoreAmazonAppConfModel> lst = new List<StoreAmazonAppConfModel>();
            int count = 0;
            try
            {
                // AmazonStoreCount is absent from the default file, so on such a file this yields
                // 0 and an empty list.
                count = Convert.ToInt32(AppConfCtrl.GetAppConfig("AmazonStoreCount"));
            }
            catch { }
            try
            {
                if (count > 0)
                {
                    // Reads six fields per slot, from AmazonStore1.* up to the slot numbered
                    // count.
                    for (int i = 1; i < (count + 1); i++)
                    {
                        StoreAmazonAppConfModel strInfo = new StoreAmazonAppConfModel();
                        strInfo.ストアアカウント = AppConfCtrl.GetAppConfig("AmazonStore" + i.ToString() + ".ストアアカウント");
                        strInfo.AWSアクセスキー = AppConfCtrl.GetAppConfig("AmazonStore" + i.ToString() + ".AWSアクセスキー");
                        strInfo.シークレットキー = AppConfCtrl.GetAppConfig("AmazonStore" + i.ToString() + ".シークレットキー");
                        strInfo.マーチャントID = AppConfCtrl.GetAppConfig("AmazonStore" + i.ToString() + ".マーチャントID");
                        strInfo.マーケットプレイスID = AppConfCtrl.GetAppConfig("AmazonStore" + i.ToString() + ".マーケットプレイスID");
                        strInfo.サービスURL = AppConfCtrl.GetAppConfig("AmazonStore" + i.ToString() + ".サービスURL");
                        lst.Add(strInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }
            return lst;
        }
        /// <summary>
        /// AppConfigファイルにAmazonストア情報を設定(上書き)
        /// </summary>
        /// <returns></returns>
        public static bool SetStoreInfoAmazon(List<StoreAmazonAppConfModel> lst)
        {
            bool ret = true;
            try
            {
                int cnt = 0;
                foreach (StoreAmazonAppConfModel strInfo in lst)
                {
                    // Entries are kept only when ストアアカウント is not "", and are renumbered from 1 in
                    // list order.
                    if (strInfo.ストアアカウント != "")
                    {
                        cnt = cnt + 1;
                        AppConfCtrl.SetAppConfig("AmazonStore" + cnt.ToString() + ".ストアアカウント", strInfo.ストアアカウント);
                        AppConfCtrl.SetAppConfig("AmazonStore" + cnt.ToString() + ".AWSアクセスキー", strInfo.AWSアクセスキー);
                        AppConfCtrl.SetAppConfig("AmazonStore" + cnt.ToString() + ".シークレットキー", strInfo.シークレットキー);
                        AppConfCtrl.SetAppConfig("AmazonStore" + cnt.ToString() + ".マーチャントID", strInfo.マーチャントID);
                        AppConfCtrl.SetAppConfig("AmazonStore" + cnt.ToString() + ".マーケットプレイスID", strInfo.マーケットプレイスID);
                        AppConfCtrl.SetAppConfig("AmazonStore" + cnt.ToString() + ".サービスURL", strInfo.サービスURL);
                    }
                }
                // Written last, so a failure partway leaves the previous AmazonStoreCount in
                // place.
                AppConfCtrl.SetAppConfig("AmazonStoreCount", cnt.ToString());
            }
            catch (Exception ex)
            {
                ret = false;
                throw new Exception(ex.Message, ex.InnerException);
            }
            return ret;
        }
        /// <summary>
        /// AppConfigファイルからRakutenストア情報を取得して返す
        /// </summary>
        /// <returns></returns>
        public static List<StoreRakutenAppConfModel> GetStoreInfoRakuten()
        {
            List<StoreRakutenAppConfModel> lst = new List<StoreRakutenAppConfModel>();
            int count = 0;
            try
            {
                // RakutenStoreCount is absent from the default file, so on such a file this yields
                // 0 and an empty list.
                count = Convert.ToInt32(AppConfCtrl.GetAppConfig("RakutenStoreCount"));
            }
            catch { }
            try
            {
                if (count > 0)
                {
                    // Reads six fields per slot, including 更新日 as stored by SetStoreInfoRakuten.
                    for (int i = 1; i < (count + 1); i++)
                    {
                        StoreRakutenAppConfModel strInfo = new StoreRakutenAppConfModel();
                        strInfo.ストア番号 = AppConfCtrl.GetAppConfig("RakutenStore" + i.ToString() + ".ストア番号");
                        strInfo.ストア名 = AppConfCtrl.GetAppConfig("RakutenStore" + i.ToString() + ".ストア名");
                        strInfo.ストアURL = AppConfCtrl.GetAppConfig("RakutenStore" + i.ToString() + ".ストアURL");
                        strInfo.サービスシークレット = AppConfCtrl.GetAppConfig("RakutenStore" + i.ToString() + ".サービスシークレット");
                        strInfo.ライセンスキー = AppConfCtrl.GetAppConfig("RakutenStore" + i.ToString() + ".ライセンスキー");
                        strInfo.更新日 = AppConfCtrl.GetAppConfig("RakutenStore" + i.ToString() + ".更新日");
                        lst.Add(strInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex.InnerException);
            }
            return lst;
        }
        /// <summary>
        /// AppConfigファイルにRakutenストア情報を設定(上書き)
        /// </summary>
        /// <returns></returns>
        public static bool SetStoreInfoRakuten(List<StoreRakutenAppConfModel> lst)
        {
            bool ret = true;
            try
            {
                int cnt = 0;
                foreach (StoreRakutenAppConfModel strInfo in lst)
                {
                    // Entries are kept only when ストア番号 is not "", and are renumbered from 1.
                    if (strInfo.ストア番号 != "")
                    {
                        cnt = cnt + 1;
                        AppConfCtrl.SetAppConfig("RakutenStore" + cnt.ToString() + ".ストア番号", strInfo.ストア番号);
                        AppConfCtrl.SetAppConfig("RakutenStore" + cnt.ToString() + ".ストア名", strInfo.ストア名);
                        AppConfCtrl.SetAppConfig("RakutenStore" + cnt.ToString() + ".ストアURL", strInfo.ストアURL);
                        AppConfCtrl.SetAppConfig("RakutenStore" + cnt.ToString() + ".サービスシークレット", strInfo.サービスシークレット);
                        AppConfCtrl.SetAppConfig("RakutenStore" + cnt.ToString() + ".ライセンスキー", strInfo.ライセンスキー);
                        // 更新日 is not taken from the model. Every kept entry gets the current local
                        // time in yyyy-MM-dd HH:mm:ss form, so a read-then-save round trip
                        // replaces the stored value.
                        AppConfCtrl.SetAppConfig("RakutenStore" + cnt.ToString() + ".更新日", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                }
                // Written last; it equals the number of entries with a non-empty ストア番号.
                AppConfCtrl.SetAppConfig("RakutenStoreCount", cnt.ToString());
            }
            catch (Exception ex)
            {
                ret = false;
                throw new Exception(ex.Message, ex.InnerException);
            }
            return ret;
        }
    }
}
