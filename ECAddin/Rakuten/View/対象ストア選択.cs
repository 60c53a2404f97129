/*
 * A Windows Forms dialog lets the user pick a configured Rakuten store and then runs an operation
 * against the Excel worksheet it was given. The constructor receives a ribbon group, the
 * worksheet, an operation code and a default store name, and it keeps the sheet, the store list
 * and the code in fields that the button click reads later. For operation 1, the form searches
 * orders in the range set by the two date pickers and requests their details in batches of at most
 * 100 order numbers. It then appends one sheet row per ordered item and writes the header row only
 * for the first batch. Each batch finds where to start by scanning column A for the first blank
 * cell, so the sheet itself records where the output ends. Operations 2 and 3 only show a message
 * box.
 */
using Microsoft.Office.Tools.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ECAddin.DORDAVIO;
using ECAddin.DORDAVIO.Control;
using ECAddin.DORDAVIO.Model;

namespace ECAddin.Rakuten.View
{
    /// <summary>
    /// The form's fields carry state from the constructor to the click: the target sheet, the store
    /// list and the operation code. The column-letter constants below are shared by the header
    /// writer and the detail writer, so the two always address the same columns.
    /// </summary>
    public class 対象ストア選択 : Form
    {
        /// <summary>
        /// This is the sheet that receives every header, detail, error line and cell comment. The
        /// constructor sets it, and a successful download renames it.
        /// </summary>
        Excel.Worksheet xlWSA = null;
        /// <summary>
        /// Each click overwrites this ribbon group's label with the current store text, so the
        /// ribbon shows which store was last run.
        /// </summary>
        private Microsoft.Office.Tools.Ribbon.RibbonGroup ribbongrp;
        private DateTimePicker dateTimePicker基準日F;
        private Button buttonRakutenストア選択決定;
        private Label label1;
        private ComboBox comboBoxストア情報;
        private DateTimePicker dateTimePicker基準日T;
        private Label label日付範囲２;
        private Label label日付範囲１;
        /// <summary>
        /// The constructor fills this list from configuration. The combo box lists each entry's
        /// ストア番号 in list order, and the click handler looks the combo text up here by exact match.
        /// </summary>
        List<StoreRakutenAppConfModel> storelist = new List<StoreRakutenAppConfModel>();
        /// <summary>
        /// This is the caller's operation code. Code 1 downloads orders, codes 2 and 3 call
        /// handlers that only show a message, and any other value is reported in an error box.
        /// </summary>
        int procType = 0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These are the column letters for the 47 order-level fields, A through AU, in the order
        /// that both writers use. A column can be moved by changing its constant alone. Each group
        /// must keep its own range so it does not overlap the next group, which starts at AV.
        /// </summary>
        const string ODR01 = "A";
        const string ODR02 = "B";
        const string ODR03 = "C";
        const string ODR04 = "D";
        const string ODR05 = "E";
        const string ODR06 = "F";
        const string ODR07 = "G";
        const string ODR08 = "H";
        const string ODR09 = "I";
        const string ODR10 = "J";
        const string ODR11 = "K";
        const string ODR12 = "L";
        const string ODR13 = "M";
        const string ODR14 = "N";
        const string ODR15 = "O";
        const string ODR16 = "P";
        const string ODR17 = "Q";
        const string ODR18 = "R";
        const string ODR19 = "S";
        const string ODR20 = "T";
        const string ODR21 = "U";
        const string ODR22 = "V";
        const string ODR23 = "W";
        const string ODR24 = "X";
        const string ODR25 = "Y";
        const string ODR26 = "Z";
        const string ODR27 = "AA";
        const string ODR28 = "AB";
        const string ODR29 = "AC";
        const string ODR30 = "AD";
        const string ODR31 = "AE";
        const string ODR32 = "AF";
        const string ODR33 = "AG";
        const string ODR34 = "AH";
        const string ODR35 = "AI";
        const string ODR36 = "AJ";
        const string ODR37 = "AK";
        const string ODR38 = "AL";
        const string ODR39 = "AM";
        const string ODR40 = "AN";
        const string ODR41 = "AO";
        const string ODR42 = "AP";
        const string ODR43 = "AQ";
        const string ODR44 = "AR";
        const string ODR45 = "AS";
        const string ODR46 = "AT";
        const string ODR47 = "AU";

        /// <summary>
        /// The orderer block spans AV to BL, 17 columns: postal-code parts, address parts, names
        /// and their kana, three phone parts, email, sex and birth-date parts.
        /// </summary>
        const string ORR01 = "AV";
        const string ORR02 = "AW";
        const string ORR03 = "AX";
        const string ORR04 = "AY";
        const string ORR05 = "AZ";
        const string ORR06 = "BA";
        const string ORR07 = "BB";
        const string ORR08 = "BC";
        const string ORR09 = "BD";
        const string ORR10 = "BE";
        const string ORR11 = "BF";
        const string ORR12 = "BG";
        const string ORR13 = "BH";
        const string ORR14 = "BI";
        const string ORR15 = "BJ";
        const string ORR16 = "BK";
        const string ORR17 = "BL";

        /// <summary>
        /// The settlement block spans BM to BS, seven columns holding the payment method and the
        /// card fields.
        /// </summary>
        const string STL01 = "BM";
        const string STL02 = "BN";
        const string STL03 = "BO";
        const string STL04 = "BP";
        const string STL05 = "BQ";
        const string STL06 = "BR";
        const string STL07 = "BS";

        /// <summary>
        /// The delivery-method columns are BT and BU, followed by the single points column BV.
        /// </summary>
        const string DLY01 = "BT";
        const string DLY02 = "BU";

        const string PNT01 = "BV";

        /// <summary>
        /// The first wrapping block spans BW to CC. The second block, CD to CJ, repeats the same
        /// seven fields in the same order, so the two blocks line up column for column.
        /// </summary>
        const string RP101 = "BW";
        const string RP102 = "BX";
        const string RP103 = "BY";
        const string RP104 = "BZ";
        const string RP105 = "CA";
        const string RP106 = "CB";
        const string RP107 = "CC";

        const string RP201 = "CD";
        const string RP202 = "CE";
        const string RP203 = "CF";
        const string RP204 = "CG";
        const string RP205 = "CH";
        const string RP206 = "CI";
        const string RP207 = "CJ";

        /// <summary>
        /// The package block spans CK to CX, 14 header titles.
        /// </summary>
        const string PKG01 = "CK";
        const string PKG02 = "CL";
        const string PKG03 = "CM";
        const string PKG04 = "CN";
        const string PKG05 = "CO";
        const string PKG06 = "CP";
        const string PKG07 = "CQ";
        const string PKG08 = "CR";
        const string PKG09 = "CS";
        const string PKG10 = "CT";
        const string PKG11 = "CU";
        const string PKG12 = "CV";
        const string PKG13 = "CW";
        const string PKG14 = "CX";

        /// <summary>
        /// The sender block spans CY to DJ. It uses the same field layout as the orderer block,
        /// without the email, sex and birth-date columns.
        /// </summary>
        const string SND01 = "CY";
        const string SND02 = "CZ";
        const string SND03 = "DA";
        const string SND04 = "DB";
        const string SND05 = "DC";
        const string SND06 = "DD";
        const string SND07 = "DE";
        const string SND08 = "DF";
        const string SND09 = "DG";
        const string SND10 = "DH";
        const string SND11 = "DI";
        const string SND12 = "DJ";

        /// <summary>
        /// The item block spans DK to EB, 18 columns. It holds the values that change from row to
        /// row within one package.
        /// </summary>
        const string ITM01 = "DK";
        const string ITM02 = "DL";
        const string ITM03 = "DM";
        const string ITM04 = "DN";
        const string ITM05 = "DO";
        const string ITM06 = "DP";
        const string ITM07 = "DQ";
        const string ITM08 = "DR";
        const string ITM09 = "DS";
        const string ITM10 = "DT";
        const string ITM11 = "DU";
        const string ITM12 = "DV";
        const string ITM13 = "DW";
        const string ITM14 = "DX";
        const string ITM15 = "DY";
        const string ITM16 = "DZ";
        const string ITM17 = "EA";
        const string ITM18 = "EB";

        /// <summary>
        /// The shipping block spans EC to EG, and the convenience-store code block is EH.
        /// </summary>
        const string SHP01 = "EC";
        const string SHP02 = "ED";
        const string SHP03 = "EE";
        const string SHP04 = "EF";
        const string SHP05 = "EG";

        const string CVS01 = "EH";

        /// <summary>
        /// The coupon block spans EI to ER, and ER is the last column in use. OutPutOrderDTL also
        /// uses ER as the right edge of the range where it turns off text wrapping, so a new column
        /// after ER needs that range widened as well.
        /// </summary>
        const string CPN01 = "EI";
        const string CPN02 = "EJ";
        const string CPN03 = "EK";
        const string CPN04 = "EL";
        const string CPN05 = "EM";
        const string CPN06 = "EN";
        const string CPN07 = "EO";
        const string CPN08 = "EP";
        const string CPN09 = "EQ";
        const string CPN10 = "ER";


