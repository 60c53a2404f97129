/*
 * Plain data classes with no behaviour of their own; each only holds values in auto-properties for
 * other code to fill and read. Several classes carry order_id or logistics_id fields beside their
 * own id. 注文情報Model groups one header object with lists of detail, shipment and tax-total objects.
 * Nothing here checks those ids or creates any list. Strings start as null unless the class gives
 * "", which only 列タイトルModel, 参照元お届先情報 and TMS番号モデル do.
 */
using System.Collections.Generic;

namespace interfaceMgr
{
    /// <summary>
    /// OBICマッピング情報
    /// </summary>
    public class ConvertList
    {
        /// <summary>
        /// Null until assigned, since no initializer is given, so code that loops over records must
        /// create or test the list first.
        /// </summary>
        public List<ConvertFields> records { get; set; }
    }

    /// <summary>
    /// OBICマッピング 項目
    /// </summary>
    public class ConvertFields
    {
        public string obicfieldname { get; set; }
        public string bcartshtcolnm { get; set; }
        /// <summary>
        /// All three strings start as null, not "", unlike the classes further down that initialize
        /// their strings to "".
        /// </summary>
        public string fixvalue { get; set; }
    }

    /// <summary>
    /// 出力ファイル形式
    /// </summary>
    public enum outputTxtType { csv = 1, tab = 2 }

    /// <summary>
    /// Bカート 出荷情報（logistics）
    /// </summary>
    public class LogisticsModel
    {
        /// <summary>
        /// Every field here is a string, id included, while 出荷Model has an int id and OrderDtlModel
        /// an int logistics_id, so comparing these ids needs a conversion.
        /// </summary>
        public string id { get; set; }
        public string shipment_code { get; set; }
        public string delivery_code { get; set; }
        public string destination_code { get; set; }
        public string shipping_group_id { get; set; }
        public string comp_name { get; set; }
        public string department { get; set; }
        public string name { get; set; }
        public string zip { get; set; }
        public string pref { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string address3 { get; set; }
        public string tel { get; set; }
        /// <summary>
        /// Dates and times are kept as text without parsing, so their format is whatever the source
        /// supplied.
        /// </summary>
        public string due_date { get; set; }
        public string due_time { get; set; }
        public string memo { get; set; }
        public string shipment_date { get; set; }
        public string status { get; set; }
    }

    /// <summary>
    /// Bカート 受注情報（orders）
    /// </summary>
    public class OrderModel
    {
        /// <summary>
        /// id and customer_id are ints and read 0 when never set, which cannot be told apart from a
        /// real 0.
        /// </summary>
        public int id { get; set; }
        public string code { get; set; }
        public int customer_id { get; set; }
        public string customer_comp_name { get; set; }
        public string customer_department { get; set; }
        public string customer_name { get; set; }
        public string customer_tel { get; set; }
        public string customer_address1 { get; set; }
        public string customer_address2 { get; set; }
        public string customer_address3 { get; set; }
        /// <summary>
        /// decimal keeps base-10 amounts such as 0.1 exact, unlike double.
        /// </summary>
        public decimal total_price { get; set; }
        public string ordered_at { get; set; }
    }

    /// <summary>
    /// Bカート 受注明細（order_products）
    /// </summary>
    public class OrderDtlModel
    {
        public int id { get; set; }
        public int order_id { get; set; }
        /// <summary>
        /// A plain int, so a detail with no shipment value reads 0.
        /// </summary>
        public int logistics_id { get; set; }
        public string product_no { get; set; }
        public string product_name { get; set; }
        public string set_name { get; set; }
        public int order_pro_count { get; set; }
    }

    /// <summary>
    /// 列タイトル
    /// </summary>
    public class 列タイトルModel
    {
        /// <summary>
        /// Each title starts as "", so a fresh instance reads empty strings, never null, unless
        /// null is assigned.
        /// </summary>
        public string COLMatchingTitle { get; set; } = "";
        public string COLBカート受注ID { get; set; } = "";
        public string COLBカート受注番号 { get; set; } = "";
        public string COLBカート発送ID { get; set; } = "";
    }

    /// <summary>
    /// 参照元（シート側）のお届先情報
    /// </summary>
    public class 参照元お届先情報
    {
        /// <summary>
        /// Defaults of "" let these four values be compared or joined on a fresh instance without
        /// null checks.
        /// </summary>
        public string 郵便番号 { get; set; } = "";
        public string 住所 { get; set; } = "";
        public string 氏名 { get; set; } = "";
        public string 電話番号 { get; set; } = "";
    }

    /// <summary>
    /// DB接続情報
    /// </summary>
    public class DBServer
    {
        public string server { get; set; }
        /// <summary>
        /// uint holds no negative port, and the value reads 0 when unset.
        /// </summary>
        public uint localport { get; set; }
        public string dbuser { get; set; }
        public string dbpassword { get; set; }
        public string dbname { get; set; }
    }

    /// <summary>
    /// TMS伝票番号
    /// </summary>
    public class TMS番号モデル
    {
        /// <summary>
        /// A long that reads 0 when unset, while the other three properties start as "".
        /// </summary>
        public long 受付番号 { get; set; }
        public string チャネル { get; set; } = "";
        public string 年月日 { get; set; } = "";
        public string 東商マート伝票番号 { get; set; } = "";
    }

