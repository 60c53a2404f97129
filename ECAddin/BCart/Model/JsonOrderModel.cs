/*
 * Plain data classes that mirror the Bカート order JSON: one order, its per-tax-rate totals, its line
 * items and its shipments. The property names stay in the JSON's snake_case so each one lines up
 * with a key by name. Most order-level amounts, rates and dates are held as strings, so any
 * arithmetic or date handling must parse them first. The three nested collections on the order are
 * typed as object, which leaves their element type open; JsonOrderTotals, JsonOrderDTLModel and
 * JsonShipModel describe what those elements contain, as their summaries state.
 */
namespace ECAddin.BCart.Model
{
    /// <summary>
    /// Bカート 受注（GET /orders の orders 要素）
    /// </summary>
    public class JsonOrderModel
    {
        /// <summary>
        /// The order id is an int, while customer_id and the other customer identifiers are
        /// strings, so comparing them needs a conversion on one side.
        /// </summary>
        public int id { get; set; }
        public string code { get; set; }
        public string customer_id { get; set; }
        public string customer_ext_id { get; set; }
        /// <summary>
        /// Nullable so that an order with no parent customer or no salesperson can hold null
        /// instead of being forced to zero.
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
        /// Money values such as total_price, tax, shipping_cost and final_price are kept as raw
        /// strings; nothing in this class checks or converts them.
        /// </summary>
        public string total_price { get; set; }
        public string tax { get; set; }
        public string tax_rate { get; set; }
        public string COD_cost { get; set; }
        public string shipping_cost { get; set; }
        public string final_price { get; set; }
        public string use_point { get; set; }
        public string get_point { get; set; }
        public string customer_message { get; set; }
        public string admin_message { get; set; }
        public string memo { get; set; }
        public string enquete1 { get; set; }
        public string enquete2 { get; set; }
        public string enquete3 { get; set; }
        public string enquete4 { get; set; }
        public string enquete5 { get; set; }
        /// <summary>
        /// ordered_at is left as the text the API sent, with no parsing or time zone handling
        /// applied.
        /// </summary>
        public string ordered_at { get; set; }
        public string affiliate_id { get; set; }
        public string estimate_id { get; set; }
        public string status { get; set; }
        /// <summary>
        /// These three collections are typed as object, so no element type is fixed here;
        /// converting them into JsonOrderTotals, JsonOrderDTLModel or JsonShipModel lists is left
        /// to the code that reads them.
        /// </summary>
        public object order_totals { get; set; }
        public object order_products { get; set; }
        public object logistics { get; set; }
    }

    /// <summary>
    /// Bカート 税率別合計（order_totals の要素）
    /// </summary>
    public class JsonOrderTotals
    {
        public string tax_rate { get; set; }
        public string total { get; set; }
        public string tax { get; set; }
        public string total_incl_tax { get; set; }
    }

    /// <summary>
    /// Bカート 受注明細（order_products の要素）
    /// </summary>
    public class JsonOrderDTLModel
    {
        public int id { get; set; }
        public int order_id { get; set; }
        /// <summary>
        /// logistics_id is an int, the same type as JsonShipModel.id, so a line item can be matched
        /// to its shipment by value.
        /// </summary>
        public int logistics_id { get; set; }
        public string product_id { get; set; }
        public string main_no { get; set; }
        public string product_no { get; set; }
        public string jan_code { get; set; }
        public string location_no { get; set; }
        public string product_name { get; set; }
        public int product_set_id { get; set; }
        public string set_name { get; set; }
        /// <summary>
        /// unit_price is a decimal, unlike the order-level amounts, which are strings.
        /// </summary>
        public decimal unit_price { get; set; }
        /// <summary>
        /// set_quantity and order_pro_count are separate counts; which one means the ordered
        /// quantity is not decided here.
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
        public string tax_rate { get; set; }
        public string tax_type_id { get; set; }
        public string tax_incl { get; set; }
        public string item_type { get; set; }
    }

    /// <summary>
    /// Bカート 出荷（logistics の要素）
    /// </summary>
    public class JsonShipModel
    {
        /// <summary>
        /// The shipment id is an int here, while delivery_code, shipment_code and the other
        /// shipment fields are strings.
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
        /// <summary>
        /// due_date, due_time and shipment_date stay as text, so empty or free-form values pass
        /// through unchanged.
        /// </summary>
        public string due_date { get; set; }
        public string due_time { get; set; }
        public string memo { get; set; }
        public string shipment_date { get; set; }
        public string status { get; set; }
    }
}
