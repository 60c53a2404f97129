/*
 * Moves the column mapping between the mapping plugin and a worksheet so it can be edited in
 * Excel. 読込 fetches the stored mapping and writes one entry per row from row 1, with the target
 * field name in column A, the source column in B and the fixed value in C. 保存 reads those three
 * columns back from row 1 until column B is blank and hands the rebuilt list to the plugin for
 * saving. The entries saved here decide how Convert lays out each CSV record.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;


namespace ECAddin.OBIC.Control
{
    // EC.xlsx(B)=>Sheetを使ったもの。
    /// <summary>
    /// マッピング管理クラス
    /// </summary>
    public static class Mapping
    {
        /// <summary>
        /// マッピング読込
        /// </summary>
        /// <param name="xlWSA">Sheet(B)</param>
        /// <param name="xlSht2">Sheet(結果)</param>
        /// <param name="plugindynamicCaldanorCnvObic">プラグインBカート→OBIC</param>
        /// <param name="msg">メッセージ</param>
        /// <returns>実行結果</returns>
        public static bool 読込(
             Excel.Worksheet xlWSA,
             Excel.Worksheet xlSht2,
             System.Reflection.Assembly plugindynamicCaldanorCnvObic,
             out string msg)
        {
            bool bret = true;
            msg = "";

            if (plugindynamicCaldanorCnvObic == null)
            {
                msg = "必要なプラグインがロードされていません(0x000)";
                return false;
            }
            try
            {
                //[プラグインBカート→OBIC]取得
                interfaceMgr.interfaceCaldanorCnvObic iMapping;
                // As in Convert, failure is detected by a non-empty message from Common rather
                // than by a null instance.
                iMapping = Common.CreateInstanceMapping(plugindynamicCaldanorCnvObic, out msg);
                if (msg != "")
                {
                    bret = false;
                    msg = "マッピング情報取得に失敗しました(0x200)";
                    return bret;
                }

                interfaceMgr.ConvertList mapinfo = iMapping.LoadFieldList();

                // Incremented before writing, so entries fill rows 1 to N with no header row; rows
                // below N keep any earlier contents.
                int iROW = 0;
                if (mapinfo.records.Count > 0)
                {
                    foreach (interfaceMgr.ConvertFields rec in mapinfo.records)
                    {
                        iROW += 1;
                        xlWSA.Range["A" + iROW.ToString(), Type.Missing].Value2 = rec.obicfieldname;
                        xlWSA.Range["B" + iROW.ToString(), Type.Missing].Value2 = rec.bcartshtcolnm;
                        xlWSA.Range["C" + iROW.ToString(), Type.Missing].Value2 = rec.fixvalue;
                    }
                    msg = "マッピング情報を展開しました。修正後保存したい場合は再度マッピングボタンをクリックしてください。";
                }
                else
                {
                    // An empty mapping still returns true; only the message tells the user to fill
                    // in the sheet.
                    msg = "マッピング情報がありません。A列にOBIC側の情報、B列にBカートデータをシートにダウンロードした結果の列情報を入力し、再度マッピングボタンをクリックしてください。";
                }
            }
            catch (Exception ex)
            {
                bret = false;
                msg = ex.Message;
            }
            return bret;
        }

        /// <summary>
        /// マッピング保存
        /// </summary>
        /// <param name="xlWSA">Sheet(B)</param>
        /// <param name="xlSht2">Sheet(結果)</param>
        /// <param name="plugindynamicCaldanorCnvObic">プラグインBカート→OBIC</param>
        /// <param name="msg">メッセージ</param>
        /// <returns>実行結果</returns>
        public static bool 保存(
             Excel.Worksheet xlWSA,
             Excel.Worksheet xlSht2,
             System.Reflection.Assembly plugindynamicCaldanorCnvObic,
             out string msg)
        {
            bool bret = true;
            msg = "";

            if (plugindynamicCaldanorCnvObic == null)
            {
                msg = "必要なプラグインがロードされていません(0x000)";
                return false;
            }
            try
            {
                //[プラグインBカート→OBIC]取得
                interfaceMgr.interfaceCaldanorCnvObic iMapping;
                iMapping = Common.CreateInstanceMapping(plugindynamicCaldanorCnvObic, out msg);
                if (msg != "")
                {
                    bret = false;
                    msg = "マッピング情報取得に失敗しました(0x200)";
                    return bret;
                }

                interfaceMgr.ConvertList mapinfo = new interfaceMgr.ConvertList();
                mapinfo.records = new List<interfaceMgr.ConvertFields>();
                // A blank column B ends the read, so a gap in that column drops every entry below
                // it, while a blank column A does not stop it.
                bool blnEndtRes = false; //検索フラグ(終了検知)
                int iRow = 0;        //Sheet検索行
                while (blnEndtRes == false)
                {
                    iRow += 1;
                    string obicfieldname = xlWSA.Range["A" + iRow.ToString(), Type.Missing].Value2 + "";
                    string bcartshtcolnm = xlWSA.Range["B" + iRow.ToString(), Type.Missing].Value2 + "";
                    string fixvalue = xlWSA.Range["C" + iRow.ToString(), Type.Missing].Value2 + "";

                    //終了チェック
                    if (bcartshtcolnm == "")
                    {
                        blnEndtRes = true;
                    }
                    else
                    {
                        interfaceMgr.ConvertFields rec = new interfaceMgr.ConvertFields();
                        rec.obicfieldname = obicfieldname;
                        rec.bcartshtcolnm = bcartshtcolnm;
                        rec.fixvalue = "";
                        // Only a source column of "0" keeps the fixed value from column C; for
                        // example B="0" and C="今日" makes Convert write the current date in that
                        // field, while any other B value discards C so Convert reads the cell
                        // instead.
                        if (bcartshtcolnm == "0")
                        {
                            rec.fixvalue = fixvalue;
                        }
                        mapinfo.records.Add(rec);
                    }
                }
                // The save call is skipped when no instance was returned, and true is still
                // returned.
                if (iMapping != null)
                {
                    //保存
                    iMapping.Save(mapinfo);
                }
            }
            catch (Exception ex)
            {
                // Any exception, e.g. from a sheet access or the plugin save, returns false with
                // the raw exception text and no code.
                bret = false;
                msg = ex.Message;
            }
            return bret;
        }
    }
}