        /// <summary>
        /// InitializeComponent must run first, because every control used below is created there.
        /// The store list must be loaded before SetComboBox, which fills the drop-down from it.
        /// </summary>
        public 対象ストア選択(Microsoft.Office.Tools.Ribbon.RibbonGroup rbngrp, Excel.Worksheet xlActiveSheet, int proctype, string defStoreName)
        {
            InitializeComponent();
            this.procType = proctype;
            // By default the search window starts 3 hours before now and ends 30 minutes before
            // now. If the form opens at 12:00, the pickers show 09:00 and 11:30 of the same day.
            // The display format shows only minutes, but Value keeps the full time, seconds
            // included.
            dateTimePicker基準日F.Value = DateTime.Now.AddHours(-3);
            dateTimePicker基準日T.Value = DateTime.Now.AddMinutes(-30);
            // Only operation 1 searches by date, so only that case reveals the pickers and their
            // labels, which the designer creates hidden. Cases 2 and 3 leave them hidden.
            switch (this.procType)
            {
                case 1:
                    this.dateTimePicker基準日F.Visible = true;
                    this.dateTimePicker基準日T.Visible = true;
                    this.label日付範囲１.Visible = true;
                    this.label日付範囲２.Visible = true;
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }
            this.procType = proctype;
            xlWSA = xlActiveSheet;
            ribbongrp = rbngrp;
            // The drop-down is built from this list, and the click handler searches the same list,
            // so both always see the same stores.
            storelist = AppConfigStoreCtrl.GetStoreInfoRakuten();
            SetComboBox();
            // The default name goes into the combo's Text and is not matched against Items. It is
            // applied even if no configured store has that number, and in that case the click
            // handler's lookup returns null.
            if (defStoreName != "")
            {
                this.comboBoxストア情報.Text = defStoreName;
            }
        }

