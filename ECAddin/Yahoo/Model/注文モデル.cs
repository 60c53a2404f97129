/*
 * Holds one order from the order search API as a flat set of properties, every one a string,
 * including flags, times, counts and amounts. Values therefore keep their raw text, and callers
 * must parse whatever they compute with. Unset properties default to null, so readers must handle
 * null as well as empty text.
 */
namespace ECAddin.Yahoo.Model
{
    /// <summary>
    /// 注文検索API（orderList）の注文情報
    /// </summary>
    public class 注文モデル
    {
        /// <summary>
        /// OrderId is the field the download path in 対象ストア選択 reads: it keys the per-order detail
        /// request and is passed along with each output row.
        /// </summary>
        public string OrderId { get; set; }
        public string Version { get; set; }
        public string OriginalOrderId { get; set; }
        public string ParentOrderId { get; set; }
        public string DeviceType { get; set; }
        /// <summary>
        /// IsSeen and the other Is flags are text, not bool, so testing one means comparing strings
        /// rather than truth values.
        /// </summary>
        public string IsSeen { get; set; }
        public string IsSplit { get; set; }
        public string IsRoyalty { get; set; }
        public string IsSeller { get; set; }
        public string IsAffiliate { get; set; }
        public string IsRatingB2s { get; set; }
        /// <summary>
        /// Times such as OrderTime and LastUpdateTime stay unparsed; sorting or comparing them
        /// requires converting the text first.
        /// </summary>
        public string OrderTime { get; set; }
        public string ExistMultiReleaseDate { get; set; }
        public string ReleaseDate { get; set; }
        public string LastUpdateTime { get; set; }
        public string Suspect { get; set; }
        public string OrderStatus { get; set; }
        public string StoreStatus { get; set; }
        public string RoyaltyFixTime { get; set; }
        public string PrintSlipFlag { get; set; }
        public string PrintDeliveryFlag { get; set; }
        public string PrintBillFlag { get; set; }
        public string BuyerCommentsFlag { get; set; }
        public string PayStatus { get; set; }
        public string SettleStatus { get; set; }
        public string PayType { get; set; }
        public string PayMethod { get; set; }
        public string PayMethodName { get; set; }
        public string PayDate { get; set; }
        public string SettleId { get; set; }
        public string UseWallet { get; set; }
        public string NeedBillSlip { get; set; }
        public string NeedDetailedSlip { get; set; }
        public string NeedReceipt { get; set; }
        /// <summary>
        /// The Bill and Ship groups each hold first and last names, their kana forms and a
        /// prefecture, separately for billing and shipping; neither group holds a fuller address
        /// here.
        /// </summary>
        public string BillFirstName { get; set; }
        public string BillFirstNameKana { get; set; }
        public string BillLastName { get; set; }
        public string BillLastNameKana { get; set; }
        public string BillPrefecture { get; set; }
        public string ShipStatus { get; set; }
        public string ShipMethod { get; set; }
        public string ShipRequestDate { get; set; }
        public string ShipRequestTime { get; set; }
        public string ShipNotes { get; set; }
        public string ShipCompanyCode { get; set; }
        public string ReceiveShopCode { get; set; }
        public string ShipInvoiceNumber1 { get; set; }
        public string ShipInvoiceNumber2 { get; set; }
        public string ShipInvoiceNumberEmptyReason { get; set; }
        public string ArriveType { get; set; }
        public string ShipDate { get; set; }
        public string NeedGiftWrap { get; set; }
        public string NeedGiftWrapMessage { get; set; }
        public string NeedGiftWrapPaper { get; set; }
        public string ShipFirstName { get; set; }
        public string ShipFirstNameKana { get; set; }
        public string ShipLastName { get; set; }
        public string ShipLastNameKana { get; set; }
        public string ShipPrefecture { get; set; }
        /// <summary>
        /// Charges, discount, points and totals are text, so summing them needs a numeric parse,
        /// and an unset one is null, not zero.
        /// </summary>
        public string PayCharge { get; set; }
        public string ShipCharge { get; set; }
        public string GiftWrapCharge { get; set; }
        public string Discount { get; set; }
        public string UsePoint { get; set; }
        public string TotalPrice { get; set; }
        public string RefundTotalPrice { get; set; }
        public string IsGetPointFixAll { get; set; }
        public string SellerId { get; set; }
        public string IsLogin { get; set; }
        public string PayNo { get; set; }
        public string PayNoIssueDate { get; set; }
        public string SellerType { get; set; }
        public string IsPayManagement { get; set; }
        public string ShipUrl { get; set; }
        public string ShipMethodName { get; set; }
        public string ArrivalDate { get; set; }
        public string TotalMallCouponDiscount { get; set; }
        public string IsReadOnly { get; set; }
        public string IsApplePay { get; set; }
        public string IsFirstClassDrugIncludes { get; set; }
        public string IsFirstClassDrugAgreement { get; set; }
    }
}
