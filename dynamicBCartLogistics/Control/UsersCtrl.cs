/*
 * Excel-side helpers for matching sheet rows to Bカート data. Header lookup scans one row from left
 * to right for an exact cell text. CreateTitle uses that lookup to find a reference column and
 * inserts the three Bカート ID columns just before it when they are absent. GetExcelObject resolves
 * the working sheets, creating a "proclog" sheet on demand, and ShowBCartOrderInfo opens the order
 * detail view. Most Excel errors are swallowed and reported as empty strings, false or null sheets
 * rather than exceptions.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using interfaceMgr;
using System.Windows.Forms;
using dynamicBCartLogistics.View;

namespace dynamicBCartLogistics.Control
{
    /// <summary>
    /// 制御クラス（ユーザーコール）
    /// </summary>
    public class UsersCtrl : interfaceBCartLogisticsUserCtrl
    {
        #region 関数

        #region 描画系

        /// <summary>
        /// 作業用のシートを取得する
        /// </summary>
        /// <param name="xlWBook"></param>
        /// <param name="xlWSA"></param>
        /// <param name="xlSht1"></param>
        /// <param name="xlSht2"></param>
        /// <param name="xlSht3"></param>
        private void GetExcelObject(Workbook xlWBook, out Worksheet xlWSA, out Worksheet xlSht1, out Worksheet xlSht2, out Worksheet xlSht3)
        {
            // All outputs start as null so a failure at any step leaves the remaining sheets null
            // instead of unassigned.
            xlSht1 = null;
            xlSht2 = null;
            xlSht3 = null;
            xlWSA = null;

            try
            {
                Microsoft.Office.Interop.Excel.Application xlApp = xlWBook.Application;

                xlWSA = (Worksheet)xlWBook.ActiveSheet;

                try
                {
                    // Worksheets is 1-based, so [1] is the leftmost sheet; if that lookup fails, a
                    // new sheet is added instead.
                    xlSht1 = (Worksheet)xlWBook.Worksheets[1];
                }
                catch
                {
                    xlSht1 = (Worksheet)xlWBook.Worksheets.Add();
                }

                try
                {
                    // The log sheet is looked up by name and created under that name when missing.
                    xlSht2 = (Worksheet)xlWBook.Worksheets["proclog"];
                }
                catch
                {
                    xlSht2 = (Worksheet)xlWBook.Worksheets.Add();
                    xlSht2.Name = "proclog";
                }

                try
                {
                    // A missing third sheet is tolerated, and xlSht3 stays null.
                    xlSht3 = (Worksheet)xlWBook.Worksheets[3];
                }
                catch
                {
                }


                xlWSA.Select(Type.Missing);

                // If the active sheet was the log sheet, the first sheet is selected instead,
                // moving the selection off proclog.
                if (xlWSA.Name == "proclog")
                {
                    xlSht1.Select(Type.Missing);
                }

            }
            catch { }
        }

        /// <summary>
        /// Bカートのタイトル列を探しに行き、無ければ追加します。
        /// </summary>
        /// <param name="xlWSA"></param>
        /// <param name="titlerow"></param>
        /// <param name="targetTitle"></param>
        /// <returns></returns>
        public 列タイトルModel CreateTitle(Worksheet xlWSA, int titlerow, string targetTitle)
        {
            xlWSA.Select(Type.Missing);

            列タイトルModel rslt = new 列タイトルModel();

            //大元を探す
            rslt.COLMatchingTitle = this.GetShippingToTelColumn(xlWSA, titlerow, targetTitle);

            // Without the reference header nothing is inserted, and the three ID columns stay
            // unset.
            if (rslt.COLMatchingTitle == "")
            {
                return rslt;
            }
            else
            {
                rslt.COLBカート受注ID = this.GetShippingToTelColumn(xlWSA, titlerow, "Bカート受注ID");
                if (rslt.COLBカート受注ID == "")
                {
                    // Inserting at the reference column pushes it one column right, so the new ID
                    // column takes its old letter and COLMatchingTitle is advanced by one. For
                    // example, with the reference at E and all three IDs missing, the result is
                    // E=Bカート受注ID, F=Bカート受注番号, G=Bカート発送ID, with the reference at H.
                    this.InsertCol(xlWSA, rslt.COLMatchingTitle);
                    rslt.COLBカート受注ID = rslt.COLMatchingTitle;
                    rslt.COLMatchingTitle = new ExcelMethod().R1ToA(new ExcelMethod().AToR1(rslt.COLMatchingTitle) + 1);
                    xlWSA.Range[rslt.COLBカート受注ID + titlerow.ToString(), Type.Missing].Value2 = "Bカート受注ID";
                }

                rslt.COLBカート受注番号 = this.GetShippingToTelColumn(xlWSA, titlerow, "Bカート受注番号");
                if (rslt.COLBカート受注番号 == "")
                {
                    this.InsertCol(xlWSA, rslt.COLMatchingTitle);
                    rslt.COLBカート受注番号 = rslt.COLMatchingTitle;
                    rslt.COLMatchingTitle = new ExcelMethod().R1ToA(new ExcelMethod().AToR1(rslt.COLMatchingTitle) + 1);
                    xlWSA.Range[rslt.COLBカート受注番号 + titlerow.ToString(), Type.Missing].Value2 = "Bカート受注番号";
                }

                rslt.COLBカート発送ID = this.GetShippingToTelColumn(xlWSA, titlerow, "Bカート発送ID");
                if (rslt.COLBカート発送ID == "")
                {
                    this.InsertCol(xlWSA, rslt.COLMatchingTitle);
                    rslt.COLBカート発送ID = rslt.COLMatchingTitle;
                    rslt.COLMatchingTitle = new ExcelMethod().R1ToA(new ExcelMethod().AToR1(rslt.COLMatchingTitle) + 1);
                    xlWSA.Range[rslt.COLBカート発送ID  + titlerow.ToString(), Type.Missing].Value2 = "Bカート発送ID";
                }



                return rslt;
            }
        }

        /// <summary>
        /// 電話番号などが書かれている列を特定する
        /// </summary>
        /// <param name="xlWSA"></param>
        /// <param name="row"></param>
        /// <param name="targetname"></param>
        /// <returns></returns>
        public string GetShippingToTelColumn(Worksheet xlWSA, int row, string targetname)
        {
            return this.GetTargetHeaderNameColumn(xlWSA, row, targetname);
        }

        /// <summary>
        /// 指定したヘッダー（title）が、指定した行（row）で何列目にあるかを返します。　範囲はR1から最終列まで。
        /// </summary>
        /// <param name="xlWSA"></param>
        /// <param name="row"></param>
        /// <param name="targetname"></param>
        /// <returns></returns>
        public string GetTargetHeaderNameColumn(Worksheet xlWSA, int row, string targetname)
        {
            string rslt = "";
            bool brk = false;


            // Scans columns from 1 rightward, comparing each cell's text (null read as "") with
            // targetname exactly. It stops on the first match and returns that column's letter.
            int colno = 0;
            while (brk == false)
            {
                try
                {
                    colno += 1;

                    try
                    {
                        rslt = new ExcelMethod().R1ToA(colno);
                        string find = (xlWSA.Range[rslt + row.ToString(), Type.Missing].Value2 + "").ToString();
                        if (find != targetname)
                        {
                        }
                        else if (find == "")
                        {
                            brk = true;
                            break;
                        }
                        else
                        {
                            brk = true;
                            break;
                        }
                    }
                    catch
                    {
                        // Any error reading or converting a column ends the scan with an empty
                        // result, which CreateTitle treats as "not found".
                        rslt = "";
                        brk = true;
                        break;
                    }
                }
                catch (Exception)
                {
                    brk = true;
                    break;
                }

            }
            return rslt;
        }

        /// <summary>
        /// 入力用 指定した列に挿入する
        /// </summary>
        /// <param name="xlWSA"></param>
        /// <param name="targetcol"></param>
        /// <returns></returns>
        public bool InsertCol(Worksheet xlWSA, string targetcol)
        {
            bool rslt = true;
            try
            {
                // EntireColumn.Insert shifts the target column and everything to its right one
                // place right, leaving an empty column at targetcol.
                xlWSA.Range[targetcol + ":" + targetcol, Type.Missing].EntireColumn.Insert(Type.Missing, Type.Missing);
            }
            catch (Exception)
            {
                rslt = false;
            }
            return rslt;
        }

        #endregion

        #region 注文情報の詳細表示

        /// <summary>
        /// 注文情報詳細を見る。
        /// </summary>
        /// <param name="OrderList"></param>
        /// <param name="DtlList"></param>
        public void ShowBCartOrderInfo(List<OrderModel> OrderList, List<OrderDtlModel> DtlList, Range rgBCartID, Range rgBCartCD, Range rgShipID, 参照元お届先情報 ReferenceInfo)
        {
            // Builds the detail view from the order data, the source cell ranges and the reference
            // info, then calls Show on it.
            new BCartOrderInfo(OrderList, DtlList, rgBCartID, rgBCartCD, rgShipID, ReferenceInfo).Show();
        }

        #endregion

        #endregion
    }
}
