/*
 * Converts a batch of interfaceMgr order models into BCart注文情報 records and hands them to
 * BCart受注情報Ctrl.受注データ保存 for saving through the given DBServer. Each source order becomes one
 * record with a header, detail lines, shipments and per-tax-rate totals, copied field by field.
 * The only value translated rather than copied is the header status. Slip-number allocation is
 * requested only when targetstatus is exactly 新規注文. Any failure, including a false result from the
 * save, reaches the caller as an exception whose message starts with TMS受注BCT/受注/保存:.
 */
using System;
using System.Collections.Generic;
using interfaceMgr;

namespace dynamicTMS受注BCT.Control
{
    /// <summary>
    /// 受注情報
    /// </summary>
    public class 受注 : interfaceBCartOrder
    {
        public 受注()
        {

        }

        /// <summary>
        /// 受注情報保存
        /// </summary>
        /// <param name="OrderLst">受注情報リスト</param>
        public bool 保存(interfaceMgr.DBServer dbinfo, string targetstatus, List<interfaceMgr.注文情報Model> OrderLst)
        {
            // Starts as true so an empty OrderLst returns true without calling the save. sErr
            // receives the save's error text through its out parameter.
            bool result = true;
            string sErr = "";

            try
            {
                // The whole batch is converted first and saved with one call, so a conversion
                // error in any order means none of the batch is passed on.
                List<BCart注文情報> bcartOrd = new List<BCart注文情報>();

                foreach (注文情報Model ord in OrderLst)
                {
                    // The three child lists are created before copying, so a source order with
                    // empty collections yields empty lists rather than nulls.
                    BCart注文情報 bcord = new BCart注文情報();
                    bcord.HD = new BCart注文モデル();
                    bcord.DTL = new System.Collections.Generic.List<BCart注文明細Model>();
                    bcord.LOGI = new System.Collections.Generic.List<BCart出荷Model>();
                    bcord.Totals = new System.Collections.Generic.List<BCart税別合計Model>();

                    // Assignments copy values or references as they are; no field is checked or
                    // formatted here.
                    bcord.HD.id = ord.HD.id;
                    bcord.HD.code = ord.HD.code;
                    bcord.HD.customer_id = ord.HD.customer_id;
                    bcord.HD.customer_ext_id = ord.HD.customer_ext_id;
                    bcord.HD.customer_parent_id = ord.HD.customer_parent_id;
                    bcord.HD.customer_salesman_id = ord.HD.customer_salesman_id;
                    bcord.HD.customer_comp_name = ord.HD.customer_comp_name;
                    bcord.HD.customer_department = ord.HD.customer_department;
                    bcord.HD.customer_name = ord.HD.customer_name;
                    bcord.HD.customer_tel = ord.HD.customer_tel;
                    bcord.HD.customer_mobile_phone = ord.HD.customer_mobile_phone;
                    bcord.HD.customer_email = ord.HD.customer_email;
                    bcord.HD.customer_price_group_id = ord.HD.customer_price_group_id;
                    bcord.HD.customer_zip = ord.HD.customer_zip;
                    bcord.HD.customer_pref = ord.HD.customer_pref;
                    bcord.HD.customer_address1 = ord.HD.customer_address1;
                    bcord.HD.customer_address2 = ord.HD.customer_address2;
                    bcord.HD.customer_address3 = ord.HD.customer_address3;
                    bcord.HD.customer_custom1 = ord.HD.customer_custom1;
                    bcord.HD.customer_custom2 = ord.HD.customer_custom2;
                    bcord.HD.customer_custom3 = ord.HD.customer_custom3;
                    bcord.HD.payment = ord.HD.payment;
                    bcord.HD.payment_option = ord.HD.payment_option;
                    bcord.HD.payment_at = ord.HD.payment_at;
                    bcord.HD.total_price = ord.HD.total_price;
                    bcord.HD.tax = ord.HD.tax;
                    bcord.HD.tax_rate = ord.HD.tax_rate;
                    bcord.HD.COD_cost = ord.HD.COD_cost;
                    bcord.HD.shipping_cost = ord.HD.shipping_cost;
                    bcord.HD.final_price = ord.HD.final_price;
                    bcord.HD.use_point = ord.HD.use_point;
                    bcord.HD.get_point = ord.HD.get_point;
                    bcord.HD.customer_message = ord.HD.customer_message;
                    bcord.HD.admin_message = ord.HD.admin_message;
                    bcord.HD.memo = ord.HD.memo;
                    bcord.HD.enquete1 = ord.HD.enquete1;
                    bcord.HD.enquete2 = ord.HD.enquete2;
                    bcord.HD.enquete3 = ord.HD.enquete3;
                    bcord.HD.enquete4 = ord.HD.enquete4;
                    bcord.HD.enquete5 = ord.HD.enquete5;
                    bcord.HD.ordered_at = ord.HD.ordered_at;
                    bcord.HD.affiliate_id = ord.HD.affiliate_id;
                    bcord.HD.estimate_id = ord.HD.estimate_id;

                    // The first five statuses pass through unchanged, and カスタム1 to カスタム4 are
                    // renamed; for example, カスタム2 becomes システムにて取込済. Any other status matches no
                    // case and leaves HD.status at whatever BCart注文モデル starts with.
                    switch (ord.HD.status)
                    {
                        case "新規注文":
                            bcord.HD.status = "新規注文";
                            break;
                        case "キャンセル":
                            bcord.HD.status = "キャンセル";
                            break;
                        case "完了":
                            bcord.HD.status = "完了";
                            break;
                        case "送信未完":
                            bcord.HD.status = "送信未完";
                            break;
                        case "決済未完了（クレジット）":
                            bcord.HD.status = "決済未完了（クレジット）";
                            break;
                        case "カスタム1":
                            bcord.HD.status = "処理中";
                            break;
                        case "カスタム2":
                            bcord.HD.status = "システムにて取込済";
                            break;
                        case "カスタム3":
                            bcord.HD.status = "ゴミ";
                            break;
                        case "カスタム4":
                            bcord.HD.status = "保留";
                            break;
                    }

                    // A null DTL, LOGI or Totals collection throws here, and the catch below
                    // re-wraps the exception.
                    foreach (注文明細Model dtl in ord.DTL)
                    {
                        var bcdtl = new BCart注文明細Model();
                        bcdtl.id = dtl.id;
                        bcdtl.order_id = dtl.order_id;
                        bcdtl.logistics_id = dtl.logistics_id;
                        bcdtl.product_id = dtl.product_id;
                        bcdtl.main_no = dtl.main_no;
                        bcdtl.product_no = dtl.product_no;
                        bcdtl.jan_code = dtl.jan_code;
                        bcdtl.location_no = dtl.location_no;
                        bcdtl.product_name = dtl.product_name;
                        bcdtl.product_set_id = dtl.product_set_id;
                        bcdtl.set_name = dtl.set_name;
                        bcdtl.unit_price = dtl.unit_price;
                        bcdtl.set_quantity = dtl.set_quantity;
                        bcdtl.set_unit = dtl.set_unit;
                        bcdtl.order_pro_count = dtl.order_pro_count;
                        bcdtl.tax_pro = dtl.tax_pro;
                        bcdtl.shipping_size = dtl.shipping_size;
                        bcdtl.pro_custom1 = dtl.pro_custom1;
                        bcdtl.pro_custom2 = dtl.pro_custom2;
                        bcdtl.pro_custom3 = dtl.pro_custom3;
                        bcdtl.set_custom1 = dtl.set_custom1;
                        bcdtl.set_custom2 = dtl.set_custom2;
                        bcdtl.set_custom3 = dtl.set_custom3;
                        bcdtl.tax_rate = dtl.tax_rate;
                        bcdtl.tax_type_id = dtl.tax_type_id;
                        bcdtl.tax_incl = dtl.tax_incl;
                        bcdtl.item_type = dtl.item_type;
                        bcord.DTL.Add(bcdtl);
                    }

                    foreach (出荷Model logi in ord.LOGI)
                    {
                        var bclogi = new BCart出荷Model();
                        bclogi.id = logi.id;
                        bclogi.shipment_code = logi.shipment_code;
                        bclogi.delivery_code = logi.delivery_code;
                        bclogi.destination_code = logi.destination_code;
                        bclogi.shipping_group_id = logi.shipping_group_id;
                        bclogi.comp_name = logi.comp_name;
                        bclogi.department = logi.department;
                        bclogi.name = logi.name;
                        bclogi.zip = logi.zip;
                        bclogi.pref = logi.pref;
                        bclogi.address1 = logi.address1;
                        bclogi.address2 = logi.address2;
                        bclogi.address3 = logi.address3;
                        bclogi.tel = logi.tel;
                        bclogi.due_date = logi.due_date;
                        bclogi.due_time = logi.due_time;
                        bclogi.memo = logi.memo;
                        bclogi.shipment_date = logi.shipment_date;
                        bclogi.status = logi.status;
                        // Takes the order id from the header, while detail lines and totals copy
                        // the order_id stored on each item.
                        bclogi.order_id = ord.HD.id;
                        bcord.LOGI.Add(bclogi);
                    }

                    foreach (税別合計Model tot in ord.Totals)
                    {
                        var bctot = new BCart税別合計Model();
                        // Totals keep one entry per tax rate, in the same order as in the source.
                        bctot.order_id = tot.order_id;
                        bctot.tax_rate = tot.tax_rate;
                        bctot.total = tot.total;
                        bctot.tax = tot.tax;
                        bctot.total_incl_tax = tot.total_incl_tax;
                        bcord.Totals.Add(bctot);
                    }
                    bcartOrd.Add(bcord);
                }

                // Skips the save when nothing was converted, which only happens for an empty
                // OrderLst.
                if (bcartOrd.Count > 0)
                {
                    bool 伝票番号採番 = false;
                    // Only the exact string 新規注文 turns on number allocation, and the flag applies
                    // to every order in the batch whatever its own status.
                    if (targetstatus == "新規注文")
                    {
                        伝票番号採番 = true;
                    }

                    // A false result comes back with the reason in sErr.
                    result = BCart受注情報Ctrl.受注データ保存(dbinfo, bcartOrd, 伝票番号採番, out sErr);  //伝票番号採番
                    if (!result)
                    {
                        // Thrown inside the try, so the catch below wraps it again and the message
                        // gains the method prefix ahead of this text and sErr.
                        throw new Exception("Bカートデータのデータベースへの保存失敗:" + sErr);
                    }
                }

            }
            catch (Exception ex)
            {
                // The new exception carries only the original message text with the method prefix
                // added; the type and stack of the original exception are not kept.
                throw new Exception("TMS受注BCT/受注/保存:" + ex.Message);

            }

            // A false save always throws above, so a normal return is always true.
            return result;

        }
    }

}