        /// <summary>
        /// This handler runs the selected operation for the store whose number matches the combo
        /// text. Any exception is shown in a message box instead of leaving the handler.
        /// </summary>
        private void buttonRakutenストア選択決定_Click(object sender, EventArgs e)
        {
            // The button stays disabled for the whole run, so a second click cannot start another
            // operation while the first is still writing to the sheet. The catch below handles
            // every Exception, so the line that re-enables the button is reached after a failure
            // too.
            this.buttonRakutenストア選択決定.Enabled = false;
            try
            {
                // The label is set first, and DoEvents lets the ribbon and the form repaint before
                // the selected operation blocks the UI thread.
                ribbongrp.Label = this.comboBoxストア情報.Text;
                Application.DoEvents();
                // The match on ストア番号 is exact and case-sensitive. Find returns the first matching
                // store, or null when the text matches none, and that value is passed on
                // unchanged.
                ECAddin.DORDAVIO.Model.StoreRakutenAppConfModel storemdl = storelist.Find(x => x.ストア番号 == this.comboBoxストア情報.Text);
                switch (this.procType)
                {
                    case 1:  //注文情報ダウンロード/検索登録
                        DownloadOrder(storemdl);
                        break;
                    case 2: //フルフィルメント報告
                        PostShipNo(storemdl);
                        break;
                    case 3:  //在庫一括更新
                        UpdateInventory(storemdl);
                        break;
                    // Any code outside 1 to 3 only produces an error box that names the code.
                    default:
                        MessageBox.Show("指定された動作[ " + this.procType.ToString() + " ]はリリースされていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception from any operation ends here and only its message is shown. Rows
                // already written to the sheet stay in place.
                MessageBox.Show(ex.Message, "予期しないエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.buttonRakutenストア選択決定.Enabled = true;
        }

        /// <summary>
        /// This method rebuilds the drop-down from storelist. Clearing first means a repeated call
        /// does not add entries twice. If two configured stores share a number, both appear, and
        /// the click lookup always resolves to the first one.
        /// </summary>
        private void SetComboBox()
        {
            this.comboBoxストア情報.Items.Clear();
            foreach (ECAddin.DORDAVIO.Model.StoreRakutenAppConfModel d in storelist)
            {
                this.comboBoxストア情報.Items.Add(d.ストア番号);
            }
        }

        /// <summary>
        /// This method asks the user to confirm, runs one order search over the picker range, and
        /// splits the returned order numbers into batches for the detail overload below. Each batch
        /// appends its rows below whatever the previous batch wrote.
        /// </summary>
        private void DownloadOrder(ECAddin.DORDAVIO.Model.StoreRakutenAppConfModel mdl)
        {
            var retmsg = "";
            // If the user answers No, the method stops before any search, and the sheet is not
            // changed.
            if (MessageBox.Show("楽天へデータ問合せしますか。", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                MessageBox.Show("処理を中止しました。", "キャンセル", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The search reports its outcome as text in retmsg, alongside the returned list, and
            // both are checked below.
            ECAddin.Rakuten.Model.ResponseOrderNoList lsts = ECAddin.Rakuten.Control.注文制御.OrderSearch(mdl, this.dateTimePicker基準日F.Value, this.dateTimePicker基準日T.Value, out retmsg);
            // Success is detected by finding this substring in retmsg, not by a status flag. The
            // count is checked only after the message matches, through short-circuit evaluation. A
            // successful search that returns no numbers takes the else branch.
            if (retmsg.IndexOf("注文検索に成功しました") >= 0 && lsts.OrderNumberList.Count > 0)
            {
                var orderNoLst = new List<string>();
                var linecnt = 0;
                // This flag is true only for the first detail call, so a search writes the header
                // row at most once, however many batches it needs.
                bool isFirstGet = true;
                foreach (var l in lsts.OrderNumberList)
                {
                    linecnt++;
                    // A batch holds at most 100 order numbers. The 101st number trips this test:
                    // the first 100 are sent, the counter restarts at 1 for the number about to be
                    // added, and the list is cleared. With 250 numbers, calls go out with 100 and
                    // 100 inside the loop, and the last 50 are sent after it.
                    if (linecnt > 100)
                    {
                        DownloadOrder(mdl, orderNoLst, isFirstGet, out retmsg);
                        // The flag is cleared after the first batch, whatever that batch returned,
                        // so later batches never write a header.
                        if (isFirstGet) { isFirstGet = false; }
                        linecnt = 1;
                        orderNoLst.Clear();
                    }
                    orderNoLst.Add(l);
                }
                // This sends the final batch. When the count is an exact multiple of 100, for
                // example 200, a full 100 numbers are still waiting here, because the list is sent
                // and cleared only when one more number arrives.
                if(orderNoLst.Count > 0)
                {
                    DownloadOrder(mdl, orderNoLst, isFirstGet, out retmsg);
                }

                // The sheet is renamed to "Rakuten" followed by a 12-digit timestamp: two-digit
                // year, month, day, hour, minute and second. That makes 19 characters, within
                // Excel's 31-character limit for sheet names. The rename happens even when every
                // batch wrote only error lines.
                xlWSA.Name = "Rakuten" + DateTime.Now.ToString("yyMMddHHmmss");
                MessageBox.Show("ダウンロード終了。\r\nシートをご確認ください。", "終了", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // This branch covers both a failed search and an empty result. The search's own
                // message is appended so the user can tell the two apart.
                MessageBox.Show("エラーもしくは指定された期間の該当データは返却されませんでした。\r\n" + retmsg, "該当データなし", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// This overload appends the details of one batch below the existing data in column A.
        /// Depending on the outcome, msg holds GetOrder's message, a fixed error text, or the text
        /// of an unexpected exception. The header flag decides whether row 1 is written first.
        /// </summary>
        private void DownloadOrder(StoreRakutenAppConfModel mdl, List<string> nolst, bool flgPrintTitleHeader, out string msg)
        {
            msg = "";
            var rowNo = 0;
            // The loop finds the last filled row by walking column A down from row 1 until it
            // reaches an empty cell, then stepping back one row. If A1 to A3 are filled and A4 is
            // empty, rowNo ends at 3; on a blank sheet it ends at 0. The scan stops at the first
            // gap, so rows below a blank cell in column A are not counted.
            for (var allrow = false; !allrow;)
            {
                rowNo++;
                // Appending "" turns a null Value2 from an empty cell into an empty string, and
                // turns a number or date into text, so a single comparison covers every cell type.
                string tmp = this.xlWSA.Range["A" + rowNo.ToString(), Type.Missing].Value2 + "";
                if (tmp == "")
                {
                    // Stepping back makes rowNo the last used row, so each write below increments
                    // it before use.
                    rowNo--;
                    allrow = true;
                }
            }
            try
            {
                bool isRetUnknownError = false;
                // An unknown-error flag, a null result and an empty order list are each reported
                // as one text line in column A of the next row. That cell is not empty, so the
                // next batch's scan starts below it.
                var results = ECAddin.Rakuten.Control.注文制御.GetOrder(mdl, nolst, out msg, out isRetUnknownError);
                if (isRetUnknownError)
                {
                    msg = "エラーもしくは対象の詳細情報を返却しませんでした。" + msg;
                    rowNo++;
                    this.xlWSA.Range["A" + rowNo.ToString(), Type.Missing].Value2 = msg;
                }
                else if (results == null)
                {
                    // A null result gets a fixed message, with none of GetOrder's text included.
                    msg = "エラーもしくは対象の詳細情報を返却しませんでした。";
                    rowNo++;
                    this.xlWSA.Range["A" + rowNo.ToString(), Type.Missing].Value2 = msg;
                }
                else if (results.orderlst.Count == 0)
                {
                    msg = "エラーもしくは対象の詳細情報を返却しませんでした。";
                    rowNo++;
                    this.xlWSA.Range["A" + rowNo.ToString(), Type.Missing].Value2 = msg;
                }
                else if (results != null)
                {
                    // The header always goes to row 1. Incrementing rowNo keeps the first detail
                    // row off row 1: on a blank sheet rowNo goes from 0 to 1, and the first item
                    // lands on row 2.
                    if (flgPrintTitleHeader)
                    {
                        rowNo++;
                        OutPutOrderTitleHeader();
                    }
                    int index = 0;
                    foreach (ECAddin.Rakuten.GetOrderModel.OrderModel order in results.orderlst)
                    {
                        // The order-level fields are copied one by one into a print-only model.
                        // The four submodels start as new empty instances and are replaced below
                        // only when the order carries them, so none of them reaches OutPutOrderDTL
                        // as null.
                        ECAddin.Rakuten.GetOrderModel.OrderModelPrintOnly ordm = new ECAddin.Rakuten.GetOrderModel.OrderModelPrintOnly();
                        ECAddin.Rakuten.GetOrderModel.OrdererModel orderermdl = new ECAddin.Rakuten.GetOrderModel.OrdererModel();
                        ECAddin.Rakuten.GetOrderModel.SettlementModel stlmentmdl = new ECAddin.Rakuten.GetOrderModel.SettlementModel();
                        ECAddin.Rakuten.GetOrderModel.DeliveryModel delvmdl = new ECAddin.Rakuten.GetOrderModel.DeliveryModel();
                        ordm.orderNumber = order.orderNumber;
                        ordm.orderProgress = order.orderProgress;
                        ordm.subStatusId = order.subStatusId;
                        ordm.subStatusName = order.subStatusName;
                        ordm.orderDatetime = order.orderDatetime;
                        ordm.shopOrderCfmDatetime = order.shopOrderCfmDatetime;
                        ordm.orderFixDatetime = order.orderFixDatetime;
                        ordm.shippingInstDatetime = order.shippingInstDatetime;
                        ordm.shippingCmplRptDatetime = order.shippingCmplRptDatetime;
                        ordm.cancelDueDate = order.cancelDueDate;
                        ordm.deliveryDate = order.deliveryDate;
                        ordm.shippingTerm = order.shippingTerm;
                        ordm.remarks = order.remarks;
                        ordm.giftCheckFlag = order.giftCheckFlag;
                        ordm.severalSenderFlag = order.severalSenderFlag;
                        ordm.equalSenderFlag = order.equalSenderFlag;
                        ordm.isolatedIslandFlag = order.isolatedIslandFlag;
                        ordm.rakutenMemberFlag = order.rakutenMemberFlag;
                        ordm.carrierCode = order.carrierCode;
                        ordm.emailCarrierCode = order.emailCarrierCode;
                        ordm.orderType = order.orderType;
                        ordm.reserveNumber = order.reserveNumber;
                        ordm.reserveDeliveryCount = order.reserveDeliveryCount;
                        ordm.cautionDisplayType = order.cautionDisplayType;
                        ordm.rakutenConfirmFlag = order.rakutenConfirmFlag;
                        ordm.goodsPrice = order.goodsPrice;
                        ordm.goodsTax = order.goodsTax;
                        ordm.postagePrice = order.postagePrice;
                        ordm.deliveryPrice = order.deliveryPrice;
                        ordm.paymentCharge = order.paymentCharge;
                        // This is the only copy wrapped in its own try. If reading the tax rate
                        // throws, 0 is written in its place, and the rest of the order is still
                        // printed.
                        try
                        {
                            ordm.paymentChargeTaxRate = order.paymentChargeTaxRate;
                        }
                        catch
                        {
                            ordm.paymentChargeTaxRate = 0;
                        }
                        ordm.totalPrice = order.totalPrice;
                        ordm.requestPrice = order.requestPrice;
                        ordm.couponAllTotalPrice = order.couponAllTotalPrice;
                        ordm.couponShopPrice = order.couponShopPrice;
                        ordm.couponOtherPrice = order.couponOtherPrice;
                        ordm.additionalFeeOccurAmountToUser = order.additionalFeeOccurAmountToUser;
                        ordm.additionalFeeOccurAmountToShop = order.additionalFeeOccurAmountToShop;
                        ordm.asurakuFlag = order.asurakuFlag;
                        ordm.drugFlag = order.drugFlag;
                        ordm.dealFlag = order.dealFlag;
                        ordm.membershipType = order.membershipType;
                        ordm.memo = order.memo;
                        ordm.operatr = order.operatr;
                        ordm.mailPlugSentence = order.mailPlugSentence;
                        ordm.modifyFlag = order.modifyFlag;
                        ordm.isTaxRecalc = order.isTaxRecalc;

                        // A missing orderer, settlement or delivery model leaves the empty
                        // instance in place, so those columns are written from a fresh model's
                        // property values.
                        if (order.OrdererMdl != null)
                        {
                            orderermdl = order.OrdererMdl;
                        }
                        if (order.SettlementMdl != null)
                        {
                            stlmentmdl = order.SettlementMdl;
                        }
                        if (order.DeliveryMdl != null)
                        {
                            delvmdl = order.DeliveryMdl;
                        }

                        // Points, the two wrappings and the four lists follow the same
                        // default-then-replace pattern, so the order's own properties are
                        // null-checked once, here.
                        ECAddin.Rakuten.GetOrderModel.PointModel pntmdl = new ECAddin.Rakuten.GetOrderModel.PointModel();
                        ECAddin.Rakuten.GetOrderModel.WrappingModel wrpmdl1 = new ECAddin.Rakuten.GetOrderModel.WrappingModel();
                        ECAddin.Rakuten.GetOrderModel.WrappingModel wrpmdl2 = new ECAddin.Rakuten.GetOrderModel.WrappingModel();
                        List<ECAddin.Rakuten.GetOrderModel.PackageModel> pkgmdllst = new List<ECAddin.Rakuten.GetOrderModel.PackageModel>();
                        List<ECAddin.Rakuten.GetOrderModel.CouponModel> cpnmdllst = new List<ECAddin.Rakuten.GetOrderModel.CouponModel>();
                        List<ECAddin.Rakuten.GetOrderModel.ChangeReasonModel> cnclmdllst = new List<ECAddin.Rakuten.GetOrderModel.ChangeReasonModel>();
                        List<ECAddin.Rakuten.GetOrderModel.TaxSummaryModel> txsmrymdllst = new List<ECAddin.Rakuten.GetOrderModel.TaxSummaryModel>();

                        // Each property is replaced only when the order supplies it; otherwise the
                        // empty default built above remains.
                        if (order.PointMdl != null)
                        {
                            pntmdl = order.PointMdl;
                        }
                        if (order.WrappingMdl1 != null)
                        {
                            wrpmdl1 = order.WrappingMdl1;
                        }
                        if (order.WrappingMdl2 != null)
                        {
                            wrpmdl2 = order.WrappingMdl2;
                        }
                        if (order.PackageMdlLst != null)
                        {
                            pkgmdllst = order.PackageMdlLst;
                        }
                        if (order.CouponMdlLst != null)
                        {
                            cpnmdllst = order.CouponMdlLst;
                        }
                        if (order.ChangeReasonMdlLst != null)
                        {
                            cnclmdllst = order.ChangeReasonMdlLst;
                        }
                        if (order.ChangeReasonMdlLst != null)
                        {
                            txsmrymdllst = order.TaxSummaryModelList;
                        }

                        // Every item in every package produces one sheet row. A package with no
                        // items, or an order with no packages, writes no row, so such an order
                        // does not appear on the sheet at all.
                        if (pkgmdllst != null)
                        {
                            if (pkgmdllst.Count > 0)
                            {
                                // tmpcpnlst refers to the order's own coupon list when there is
                                // one. It is only searched here, never changed.
                                var tmpcpnlst = new List<ECAddin.Rakuten.GetOrderModel.CouponModel>();
                                if (cpnmdllst != null)
                                {
                                    tmpcpnlst = cpnmdllst;
                                }
                                // The sender, convenience-store and item models start empty and
                                // are replaced per package, so each package's rows carry that
                                // package's sender data.
                                foreach (ECAddin.Rakuten.GetOrderModel.PackageModel packagemdl in pkgmdllst)
                                {
                                    ECAddin.Rakuten.GetOrderModel.SenderModel sendermdl = new ECAddin.Rakuten.GetOrderModel.SenderModel();
                                    List<ECAddin.Rakuten.GetOrderModel.ItemModel> itmmdllst = new List<ECAddin.Rakuten.GetOrderModel.ItemModel>();
                                    ECAddin.Rakuten.GetOrderModel.DeliveryCvsModel cvsmdl = new ECAddin.Rakuten.GetOrderModel.DeliveryCvsModel();
                                    if (packagemdl.SenderMdl != null)
                                    {
                                        sendermdl = packagemdl.SenderMdl;
                                    }
                                    if (packagemdl.DeliveryCvsMdl != null)
                                    {
                                        cvsmdl = packagemdl.DeliveryCvsMdl;
                                    }
                                    if (packagemdl.ItemMdlLst != null)
                                    {
                                        itmmdllst = packagemdl.ItemMdlLst;
                                    }
                                    // This try covers the whole item loop of one package. An
                                    // exception stops the remaining items of that package, but the
                                    // next package and the next order are still processed.
                                    try
                                    {
                                        foreach (ECAddin.Rakuten.GetOrderModel.ItemModel item in itmmdllst)
                                        {
                                            // Find picks the first coupon whose itemId equals this
                                            // item's. An item without a matching coupon gets null
                                            // and nothing is written to its coupon columns. Any
                                            // further coupons for the same item do not appear.
                                            var tmpcpnmdl = tmpcpnlst.Find(x => x.itemId == item.itemId);

                                            // rowNo is advanced before each write, so it always
                                            // names the last row written. The error comments below
                                            // are attached to that row.
                                            rowNo++;
                                            OutPutOrderDTL(rowNo, ordm, orderermdl, stlmentmdl, delvmdl, pntmdl, wrpmdl1, wrpmdl2, packagemdl, sendermdl, item, cvsmdl, tmpcpnmdl);
                                        }
                                    }
                                    catch (Exception e2)
                                    {
                                        // The comment goes on column A of the last row written. If
                                        // nothing has been written yet, that is the row above this
                                        // batch's data. A failure of AddComment itself is ignored.
                                        try
                                        {
                                            this.xlWSA.Range["A" + rowNo.ToString(), Type.Missing].AddComment("商品モデルリスト:" + e2.Message);
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }

                        //変更・キャンセルモデル
                        if (cnclmdllst != null)
                        {
                            if (cnclmdllst.Count > 0)
                            {
                                try
                                {
                                }
                                catch (Exception e6)
                                {
                                    try
                                    {
                                        this.xlWSA.Range["A" + rowNo.ToString(), Type.Missing].AddComment("変更・キャンセルモデル:" + e6.Message);
                                    }
                                    catch { }
                                }
                            }
                        }

                        //税情報モデル
                        if (txsmrymdllst != null)
                        {
                            if (txsmrymdllst.Count > 0)
                            {
                                try
                                {
                                }
                                catch (Exception e7)
                                {
                                    try
                                    {
                                        this.xlWSA.Range["A" + rowNo.ToString(), Type.Missing].AddComment("税情報モデルリスト:" + e7.Message);
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                // This catch handles any exception not caught inside, such as GetOrder throwing or
                // a failure while copying order fields. The message goes in column A of the next
                // row and is also attached to that cell as a comment. Orders not yet written in
                // this batch are skipped.
                msg = "予期しないエラー：" + e1.Message;
                rowNo++;
                this.xlWSA.Range["A" + rowNo.ToString(), Type.Missing].Value2 = msg;
                // Attaching the comment has its own try, so a failure there does not hide the
                // message already written in the cell.
                try { this.xlWSA.Range["A" + rowNo.ToString(), Type.Missing].AddComment(e1.Message); } catch { }

            }

        }
        /// <summary>
        /// This method writes a title into row 1 for every column constant, using the same letters
        /// as the detail writer, and replaces whatever row 1 held before. The two wrapping blocks
        /// share identical titles and are told apart only by their position.
        /// </summary>
        private void OutPutOrderTitleHeader()
        {
            // The order block comes first, A to AU, followed by each further block in column
            // order.
            this.xlWSA.Range[ODR01 + "1", Type.Missing].Value2 = "注文番号";
            this.xlWSA.Range[ODR02 + "1", Type.Missing].Value2 = "ステータス";
            this.xlWSA.Range[ODR03 + "1", Type.Missing].Value2 = "サブステータスID";
            this.xlWSA.Range[ODR04 + "1", Type.Missing].Value2 = "サブステータス";
            this.xlWSA.Range[ODR05 + "1", Type.Missing].Value2 = "注文日時";
            this.xlWSA.Range[ODR06 + "1", Type.Missing].Value2 = "確認日時";
            this.xlWSA.Range[ODR07 + "1", Type.Missing].Value2 = "注文確定日時";
            this.xlWSA.Range[ODR08 + "1", Type.Missing].Value2 = "発送指示日時";
            this.xlWSA.Range[ODR09 + "1", Type.Missing].Value2 = "発送完了報告日時";
            this.xlWSA.Range[ODR10 + "1", Type.Missing].Value2 = "キャンセル期限日";
            this.xlWSA.Range[ODR11 + "1", Type.Missing].Value2 = "お届け日指定";
            this.xlWSA.Range[ODR12 + "1", Type.Missing].Value2 = "お届け時間帯";
            this.xlWSA.Range[ODR13 + "1", Type.Missing].Value2 = "コメント";
            this.xlWSA.Range[ODR14 + "1", Type.Missing].Value2 = "ギフト配送希望フラグ";
            this.xlWSA.Range[ODR15 + "1", Type.Missing].Value2 = "複数送付先フラグ";
            this.xlWSA.Range[ODR16 + "1", Type.Missing].Value2 = "送付先一致フラグ";
            this.xlWSA.Range[ODR17 + "1", Type.Missing].Value2 = "離島フラグ";
            this.xlWSA.Range[ODR18 + "1", Type.Missing].Value2 = "楽天会員フラグ";
            this.xlWSA.Range[ODR19 + "1", Type.Missing].Value2 = "利用端末";
            this.xlWSA.Range[ODR20 + "1", Type.Missing].Value2 = "メールキャリアコード";
            this.xlWSA.Range[ODR21 + "1", Type.Missing].Value2 = "注文種別";
            this.xlWSA.Range[ODR22 + "1", Type.Missing].Value2 = "申込番号";
            this.xlWSA.Range[ODR23 + "1", Type.Missing].Value2 = "申込お届け回数";
            this.xlWSA.Range[ODR24 + "1", Type.Missing].Value2 = "警告表示タイプ";
            this.xlWSA.Range[ODR25 + "1", Type.Missing].Value2 = "楽天確認中フラグ";
            this.xlWSA.Range[ODR26 + "1", Type.Missing].Value2 = "商品合計金額";
            this.xlWSA.Range[ODR27 + "1", Type.Missing].Value2 = "消費税合計";
            this.xlWSA.Range[ODR28 + "1", Type.Missing].Value2 = "送料合計";
            this.xlWSA.Range[ODR29 + "1", Type.Missing].Value2 = "代引料合計";
            this.xlWSA.Range[ODR30 + "1", Type.Missing].Value2 = "決済手数料合計";
            this.xlWSA.Range[ODR31 + "1", Type.Missing].Value2 = "決済手数料税率";
            this.xlWSA.Range[ODR32 + "1", Type.Missing].Value2 = "合計金額";
            this.xlWSA.Range[ODR33 + "1", Type.Missing].Value2 = "請求金額";
            this.xlWSA.Range[ODR34 + "1", Type.Missing].Value2 = "クーポン利用総額";
            this.xlWSA.Range[ODR35 + "1", Type.Missing].Value2 = "店舗発行クーポン利用額";
            this.xlWSA.Range[ODR36 + "1", Type.Missing].Value2 = "楽天発行クーポン利用額";
            this.xlWSA.Range[ODR37 + "1", Type.Missing].Value2 = "注文者負担金合計";
            this.xlWSA.Range[ODR38 + "1", Type.Missing].Value2 = "店舗負担金合計";
            this.xlWSA.Range[ODR39 + "1", Type.Missing].Value2 = "あす楽希望フラグ";
            this.xlWSA.Range[ODR40 + "1", Type.Missing].Value2 = "医薬品受注フラグ";
            this.xlWSA.Range[ODR41 + "1", Type.Missing].Value2 = "楽天スーパーDEAL商品受注フラグ";
            this.xlWSA.Range[ODR42 + "1", Type.Missing].Value2 = "メンバーシッププログラム受注タイプ";
            this.xlWSA.Range[ODR43 + "1", Type.Missing].Value2 = "ひとことメモ";
            this.xlWSA.Range[ODR44 + "1", Type.Missing].Value2 = "担当者";
            this.xlWSA.Range[ODR45 + "1", Type.Missing].Value2 = "メール差込文";
            this.xlWSA.Range[ODR46 + "1", Type.Missing].Value2 = "購入履歴修正有無フラグ";
            this.xlWSA.Range[ODR47 + "1", Type.Missing].Value2 = "消費税再計算フラグ";


            // The orderer titles run from AV to BL, in the same order OutPutOrderDTL writes the
            // orderer fields.
            this.xlWSA.Range[ORR01 + "1", Type.Missing].Value2 = "郵便番号1";
            this.xlWSA.Range[ORR02 + "1", Type.Missing].Value2 = "郵便番号2";
            this.xlWSA.Range[ORR03 + "1", Type.Missing].Value2 = "都道府県";
            this.xlWSA.Range[ORR04 + "1", Type.Missing].Value2 = "郡市区";
            this.xlWSA.Range[ORR05 + "1", Type.Missing].Value2 = "それ以降の住所";
            this.xlWSA.Range[ORR06 + "1", Type.Missing].Value2 = "姓";
            this.xlWSA.Range[ORR07 + "1", Type.Missing].Value2 = "名";
            this.xlWSA.Range[ORR08 + "1", Type.Missing].Value2 = "姓カナ";
            this.xlWSA.Range[ORR09 + "1", Type.Missing].Value2 = "名カナ";
            this.xlWSA.Range[ORR10 + "1", Type.Missing].Value2 = "電話番号1";
            this.xlWSA.Range[ORR11 + "1", Type.Missing].Value2 = "電話番号2";
            this.xlWSA.Range[ORR12 + "1", Type.Missing].Value2 = "電話番号3";
            this.xlWSA.Range[ORR13 + "1", Type.Missing].Value2 = "メールアドレス";
            this.xlWSA.Range[ORR14 + "1", Type.Missing].Value2 = "性別";
            this.xlWSA.Range[ORR15 + "1", Type.Missing].Value2 = "誕生日(年)";
            this.xlWSA.Range[ORR16 + "1", Type.Missing].Value2 = "誕生日(月)";
            this.xlWSA.Range[ORR17 + "1", Type.Missing].Value2 = "誕生日(日)";


            this.xlWSA.Range[STL01 + "1", Type.Missing].Value2 = "支払方法名";
            this.xlWSA.Range[STL02 + "1", Type.Missing].Value2 = "クレジットカード種類";
            this.xlWSA.Range[STL03 + "1", Type.Missing].Value2 = "クレジットカード番号";
            this.xlWSA.Range[STL04 + "1", Type.Missing].Value2 = "クレジットカード名義人";
            this.xlWSA.Range[STL05 + "1", Type.Missing].Value2 = "クレジットカード有効期限";
            this.xlWSA.Range[STL06 + "1", Type.Missing].Value2 = "クレジットカード支払い方法";
            this.xlWSA.Range[STL07 + "1", Type.Missing].Value2 = "クレジットカード支払い回数";


            this.xlWSA.Range[DLY01 + "1", Type.Missing].Value2 = "配送方法";
            this.xlWSA.Range[DLY02 + "1", Type.Missing].Value2 = "配送区分";


            this.xlWSA.Range[PNT01 + "1", Type.Missing].Value2 = "ポイント利用額";


            this.xlWSA.Range[RP101 + "1", Type.Missing].Value2 = "ラッピングタイトル";
            this.xlWSA.Range[RP102 + "1", Type.Missing].Value2 = "ラッピング名";
            this.xlWSA.Range[RP103 + "1", Type.Missing].Value2 = "料金";
            this.xlWSA.Range[RP104 + "1", Type.Missing].Value2 = "税込別";
            this.xlWSA.Range[RP105 + "1", Type.Missing].Value2 = "ラッピング削除フラグ";
            this.xlWSA.Range[RP106 + "1", Type.Missing].Value2 = "ラッピング税率";
            this.xlWSA.Range[RP107 + "1", Type.Missing].Value2 = "ラッピング税額";


            this.xlWSA.Range[RP201 + "1", Type.Missing].Value2 = "ラッピングタイトル";
            this.xlWSA.Range[RP202 + "1", Type.Missing].Value2 = "ラッピング名";
            this.xlWSA.Range[RP203 + "1", Type.Missing].Value2 = "料金";
            this.xlWSA.Range[RP204 + "1", Type.Missing].Value2 = "税込別";
            this.xlWSA.Range[RP205 + "1", Type.Missing].Value2 = "ラッピング削除フラグ";
            this.xlWSA.Range[RP206 + "1", Type.Missing].Value2 = "ラッピング税率";
            this.xlWSA.Range[RP207 + "1", Type.Missing].Value2 = "ラッピング税額";


            // The package titles run from CK to CX.
            this.xlWSA.Range[PKG01 + "1", Type.Missing].Value2 = "送付先ID";
            this.xlWSA.Range[PKG02 + "1", Type.Missing].Value2 = "送料";
            this.xlWSA.Range[PKG03 + "1", Type.Missing].Value2 = "送料税率";
            this.xlWSA.Range[PKG04 + "1", Type.Missing].Value2 = "代引料";
            this.xlWSA.Range[PKG05 + "1", Type.Missing].Value2 = "代引料税率";
            this.xlWSA.Range[PKG06 + "1", Type.Missing].Value2 = "消費税";
            this.xlWSA.Range[PKG07 + "1", Type.Missing].Value2 = "商品合計金額";
            this.xlWSA.Range[PKG08 + "1", Type.Missing].Value2 = "合計金額";
            this.xlWSA.Range[PKG09 + "1", Type.Missing].Value2 = "のし";
            this.xlWSA.Range[PKG10 + "1", Type.Missing].Value2 = "送付先モデル削除フラグ";
            this.xlWSA.Range[PKG11 + "1", Type.Missing].Value2 = "送付者モデル";
            this.xlWSA.Range[PKG12 + "1", Type.Missing].Value2 = "商品モデルリスト";
            this.xlWSA.Range[PKG13 + "1", Type.Missing].Value2 = "発送モデルリスト";
            this.xlWSA.Range[PKG14 + "1", Type.Missing].Value2 = "コンビニ配送モデル";


            this.xlWSA.Range[SND01 + "1", Type.Missing].Value2 = "郵便番号1";
            this.xlWSA.Range[SND02 + "1", Type.Missing].Value2 = "郵便番号2";
            this.xlWSA.Range[SND03 + "1", Type.Missing].Value2 = "都道府県";
            this.xlWSA.Range[SND04 + "1", Type.Missing].Value2 = "郡市区";
            this.xlWSA.Range[SND05 + "1", Type.Missing].Value2 = "それ以降の住所";
            this.xlWSA.Range[SND06 + "1", Type.Missing].Value2 = "姓";
            this.xlWSA.Range[SND07 + "1", Type.Missing].Value2 = "名";
            this.xlWSA.Range[SND08 + "1", Type.Missing].Value2 = "姓カナ";
            this.xlWSA.Range[SND09 + "1", Type.Missing].Value2 = "名カナ";
            this.xlWSA.Range[SND10 + "1", Type.Missing].Value2 = "電話番号1";
            this.xlWSA.Range[SND11 + "1", Type.Missing].Value2 = "電話番号2";
            this.xlWSA.Range[SND12 + "1", Type.Missing].Value2 = "電話番号3";


            // The item titles run from DK to EB, followed by shipping at EC to EG, convenience
            // store at EH, and coupon at EI to ER.
            this.xlWSA.Range[ITM01 + "1", Type.Missing].Value2 = "商品明細ID";
            this.xlWSA.Range[ITM02 + "1", Type.Missing].Value2 = "商品名";
            this.xlWSA.Range[ITM03 + "1", Type.Missing].Value2 = "商品ID";
            this.xlWSA.Range[ITM04 + "1", Type.Missing].Value2 = "商品番号";
            this.xlWSA.Range[ITM05 + "1", Type.Missing].Value2 = "商品管理番号";
            this.xlWSA.Range[ITM06 + "1", Type.Missing].Value2 = "単価";
            this.xlWSA.Range[ITM07 + "1", Type.Missing].Value2 = "個数";
            this.xlWSA.Range[ITM08 + "1", Type.Missing].Value2 = "送料込別";
            this.xlWSA.Range[ITM09 + "1", Type.Missing].Value2 = "税込別";
            this.xlWSA.Range[ITM10 + "1", Type.Missing].Value2 = "代引手数料込別";
            this.xlWSA.Range[ITM11 + "1", Type.Missing].Value2 = "項目・選択肢";
            this.xlWSA.Range[ITM12 + "1", Type.Missing].Value2 = "ポイント倍率";
            this.xlWSA.Range[ITM13 + "1", Type.Missing].Value2 = "在庫タイプ";
            this.xlWSA.Range[ITM14 + "1", Type.Missing].Value2 = "納期情報";
            this.xlWSA.Range[ITM15 + "1", Type.Missing].Value2 = "在庫連動オプション";
            this.xlWSA.Range[ITM16 + "1", Type.Missing].Value2 = "商品削除フラグ";
            this.xlWSA.Range[ITM17 + "1", Type.Missing].Value2 = "商品税率";
            this.xlWSA.Range[ITM18 + "1", Type.Missing].Value2 = "商品毎税込価格";


            this.xlWSA.Range[SHP01 + "1", Type.Missing].Value2 = "発送明細ID";
            this.xlWSA.Range[SHP02 + "1", Type.Missing].Value2 = "お荷物伝票番号";
            this.xlWSA.Range[SHP03 + "1", Type.Missing].Value2 = "配送会社";
            this.xlWSA.Range[SHP04 + "1", Type.Missing].Value2 = "配送会社名";
            this.xlWSA.Range[SHP05 + "1", Type.Missing].Value2 = "発送日";


            this.xlWSA.Range[CVS01 + "1", Type.Missing].Value2 = "コンビニコード";


            this.xlWSA.Range[CPN01 + "1", Type.Missing].Value2 = "クーポンコード";
            this.xlWSA.Range[CPN02 + "1", Type.Missing].Value2 = "クーポン対象の商品ID";
            this.xlWSA.Range[CPN03 + "1", Type.Missing].Value2 = "クーポン名";
            this.xlWSA.Range[CPN04 + "1", Type.Missing].Value2 = "クーポン効果(サマリー)";
            this.xlWSA.Range[CPN05 + "1", Type.Missing].Value2 = "クーポン原資";
            this.xlWSA.Range[CPN06 + "1", Type.Missing].Value2 = "クーポン原資コード";
            this.xlWSA.Range[CPN07 + "1", Type.Missing].Value2 = "有効期限";
            this.xlWSA.Range[CPN08 + "1", Type.Missing].Value2 = "クーポン割引単価";
            this.xlWSA.Range[CPN09 + "1", Type.Missing].Value2 = "クーポン利用数";
            this.xlWSA.Range[CPN10 + "1", Type.Missing].Value2 = "クーポン利用金額";
        }
        /// <summary>
        /// This method writes one sheet row for one item, with its order, orderer, settlement,
        /// delivery, points, wrapping, package, sender, convenience-store and coupon data side by
        /// side. Values from the order and the package therefore repeat on every item row that
        /// shares them. Each section writes only when its model is not null, and each has its own
        /// try, so a failure stops only the rest of that section.
        /// </summary>
        private void OutPutOrderDTL(int row, ECAddin.Rakuten.GetOrderModel.OrderModelPrintOnly ordermdl
            , ECAddin.Rakuten.GetOrderModel.OrdererModel orderermdl
            , ECAddin.Rakuten.GetOrderModel.SettlementModel settlementmdl
            , ECAddin.Rakuten.GetOrderModel.DeliveryModel delivermdl
            , ECAddin.Rakuten.GetOrderModel.PointModel pointmdl
            , ECAddin.Rakuten.GetOrderModel.WrappingModel wrappingmdl1
            , ECAddin.Rakuten.GetOrderModel.WrappingModel wrappingmdl2
            , ECAddin.Rakuten.GetOrderModel.PackageModel packagemdl
            , ECAddin.Rakuten.GetOrderModel.SenderModel sendermdl
            , ECAddin.Rakuten.GetOrderModel.ItemModel itemmdl
            , ECAddin.Rakuten.GetOrderModel.DeliveryCvsModel deliverycvsmdl
            , ECAddin.Rakuten.GetOrderModel.CouponModel couponmdl
            )
        {

            // Column A gets the order number, and this cell is what the next batch's end-of-data
            // scan reads. The row counts as used only if this value is not empty.
            if (ordermdl != null)
            {
                // If this block throws, the exception message becomes a comment on the section's
                // first cell, here column A, and a failure while adding the comment is ignored.
                // Every section below follows the same pattern, each using its own first column.
                try
                {
                    this.xlWSA.Range[ODR01 + row.ToString(), Type.Missing].Value2 = ordermdl.orderNumber;
                    this.xlWSA.Range[ODR02 + row.ToString(), Type.Missing].Value2 = ordermdl.orderProgress;
                    this.xlWSA.Range[ODR03 + row.ToString(), Type.Missing].Value2 = ordermdl.subStatusId;
                    this.xlWSA.Range[ODR04 + row.ToString(), Type.Missing].Value2 = ordermdl.subStatusName;
                    this.xlWSA.Range[ODR05 + row.ToString(), Type.Missing].Value2 = ordermdl.orderDatetime;
                    this.xlWSA.Range[ODR06 + row.ToString(), Type.Missing].Value2 = ordermdl.shopOrderCfmDatetime;
                    this.xlWSA.Range[ODR07 + row.ToString(), Type.Missing].Value2 = ordermdl.orderFixDatetime;
                    this.xlWSA.Range[ODR08 + row.ToString(), Type.Missing].Value2 = ordermdl.shippingInstDatetime;
                    this.xlWSA.Range[ODR09 + row.ToString(), Type.Missing].Value2 = ordermdl.shippingCmplRptDatetime;
                    this.xlWSA.Range[ODR10 + row.ToString(), Type.Missing].Value2 = ordermdl.cancelDueDate;
                    this.xlWSA.Range[ODR11 + row.ToString(), Type.Missing].Value2 = ordermdl.deliveryDate;
                    this.xlWSA.Range[ODR12 + row.ToString(), Type.Missing].Value2 = ordermdl.shippingTerm;
                    this.xlWSA.Range[ODR13 + row.ToString(), Type.Missing].Value2 = ordermdl.remarks;
                    this.xlWSA.Range[ODR14 + row.ToString(), Type.Missing].Value2 = ordermdl.giftCheckFlag;
                    this.xlWSA.Range[ODR15 + row.ToString(), Type.Missing].Value2 = ordermdl.severalSenderFlag;
                    this.xlWSA.Range[ODR16 + row.ToString(), Type.Missing].Value2 = ordermdl.equalSenderFlag;
                    this.xlWSA.Range[ODR17 + row.ToString(), Type.Missing].Value2 = ordermdl.isolatedIslandFlag;
                    this.xlWSA.Range[ODR18 + row.ToString(), Type.Missing].Value2 = ordermdl.rakutenMemberFlag;
                    this.xlWSA.Range[ODR19 + row.ToString(), Type.Missing].Value2 = ordermdl.carrierCode;
                    this.xlWSA.Range[ODR20 + row.ToString(), Type.Missing].Value2 = ordermdl.emailCarrierCode;
                    this.xlWSA.Range[ODR21 + row.ToString(), Type.Missing].Value2 = ordermdl.orderType;
                    this.xlWSA.Range[ODR22 + row.ToString(), Type.Missing].Value2 = ordermdl.reserveNumber;
                    this.xlWSA.Range[ODR23 + row.ToString(), Type.Missing].Value2 = ordermdl.reserveDeliveryCount;
                    this.xlWSA.Range[ODR24 + row.ToString(), Type.Missing].Value2 = ordermdl.cautionDisplayType;
                    this.xlWSA.Range[ODR25 + row.ToString(), Type.Missing].Value2 = ordermdl.rakutenConfirmFlag;
                    this.xlWSA.Range[ODR26 + row.ToString(), Type.Missing].Value2 = ordermdl.goodsPrice;
                    this.xlWSA.Range[ODR27 + row.ToString(), Type.Missing].Value2 = ordermdl.goodsTax;
                    this.xlWSA.Range[ODR28 + row.ToString(), Type.Missing].Value2 = ordermdl.postagePrice;
                    this.xlWSA.Range[ODR29 + row.ToString(), Type.Missing].Value2 = ordermdl.deliveryPrice;
                    this.xlWSA.Range[ODR30 + row.ToString(), Type.Missing].Value2 = ordermdl.paymentCharge;
                    this.xlWSA.Range[ODR31 + row.ToString(), Type.Missing].Value2 = ordermdl.paymentChargeTaxRate;
                    this.xlWSA.Range[ODR32 + row.ToString(), Type.Missing].Value2 = ordermdl.totalPrice;
                    this.xlWSA.Range[ODR33 + row.ToString(), Type.Missing].Value2 = ordermdl.requestPrice;
                    this.xlWSA.Range[ODR34 + row.ToString(), Type.Missing].Value2 = ordermdl.couponAllTotalPrice;
                    this.xlWSA.Range[ODR35 + row.ToString(), Type.Missing].Value2 = ordermdl.couponShopPrice;
                    this.xlWSA.Range[ODR36 + row.ToString(), Type.Missing].Value2 = ordermdl.couponOtherPrice;
                    this.xlWSA.Range[ODR37 + row.ToString(), Type.Missing].Value2 = ordermdl.additionalFeeOccurAmountToUser;
                    this.xlWSA.Range[ODR38 + row.ToString(), Type.Missing].Value2 = ordermdl.additionalFeeOccurAmountToShop;
                    this.xlWSA.Range[ODR39 + row.ToString(), Type.Missing].Value2 = ordermdl.asurakuFlag;
                    this.xlWSA.Range[ODR40 + row.ToString(), Type.Missing].Value2 = ordermdl.drugFlag;
                    this.xlWSA.Range[ODR41 + row.ToString(), Type.Missing].Value2 = ordermdl.dealFlag;
                    this.xlWSA.Range[ODR42 + row.ToString(), Type.Missing].Value2 = ordermdl.membershipType;
                    this.xlWSA.Range[ODR43 + row.ToString(), Type.Missing].Value2 = ordermdl.memo;
                    this.xlWSA.Range[ODR44 + row.ToString(), Type.Missing].Value2 = ordermdl.operatr;
                    this.xlWSA.Range[ODR45 + row.ToString(), Type.Missing].Value2 = ordermdl.mailPlugSentence;
                    this.xlWSA.Range[ODR46 + row.ToString(), Type.Missing].Value2 = ordermdl.modifyFlag;
                    this.xlWSA.Range[ODR47 + row.ToString(), Type.Missing].Value2 = ordermdl.isTaxRecalc;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[ODR01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }

            }


            // The orderer data belongs to the order, so it is the same on every item row of that
            // order.
            if (orderermdl != null)
            {
                try
                {
                    this.xlWSA.Range[ORR01 + row.ToString(), Type.Missing].Value2 = orderermdl.zipCode1;
                    this.xlWSA.Range[ORR02 + row.ToString(), Type.Missing].Value2 = orderermdl.zipCode2;
                    this.xlWSA.Range[ORR03 + row.ToString(), Type.Missing].Value2 = orderermdl.prefecture;
                    this.xlWSA.Range[ORR04 + row.ToString(), Type.Missing].Value2 = orderermdl.city;
                    this.xlWSA.Range[ORR05 + row.ToString(), Type.Missing].Value2 = orderermdl.subAddress;
                    this.xlWSA.Range[ORR06 + row.ToString(), Type.Missing].Value2 = orderermdl.familyName;
                    this.xlWSA.Range[ORR07 + row.ToString(), Type.Missing].Value2 = orderermdl.firstName;
                    this.xlWSA.Range[ORR08 + row.ToString(), Type.Missing].Value2 = orderermdl.familyNameKana;
                    this.xlWSA.Range[ORR09 + row.ToString(), Type.Missing].Value2 = orderermdl.firstNameKana;
                    this.xlWSA.Range[ORR10 + row.ToString(), Type.Missing].Value2 = orderermdl.phoneNumber1;
                    this.xlWSA.Range[ORR11 + row.ToString(), Type.Missing].Value2 = orderermdl.phoneNumber2;
                    this.xlWSA.Range[ORR12 + row.ToString(), Type.Missing].Value2 = orderermdl.phoneNumber3;
                    this.xlWSA.Range[ORR13 + row.ToString(), Type.Missing].Value2 = orderermdl.emailAddress;
                    this.xlWSA.Range[ORR14 + row.ToString(), Type.Missing].Value2 = orderermdl.sex;
                    this.xlWSA.Range[ORR15 + row.ToString(), Type.Missing].Value2 = orderermdl.birthYear;
                    this.xlWSA.Range[ORR16 + row.ToString(), Type.Missing].Value2 = orderermdl.birthMonth;
                    this.xlWSA.Range[ORR17 + row.ToString(), Type.Missing].Value2 = orderermdl.birthDay;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[ORR01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }


            // The settlement fields go to BM through BS, and an error comment goes on BM.
            if (settlementmdl != null)
            {
                try
                {
                    this.xlWSA.Range[STL01 + row.ToString(), Type.Missing].Value2 = settlementmdl.settlementMethod;
                    this.xlWSA.Range[STL02 + row.ToString(), Type.Missing].Value2 = settlementmdl.cardName;
                    this.xlWSA.Range[STL03 + row.ToString(), Type.Missing].Value2 = settlementmdl.cardNumber;
                    this.xlWSA.Range[STL04 + row.ToString(), Type.Missing].Value2 = settlementmdl.cardOwner;
                    this.xlWSA.Range[STL05 + row.ToString(), Type.Missing].Value2 = settlementmdl.cardYm;
                    this.xlWSA.Range[STL06 + row.ToString(), Type.Missing].Value2 = settlementmdl.cardPayType;
                    this.xlWSA.Range[STL07 + row.ToString(), Type.Missing].Value2 = settlementmdl.cardInstallmentDesc;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[STL01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }


            if (delivermdl != null)
            {
                try
                {
                    this.xlWSA.Range[DLY01 + row.ToString(), Type.Missing].Value2 = delivermdl.deliveryName;
                    this.xlWSA.Range[DLY02 + row.ToString(), Type.Missing].Value2 = delivermdl.deliveryClass;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[DLY01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }


            // Only the used-point amount is written, to a single cell.
            if (pointmdl != null)
            {
                try
                {
                    this.xlWSA.Range[PNT01 + row.ToString(), Type.Missing].Value2 = pointmdl.usedPoint;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[PNT01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }


            // The two wrapping models fill parallel seven-column blocks, BW to CC and CD to CJ,
            // with their fields in the same order.
            if (wrappingmdl1 != null)
            {
                try
                {
                    this.xlWSA.Range[RP101 + row.ToString(), Type.Missing].Value2 = wrappingmdl1.title;
                    this.xlWSA.Range[RP102 + row.ToString(), Type.Missing].Value2 = wrappingmdl1.name;
                    this.xlWSA.Range[RP103 + row.ToString(), Type.Missing].Value2 = wrappingmdl1.price;
                    this.xlWSA.Range[RP104 + row.ToString(), Type.Missing].Value2 = wrappingmdl1.includeTaxFlag;
                    this.xlWSA.Range[RP105 + row.ToString(), Type.Missing].Value2 = wrappingmdl1.deleteWrappingFlag;
                    this.xlWSA.Range[RP106 + row.ToString(), Type.Missing].Value2 = wrappingmdl1.taxRate;
                    this.xlWSA.Range[RP107 + row.ToString(), Type.Missing].Value2 = wrappingmdl1.taxPrice;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[RP101 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }
            if (wrappingmdl2 != null)
            {
                try
                {
                    this.xlWSA.Range[RP201 + row.ToString(), Type.Missing].Value2 = wrappingmdl2.title;
                    this.xlWSA.Range[RP202 + row.ToString(), Type.Missing].Value2 = wrappingmdl2.name;
                    this.xlWSA.Range[RP203 + row.ToString(), Type.Missing].Value2 = wrappingmdl2.price;
                    this.xlWSA.Range[RP204 + row.ToString(), Type.Missing].Value2 = wrappingmdl2.includeTaxFlag;
                    this.xlWSA.Range[RP205 + row.ToString(), Type.Missing].Value2 = wrappingmdl2.deleteWrappingFlag;
                    this.xlWSA.Range[RP206 + row.ToString(), Type.Missing].Value2 = wrappingmdl2.taxRate;
                    this.xlWSA.Range[RP207 + row.ToString(), Type.Missing].Value2 = wrappingmdl2.taxPrice;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[RP201 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }


            // Package amounts repeat on each item row of the same package. For a package with 3
            // items and postage of 500, adding up the postage column gives 1500 for that package.
            if (packagemdl != null)
            {
                try
                {
                    this.xlWSA.Range[PKG01 + row.ToString(), Type.Missing].Value2 = packagemdl.basketId;
                    this.xlWSA.Range[PKG02 + row.ToString(), Type.Missing].Value2 = packagemdl.postagePrice;
                    this.xlWSA.Range[PKG03 + row.ToString(), Type.Missing].Value2 = packagemdl.postageTaxRate;
                    this.xlWSA.Range[PKG04 + row.ToString(), Type.Missing].Value2 = packagemdl.deliveryPrice;
                    this.xlWSA.Range[PKG05 + row.ToString(), Type.Missing].Value2 = packagemdl.deliveryTaxRate;
                    this.xlWSA.Range[PKG06 + row.ToString(), Type.Missing].Value2 = packagemdl.goodsTax;
                    this.xlWSA.Range[PKG07 + row.ToString(), Type.Missing].Value2 = packagemdl.goodsPrice;
                    this.xlWSA.Range[PKG08 + row.ToString(), Type.Missing].Value2 = packagemdl.totalPrice;
                    this.xlWSA.Range[PKG09 + row.ToString(), Type.Missing].Value2 = packagemdl.noshi;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[PKG01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }


            // The sender fields use the same layout as the orderer block, in columns CY to DJ.
            if (sendermdl != null)
            {
                try
                {
                    this.xlWSA.Range[SND01 + row.ToString(), Type.Missing].Value2 = sendermdl.zipCode1;
                    this.xlWSA.Range[SND02 + row.ToString(), Type.Missing].Value2 = sendermdl.zipCode2;
                    this.xlWSA.Range[SND03 + row.ToString(), Type.Missing].Value2 = sendermdl.prefecture;
                    this.xlWSA.Range[SND04 + row.ToString(), Type.Missing].Value2 = sendermdl.city;
                    this.xlWSA.Range[SND05 + row.ToString(), Type.Missing].Value2 = sendermdl.subAddress;
                    this.xlWSA.Range[SND06 + row.ToString(), Type.Missing].Value2 = sendermdl.familyName;
                    this.xlWSA.Range[SND07 + row.ToString(), Type.Missing].Value2 = sendermdl.firstName;
                    this.xlWSA.Range[SND08 + row.ToString(), Type.Missing].Value2 = sendermdl.familyNameKana;
                    this.xlWSA.Range[SND09 + row.ToString(), Type.Missing].Value2 = sendermdl.firstNameKana;
                    this.xlWSA.Range[SND10 + row.ToString(), Type.Missing].Value2 = sendermdl.phoneNumber1;
                    this.xlWSA.Range[SND11 + row.ToString(), Type.Missing].Value2 = sendermdl.phoneNumber2;
                    this.xlWSA.Range[SND12 + row.ToString(), Type.Missing].Value2 = sendermdl.phoneNumber3;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[SND01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }


            // Within one package, the item columns and the coupon columns are the only values that
            // change from row to row.
            if (itemmdl != null)
            {
                try
                {
                    this.xlWSA.Range[ITM01 + row.ToString(), Type.Missing].Value2 = itemmdl.itemDetailId;
                    this.xlWSA.Range[ITM02 + row.ToString(), Type.Missing].Value2 = itemmdl.itemName;
                    this.xlWSA.Range[ITM03 + row.ToString(), Type.Missing].Value2 = itemmdl.itemId;
                    this.xlWSA.Range[ITM04 + row.ToString(), Type.Missing].Value2 = itemmdl.itemNumber;
                    this.xlWSA.Range[ITM05 + row.ToString(), Type.Missing].Value2 = itemmdl.manageNumber;
                    this.xlWSA.Range[ITM06 + row.ToString(), Type.Missing].Value2 = itemmdl.price;
                    this.xlWSA.Range[ITM07 + row.ToString(), Type.Missing].Value2 = itemmdl.units;
                    this.xlWSA.Range[ITM08 + row.ToString(), Type.Missing].Value2 = itemmdl.includePostageFlag;
                    this.xlWSA.Range[ITM09 + row.ToString(), Type.Missing].Value2 = itemmdl.includeTaxFlag;
                    this.xlWSA.Range[ITM10 + row.ToString(), Type.Missing].Value2 = itemmdl.includeCashOnDeliveryPostageFlag;
                    this.xlWSA.Range[ITM11 + row.ToString(), Type.Missing].Value2 = itemmdl.selectedChoice;
                    this.xlWSA.Range[ITM12 + row.ToString(), Type.Missing].Value2 = itemmdl.pointRate;
                    this.xlWSA.Range[ITM13 + row.ToString(), Type.Missing].Value2 = itemmdl.inventoryType;
                    this.xlWSA.Range[ITM14 + row.ToString(), Type.Missing].Value2 = itemmdl.delvdateInfo;
                    this.xlWSA.Range[ITM15 + row.ToString(), Type.Missing].Value2 = itemmdl.restoreInventoryFlag;
                    this.xlWSA.Range[ITM16 + row.ToString(), Type.Missing].Value2 = itemmdl.deleteItemFlag;
                    this.xlWSA.Range[ITM17 + row.ToString(), Type.Missing].Value2 = itemmdl.taxRate;
                    this.xlWSA.Range[ITM18 + row.ToString(), Type.Missing].Value2 = itemmdl.priceTaxIncl;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[ITM01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }


            // The convenience-store code is written to EH and comes from the package, not from the
            // item.
            if (deliverycvsmdl != null)
            {
                try
                {
                    this.xlWSA.Range[CVS01 + row.ToString(), Type.Missing].Value2 = deliverycvsmdl.cvsCode;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[CVS01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }


            // This model is null when the item had no matching coupon, and then these ten columns
            // are left unwritten.
            if (couponmdl != null)
            {
                try
                {
                    this.xlWSA.Range[CPN01 + row.ToString(), Type.Missing].Value2 = couponmdl.couponCode;
                    this.xlWSA.Range[CPN02 + row.ToString(), Type.Missing].Value2 = couponmdl.itemId;
                    this.xlWSA.Range[CPN03 + row.ToString(), Type.Missing].Value2 = couponmdl.couponName;
                    this.xlWSA.Range[CPN04 + row.ToString(), Type.Missing].Value2 = couponmdl.couponSummary;
                    this.xlWSA.Range[CPN05 + row.ToString(), Type.Missing].Value2 = couponmdl.couponCapital;
                    this.xlWSA.Range[CPN06 + row.ToString(), Type.Missing].Value2 = couponmdl.couponCapitalCode;
                    this.xlWSA.Range[CPN07 + row.ToString(), Type.Missing].Value2 = couponmdl.expiryDate;
                    this.xlWSA.Range[CPN08 + row.ToString(), Type.Missing].Value2 = couponmdl.couponPrice;
                    this.xlWSA.Range[CPN09 + row.ToString(), Type.Missing].Value2 = couponmdl.couponUnit;
                    this.xlWSA.Range[CPN10 + row.ToString(), Type.Missing].Value2 = couponmdl.couponTotalPrice;
                }
                catch (Exception e2)
                {
                    try
                    {
                        this.xlWSA.Range[CPN01 + row.ToString(), Type.Missing].AddComment(e2.Message);
                    }
                    catch { }
                }
            }
            // Text wrapping is turned off from A through ER, the full width from the first order
            // column to the last coupon column, so long text such as remarks keeps each row one
            // line tall.
            this.xlWSA.Range["A" + row.ToString(), CPN10 + row.ToString()].WrapText = false;
        }

        private void OutPutCancel(ECAddin.Rakuten.GetOrderModel.ChangeReasonModel changereasonmdl)
        {

        }

        /// <summary>
        /// This is the handler for operation 2. It shows an information box and returns without
        /// reading the store model or touching the sheet.
        /// </summary>
        private void PostShipNo(ECAddin.DORDAVIO.Model.StoreRakutenAppConfModel mdl)
        {
            MessageBox.Show("未実装の機能です。", "未リリース", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// This is the handler for operation 3. Like PostShipNo, it only shows an information box
        /// and returns.
        /// </summary>
        private void UpdateInventory(ECAddin.DORDAVIO.Model.StoreRakutenAppConfModel mdl)
        {
            MessageBox.Show("未実装の機能です。", "未リリース", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// リソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose. On the finalizer path
            // they are skipped, and control goes straight to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This is the designer layout. Both date pickers and both range labels start hidden, and
        /// the constructor shows them only for operation 1. The pickers use the yyyy/MM/dd HH:mm
        /// format, so they show minutes. The button's Click is wired to the handler here, and the
        /// icon is loaded from the form's resources. Layout is suspended while the controls are set
        /// up and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(対象ストア選択));
            this.dateTimePicker基準日F = new System.Windows.Forms.DateTimePicker();
            this.buttonRakutenストア選択決定 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxストア情報 = new System.Windows.Forms.ComboBox();
            this.dateTimePicker基準日T = new System.Windows.Forms.DateTimePicker();
            this.label日付範囲２ = new System.Windows.Forms.Label();
            this.label日付範囲１ = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.dateTimePicker基準日F.CustomFormat = "yyyy/MM/dd HH:mm";
            this.dateTimePicker基準日F.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker基準日F.Location = new System.Drawing.Point(149, 119);
            this.dateTimePicker基準日F.Name = "dateTimePicker基準日F";
            this.dateTimePicker基準日F.Size = new System.Drawing.Size(203, 25);
            this.dateTimePicker基準日F.TabIndex = 40;
            this.dateTimePicker基準日F.Visible = false;
            // 
            // buttonRakutenストア選択決定
            // 
            this.buttonRakutenストア選択決定.Location = new System.Drawing.Point(619, 72);
            this.buttonRakutenストア選択決定.Name = "buttonRakutenストア選択決定";
            this.buttonRakutenストア選択決定.Size = new System.Drawing.Size(216, 79);
            this.buttonRakutenストア選択決定.TabIndex = 37;
            this.buttonRakutenストア選択決定.Text = "実行する";
            this.buttonRakutenストア選択決定.UseVisualStyleBackColor = true;
            this.buttonRakutenストア選択決定.Click += new System.EventHandler(this.buttonRakutenストア選択決定_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(63, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 18);
            this.label1.TabIndex = 36;
            this.label1.Text = "ストア";
            // 
            // comboBoxストア情報
            // 
            this.comboBoxストア情報.FormattingEnabled = true;
            this.comboBoxストア情報.Location = new System.Drawing.Point(149, 72);
            this.comboBoxストア情報.Name = "comboBoxストア情報";
            this.comboBoxストア情報.Size = new System.Drawing.Size(444, 26);
            this.comboBoxストア情報.TabIndex = 35;
            // 
            // dateTimePicker基準日T
            // 
            this.dateTimePicker基準日T.CustomFormat = "yyyy/MM/dd HH:mm";
            this.dateTimePicker基準日T.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker基準日T.Location = new System.Drawing.Point(390, 119);
            this.dateTimePicker基準日T.Name = "dateTimePicker基準日T";
            this.dateTimePicker基準日T.Size = new System.Drawing.Size(203, 25);
            this.dateTimePicker基準日T.TabIndex = 41;
            this.dateTimePicker基準日T.Visible = false;
            // 
            // label日付範囲２
            // 
            this.label日付範囲２.AutoSize = true;
            this.label日付範囲２.Location = new System.Drawing.Point(358, 119);
            this.label日付範囲２.Name = "label日付範囲２";
            this.label日付範囲２.Size = new System.Drawing.Size(26, 18);
            this.label日付範囲２.TabIndex = 42;
            this.label日付範囲２.Text = "～";
            this.label日付範囲２.Visible = false;
            // 
            // label日付範囲１
            // 
            this.label日付範囲１.AutoSize = true;
            this.label日付範囲１.Location = new System.Drawing.Point(63, 124);
            this.label日付範囲１.Name = "label日付範囲１";
            this.label日付範囲１.Size = new System.Drawing.Size(62, 18);
            this.label日付範囲１.TabIndex = 43;
            this.label日付範囲１.Text = "注文日";
            this.label日付範囲１.Visible = false;
            // 
            // 対象ストア選択
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 237);
            this.Controls.Add(this.label日付範囲１);
            this.Controls.Add(this.label日付範囲２);
            this.Controls.Add(this.dateTimePicker基準日T);
            this.Controls.Add(this.dateTimePicker基準日F);
            this.Controls.Add(this.buttonRakutenストア選択決定);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxストア情報);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "対象ストア選択";
            this.Text = "楽天対象ストア選択";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
