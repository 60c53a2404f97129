/*
 * Declares the plug-in contracts implemented by the dynamic* assemblies named in each summary:
 * logging, CSV writing, OBIC mapping, Bカート logistics API calls, sheet column search and order
 * saving. Every Bカート API method takes the access token on each call. Each also returns an out msg
 * beside its bool or list result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Office.Interop.Excel;

namespace interfaceMgr
{
    /// <summary>
    /// ログ出力プラグイン（dynamicLog）
    /// </summary>
    public interface interfaceLog
    {
        void OutputPrintLog(string filename, string extension, string msg, bool flgパラメータのみ = false);
        void OutputPrintErrLog(string filename, string extension, string msg, Exception ex);
        void OpenLogFolder(string folderpath = "");
    }

    /// <summary>
    /// OBICマッピング情報プラグイン（dynamicCaldanorCnvObic）
    /// </summary>
    public interface interfaceCaldanorCnvObic
    {
        ConvertList LoadFieldList();
        void Save(ConvertList convinfo);
    }

    /// <summary>
    /// CSV出力プラグイン（dynamicCSV）
    /// </summary>
    public interface interfaceCSV
    {
        /// <summary>
        /// The encoding and append flag are fixed when the writer is opened. OutputCSV and
        /// OutputTAB then take such a StreamWriter and one list of column values.
        /// </summary>
        StreamWriter OpenTXT(string filepath, bool applend, Encoding encoding);
        void OutputCSV(StreamWriter sw, List<string> columns, string EnclosedCharacters);
        void OutputTAB(StreamWriter sw, List<string> columns, string EnclosedCharacters);
    }

    /// <summary>
    /// Bカート物流API プラグイン（dynamicBCartLogistics）
    /// </summary>
    public interface interfaceBCartLogisticsBCartAPI
    {
        List<LogisticsModel> GetUnshipOrder(string accesstoken, out string msg);
        /// <summary>
        /// This interface has the same members as interfaceLogistics, except that this GetOrder
        /// takes a list of statuses where that one takes a single status string.
        /// </summary>
        List<LogisticsModel> GetOrder(string accesstoken, List<string> statuslist, string shipment_date, out string msg);
        bool GetOrderDetailbyShipID(string accesstoken, string logistics_id, out OrderModel odr, out List<OrderDtlModel> dtl, out string msg);
        /// <summary>
        /// There are two overloads: one takes LogisticsModel items and the other an already built
        /// post body. Both hand back a LogisticsModel list in rslt.
        /// </summary>
        bool UpdateShippingNo(string accesstoken, List<LogisticsModel> datList, out List<LogisticsModel> rslt, out string msg);
        bool UpdateShippingNo(string accesstoken, string postData, out List<LogisticsModel> rslt, out string msg);
    }

    /// <summary>
    /// Bカート物流 シート操作プラグイン（dynamicBCartLogistics）
    /// </summary>
    public interface interfaceBCartLogisticsUserCtrl
    {
        列タイトルModel CreateTitle(Worksheet xlWSA, int titlerow, string targetTitle);
        string GetShippingToTelColumn(Worksheet xlWSA, int row, string targetname);
        string GetTargetHeaderNameColumn(Worksheet xlWSA, int row, string targetname);
        bool InsertCol(Worksheet xlWSA, string targetcol);
        /// <summary>
        /// Takes the same parameters as the BCartOrderInfo constructor.
        /// </summary>
        void ShowBCartOrderInfo(List<OrderModel> OrderList, List<OrderDtlModel> DtlList, Range rgBCartID, Range rgBCartCD, Range rgShipID, 参照元お届先情報 ReferenceInfo);
    }

    /// <summary>
    /// Bカート物流API（dynamicLogistics）
    /// </summary>
    public interface interfaceLogistics
    {
        List<LogisticsModel> GetUnshipOrder(string accesstoken, out string msg);
        List<LogisticsModel> GetOrder(string accesstoken, string status, string shipment_date, out string msg);
        bool GetOrderDetailbyShipID(string accesstoken, string logistics_id, out OrderModel odr, out List<OrderDtlModel> dtl, out string msg);
        bool UpdateShippingNo(string accesstoken, List<LogisticsModel> datList, out List<LogisticsModel> rslt, out string msg);
        bool UpdateShippingNo(string accesstoken, string postData, out List<LogisticsModel> rslt, out string msg);
    }

    /// <summary>
    /// 配送番号返却 列検索（dynamicRtnDeliNoToBcart）
    /// </summary>
    public interface interfaceRtnDeliNoToBcart
    {
        /// <summary>
        /// Has the same two column-search signatures as interfaceBCartLogisticsUserCtrl.
        /// </summary>
        string GetShippingToTelColumn(Worksheet xlWSA, int row, string targetname);
        string GetTargetHeaderNameColumn(Worksheet xlWSA, int row, string targetname);
    }

    /// <summary>
    /// Bカート受注保存プラグイン（dynamicTMS受注BCT）
    /// </summary>
    public interface interfaceBCartOrder
    {
        /// <summary>
        /// Takes 注文情報Model items and a targetstatus and returns bool, unlike the BCart注文情報 list
        /// that 受注データ保存 takes.
        /// </summary>
        bool 保存(DBServer dbinfo, string targetstatus, List<注文情報Model> OrderLst);
    }
}