    /// <summary>
    /// 注文情報（ヘッダ・明細・出荷・税別合計）
    /// </summary>
    public class 注文情報Model
    {
        /// <summary>
        /// None of the four is initialized: HD and each list stay null until assigned.
        /// </summary>
        public 注文ヘッダModel HD { get; set; }
        public List<注文明細Model> DTL { get; set; }
        public List<出荷Model> LOGI { get; set; }
        public List<税別合計Model> Totals { get; set; }
    }

    /// <summary>
    /// 注文ヘッダ
    /// </summary>
    public class 注文ヘッダModel
    {
        public int id { get; set; }
        public string code { get; set; }
        public int customer_id { get; set; }
        public string customer_ext_id { get; set; }
        /// <summary>
        /// int? lets an absent parent or salesman stay null, where the int customer_id would read
        /// 0.
        /// </summary>
        public int? customer_parent_id { get; set; }
        public int? customer_salesman_id { get; set; }
        public string customer_comp_name { get; set; }
        public string customer_department { get; set; }
        public string customer_name { get; set; }
        public string customer_tel { get; set; }
        public string customer_mobile_phone { get; set; }
        public string customer_email { get; set; }
        public string customer_price_group_id { get; set; }
        public string customer_zip { get; set; }
        public string customer_pref { get; set; }
        public string customer_address1 { get; set; }
        public string customer_address2 { get; set; }
        public string customer_address3 { get; set; }
        public string customer_custom1 { get; set; }
        public string customer_custom2 { get; set; }
        public string customer_custom3 { get; set; }
        public string payment { get; set; }
        public string payment_option { get; set; }
        public string payment_at { get; set; }
        /// <summary>
        /// All money and point values are decimal, and tax_rate is decimal as well, so a fractional
        /// rate is stored without binary rounding.
        /// </summary>
        public decimal total_price { get; set; }
        public decimal tax { get; set; }
        public decimal tax_rate { get; set; }
        public decimal COD_cost { get; set; }
        public decimal shipping_cost { get; set; }
        public decimal final_price { get; set; }
        public decimal use_point { get; set; }
        public decimal get_point { get; set; }
        public string customer_message { get; set; }
        public string admin_message { get; set; }
        public string memo { get; set; }
        public string enquete1 { get; set; }
        public string enquete2 { get; set; }
        public string enquete3 { get; set; }
        public string enquete4 { get; set; }
        public string enquete5 { get; set; }
        /// <summary>
        /// ordered_at, like payment_at above, is a string, so no date conversion happens in this
        /// class.
        /// </summary>
        public string ordered_at { get; set; }
        public string affiliate_id { get; set; }
        public string estimate_id { get; set; }
        public string status { get; set; }
    }

    /// <summary>
    /// 注文明細
    /// </summary>
    public class 注文明細Model
    {
        public int id { get; set; }
        public int order_id { get; set; }
        public int logistics_id { get; set; }
        /// <summary>
        /// product_id is a string although id, order_id and logistics_id are ints.
        /// </summary>
        public string product_id { get; set; }
        public string main_no { get; set; }
        public string product_no { get; set; }
        public string jan_code { get; set; }
        public string location_no { get; set; }
        public string product_name { get; set; }
        public int product_set_id { get; set; }
        public string set_name { get; set; }
        public decimal unit_price { get; set; }
        /// <summary>
        /// set_quantity and order_pro_count are separate ints; nothing here multiplies them or
        /// checks one against the other.
        /// </summary>
        public int set_quantity { get; set; }
        public string set_unit { get; set; }
        public int order_pro_count { get; set; }
        public string tax_pro { get; set; }
        public string shipping_size { get; set; }
        public string pro_custom1 { get; set; }
        public string pro_custom2 { get; set; }
        public string pro_custom3 { get; set; }
        public string set_custom1 { get; set; }
        public string set_custom2 { get; set; }
        public string set_custom3 { get; set; }
        public decimal tax_rate { get; set; }
        public int tax_type_id { get; set; }
        /// <summary>
        /// tax_incl is an int, not a bool, so values other than 0 and 1 can be stored.
        /// </summary>
        public int tax_incl { get; set; }
        public string item_type { get; set; }
    }

    /// <summary>
    /// 出荷
    /// </summary>
    public class 出荷Model
    {
        /// <summary>
        /// Same fields as LogisticsModel plus order_id, but id is an int here, so the two types do
        /// not share id values without a conversion.
        /// </summary>
        public int id { get; set; }
        public string shipment_code { get; set; }
        public string delivery_code { get; set; }
        public string destination_code { get; set; }
        public string shipping_group_id { get; set; }
        public string comp_name { get; set; }
        public string department { get; set; }
        public string name { get; set; }
        public string zip { get; set; }
        public string pref { get; set; }
        public string address1 { get; set; }
        public string address2 { get; set; }
        public string address3 { get; set; }
        public string tel { get; set; }
        public string due_date { get; set; }
        public string due_time { get; set; }
        public string memo { get; set; }
        public string shipment_date { get; set; }
        public string status { get; set; }
        public int order_id { get; set; }
    }

    /// <summary>
    /// 税率別合計
    /// </summary>
    public class 税別合計Model
    {
        public int order_id { get; set; }
        public decimal tax_rate { get; set; }
        /// <summary>
        /// The three amounts are ints while tax_rate is decimal, so only whole amounts fit and a
        /// fractional amount must be rounded before it is stored.
        /// </summary>
        public int total { get; set; }
        public int tax { get; set; }
        public int total_incl_tax { get; set; }
    }
}
