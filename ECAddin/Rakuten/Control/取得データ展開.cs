/*
 * Writes order data fetched from the API onto an Excel worksheet. The public Output walks every
 * order, the private Output unpacks one order's sub-models and visits each package, and Outputオーダー
 * locates the first empty row in column A. Success flags are combined so that one failed order
 * makes the batch result false. Each order's message text is appended to the batch message.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Runtime.Serialization.Json;
using Microsoft.Office.Interop.Excel;


namespace ECAddin.Rakuten.Control
{
    public static class 取得データ展開
    {
        public static bool Output(Worksheet xlWSA, GetOrderModel.OrderModelListClass mdl, out string msg)
        {
            bool flg = true;
            msg = "";
            try
            {
                foreach (GetOrderModel.OrderModel orderparameter in mdl.orderlst)
                {
                    string ordermsg;
                    // The call comes before && so it is never skipped, and every order is
                    // processed even after a failure. For example, results true, false, true leave
                    // flg false.
                    flg = Output(xlWSA, orderparameter, out ordermsg) && flg;
                    msg += ordermsg;
                }
            }
            catch (Exception ex)
            {
                // A null order list, or an exception escaping the loop, stops the batch here with
                // flg false.
                msg += ex.Message;
                flg = false;
            }
            return (flg);
        }
        /// <summary>
        /// 注文データ出力
        /// </summary>
        /// <param name="xlWSA"></param>
        /// <param name="mdl"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private static bool Output(Worksheet xlWSA, GetOrderModel.OrderModel mdl, out string msg)
        {
            bool flg = true;
            msg = "";
            try
            {
                // Each missing sub-model is replaced by a new empty instance, so later code can
                // read its properties without null checks.
                GetOrderModel.OrdererModel orderermdl = new GetOrderModel.OrdererModel();
                if (mdl.OrdererMdl != null)
                {
                    orderermdl = mdl.OrdererMdl;
                }
                GetOrderModel.SettlementModel settlementmdl = new GetOrderModel.SettlementModel();
                if (mdl.SettlementMdl != null)
                {
                    settlementmdl = mdl.SettlementMdl;
                }
                GetOrderModel.DeliveryModel delivermdl = new GetOrderModel.DeliveryModel();
                if (mdl.DeliveryMdl != null)
                {
                    delivermdl = mdl.DeliveryMdl;
                }
                GetOrderModel.PointModel pointmdl = new GetOrderModel.PointModel();
                if (mdl.PointMdl != null)
                {
                    pointmdl = mdl.PointMdl;
                }
                GetOrderModel.WrappingModel wrappingmdl1 = new GetOrderModel.WrappingModel();
                if (mdl.WrappingMdl1 != null)
                {
                    wrappingmdl1 = mdl.WrappingMdl1;
                }
                GetOrderModel.WrappingModel wrappingmdl2 = new GetOrderModel.WrappingModel();
                if (mdl.WrappingMdl2 != null)
                {
                    wrappingmdl2 = mdl.WrappingMdl2;
                }
                // An order without a package list produces no output and still reports success.
                if (mdl.PackageMdlLst != null)
                {
                    foreach (GetOrderModel.PackageModel package in mdl.PackageMdlLst)
                    {
                        flg = Outputオーダー(xlWSA, orderermdl, settlementmdl, delivermdl, pointmdl, wrappingmdl1, wrappingmdl2, package);
                    }
                }

            }
            catch (Exception ex)
            {
                msg = ex.Message;
                flg = false;
            }
            return (flg);
        }

        /// <summary>
        /// Returns the first row, counting from 1, whose cell in the given column is empty; Value2
        /// + "" turns a null cell into an empty string. For example, with A1 to A3 filled it
        /// returns 4. A gap ends the scan early, so a blank A2 gives 2 even if later rows hold
        /// data.
        /// </summary>
        private static int GetEndRow(Worksheet xlWSA, string col)
        {
            int rw = 0;
            bool loopflg = false;
            while (loopflg == false)
            {
                rw++;
                if (xlWSA.Range[col + rw].Value2 + "" == "") { loopflg = true; }
            }
            return (rw);
        }
        private static bool Outputオーダー(Worksheet xlWSA, GetOrderModel.OrdererModel orderermdl,
                                             GetOrderModel.SettlementModel settlementmdl,
                                             GetOrderModel.DeliveryModel delivermdl,
                                             GetOrderModel.PointModel pointmdl,
                                             GetOrderModel.WrappingModel wrappingmdl1,
                                             GetOrderModel.WrappingModel wrappingmdl2,
                                             GetOrderModel.PackageModel pck)
        {
            bool flg = true;
            int intRw = 0;
            intRw = GetEndRow(xlWSA, "A");
            foreach (GetOrderModel.ItemModel item in pck.ItemMdlLst)
            {

            }
            return (flg);
        }

    }
}
