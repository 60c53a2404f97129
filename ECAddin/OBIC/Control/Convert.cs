/*
 * Turns an Excel order sheet into a CSV file, one CSV record per sheet row, with the field layout
 * taken from a mapping loaded through a plugin. 実行 checks both plugin assemblies and gets the CSV
 * and mapping instances through Common. It then walks the sheet from row 2 until column A is
 * blank, asking セル値取得 for each row's values and passing them to the CSV plugin. Row-level failures
 * are listed on the result sheet through printlogSht2 and do not stop the run; other failures end
 * it with a coded message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.OBIC.Control
{
    // EC.xlsx(A)=>Sheetを使ったもの。

    /// <summary>
    /// 変換機能クラス
    /// </summary>
    public static class Convert
    {
        /// <summary>
        /// ExcelからCSVに変換する
        /// </summary>
        /// <param name="xlWSA">Sheet(A)</param>
        /// <param name="xlSht2">Sheet(結果)</param>
        /// <param name="plugindynamicCaldanorCnvObic">プラグインBカート→OBIC</param>
        /// <param name="plugindynamicCSV">プラグインCSV</param>
        /// <param name="csvpath">CSVパス</param>
        /// <param name="msg">メッセージ</param>
        /// <returns>実行結果</returns>

        public static bool 実行(
             Excel.Worksheet xlWSA,
             Excel.Worksheet xlSht2,
             System.Reflection.Assembly plugindynamicCaldanorCnvObic,
             System.Reflection.Assembly plugindynamicCSV,
             string csvpath,
             out string msg)
        {
            bool bret = true;
            msg = "";

            // Activates the source sheet; this is done again before returning so the sheet is
            // shown whatever the outcome.
            xlWSA.Select(Type.Missing);

            // The codes in messages mark where a run stopped: 0x000 missing assembly, 0x100 CSV
            // instance, 0x200 mapping, 0x800 row loop, 0x900 anything else.
            if (plugindynamicCaldanorCnvObic == null || plugindynamicCSV == null)
            {
                msg = "必要なプラグインがロードされていません(0x000)";
                return false;
            }
            try
            {


                //[プラグインCSV]取得
                interfaceMgr.interfaceCSV iCSV;
                iCSV = Common.CreateInstanceCSV(plugindynamicCSV, out msg);

                if (iCSV == null)
                {
                    msg = "必要なプラグインのロードに失敗しました(0x100)";
                    return false;
                }

                //[プラグインBカート→OBIC]取得
                interfaceMgr.interfaceCaldanorCnvObic iMapping;
                iMapping = Common.CreateInstanceMapping(plugindynamicCaldanorCnvObic, out msg);
                // Failure of the mapping instance is detected by a non-empty message from Common,
                // not by a null return as in the CSV check above.
                if (msg != "")
                {
                    bret = false;
                    msg = "マッピング情報取得に失敗しました(0x200)";
                    return bret;
                }
                interfaceMgr.ConvertList mapinfo = null; ;
                if (iMapping != null)
                {
                    mapinfo = iMapping.LoadFieldList();
                }


                bool blnEndtRes = false; //Sheet1検索フラグ(終了検知)
                // Starts at 1 and is incremented before the first read, so row 1 is treated as a
                // header and data begins at row 2.
                int iRowSht1 = 1;        //Sheet1検索行
                // Also serves as the result-sheet row for the next error, so errors fill A1, A2
                // and so on in order.
                int iErrCount = 0;       //処理結果エラー数
                                         // ファイルを開く
                using (System.IO.StreamWriter sw = iCSV.OpenTXT(csvpath, false, System.Text.Encoding.UTF8))
                {
                    try
                    {
                        while (blnEndtRes == false)
                        {
                            iRowSht1 += 1;
                            // Appending an empty string turns an empty cell's null Value2 into "",
                            // so a blank order ID ends the loop; a numeric ID becomes its text
                            // form.
                            string sKey = xlWSA.Range[("A" + iRowSht1.ToString()), Type.Missing].Value2 + ""; //注文ID
                            xlWSA.Application.StatusBar = (iRowSht1.ToString() + "行目 注文ID:[" + sKey + "]出力中");
                            // Lets pending Windows messages be processed so the status bar text
                            // repaints during a long run.
                            System.Windows.Forms.Application.DoEvents();

                            //終了チェック
                            if (sKey == "")
                            {
                                blnEndtRes = true;
                            }
                            else
                            {
                                List<string> listrec = セル値取得(xlWSA, mapinfo, iRowSht1, out msg);
                                // A row with an error is still written, with whatever values were
                                // gathered before the failure.
                                if (msg != "")
                                {
                                    iErrCount += 1;
                                    printlogSht2(xlSht2, iErrCount, msg);
                                }
                                iCSV.OutputCSV(sw, listrec, "\"");
                            }
                        }
                    }
                    catch (Exception exsvc)
                    {
                        // An exception inside the loop ends it, but the using block still closes
                        // the writer, so rows already written stay in the file.
                        bret = false;
                        msg = exsvc.Message + "(0x800)";
                    }
                    sw.Dispose();
                }

                // Clears the progress text once the loop has finished.
                xlWSA.Application.StatusBar = ("");
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                bret = false;
                msg = ex.Message + "(0x900)";
            }
            xlWSA.Select(Type.Missing);
            return bret;
        }

        /// <summary>
        /// ログ表記
        /// </summary>
        /// <param name="xlSht2">Sheet(結果)</param>
        /// <param name="row">行</param>
        /// <param name="msg">出力メッセージ</param>
        private static void printlogSht2(Excel.Worksheet xlSht2, int row, string msg)
        {
            // Overwrites column A of the given row only; other cells of the result sheet are left
            // as they are.
            xlSht2.Range[("A" + row.ToString()), Type.Missing].Value2 = msg;
        }

        /// <summary>
        /// セル値取得
        /// </summary>
        /// <param name="xlWSA">シート</param>
        /// <param name="maplst">マッピング情報</param>
        /// <param name="row">行</param>
        /// <param name="msg">メッセージ格納領域</param>
        /// <returns>行レコードリスト</returns>
        private static List<string> セル値取得(Excel.Worksheet xlWSA, interfaceMgr.ConvertList maplst, int row, out string msg)
        {
            List<string> lsVal = new List<string>();
            msg = "";
            try
            {
                // Builds one value per mapping record, in mapping order, so every CSV record has
                // the same field sequence.
                foreach (interfaceMgr.ConvertFields rec in maplst.records)
                {
                    // A non-empty fixed value takes priority over the column name; only the date
                    // keywords below are converted, and anything else is written verbatim.
                    if (rec.fixvalue != "")
                    {
                        switch (rec.fixvalue)
                        {
                            case "今日":
                            case "現在日":
                            case "日付":
                                // Dates come from the local clock when each row is processed, so a
                                // run crossing midnight can give different dates in different
                                // rows.
                                lsVal.Add(DateTime.Now.ToString("yyyy-MM-dd"));
                                break;
                            case "昨日":
                                lsVal.Add(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
                                break;
                            case "明日":
                                lsVal.Add(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"));
                                break;
                            default:
                                lsVal.Add(rec.fixvalue);
                                break;
                        }
                    }
                    else
                    {
                        //列名A～が入力されていない可能性あり
                        try
                        {
                            // The address is the mapped column letters plus the row number, e.g.
                            // column "C" on row 5 reads "C5"; a null cell becomes "".
                            lsVal.Add(xlWSA.Range[(rec.bcartshtcolnm + row.ToString()), Type.Missing].Value2 + "");
                        }
                        catch
                        {
                            // If the address is rejected, an empty field keeps the record at one
                            // entry per mapping record.
                            lsVal.Add("");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is prefixed with the row, e.g. "[5行目]" followed by the exception
                // text, and the values gathered so far are still returned.
                msg = "[" + row.ToString() + "行目]" + ex.Message;
            }
            return lsVal;
        }
    }
}
