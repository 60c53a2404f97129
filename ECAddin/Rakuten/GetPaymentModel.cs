using System.Collections.Generic;

namespace ECAddin.Rakuten.GetPaymentModel
{
    // 決済モデル
    public class PaymentModel
    {
        /// <summary>
        /// 注文者支払依頼番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderPaymentNumber")]
        public string orderPaymentNumber { set; get; }

        /// <summary>
        /// 支払方法
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentMethod")]
        public int paymentMethod { set; get; }

        /// <summary>
        /// 支払金額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentAmount")]
        public string paymentAmount { set; get; }

        /// <summary>
        /// 入金状況
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentStatus")]
        public int paymentStatus { set; get; }

        /// <summary>
        /// 決済情報要求日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentProcReqDatetime")]
        public string paymentProcReqDatetime { set; get; }

        /// <summary>
        /// 決済情報要求NG日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentProcNgDatetime")]
        public string paymentProcNgDatetime { set; get; }

        /// <summary>
        /// 決済取引処理完了日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentProcCmplDatetime")]
        public string paymentProcCmplDatetime { set; get; }

        /// <summary>
        /// 取消依頼NG日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentProcCancelNgDate")]
        public string paymentProcCancelNgDate { set; get; }

        /// <summary>
        /// 決済取引取消完了日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentProcCancelCmplDatetime")]
        public string paymentProcCancelCmplDatetime { set; get; }

        /// <summary>
        /// 入金依頼日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentReqDatetime")]
        public string paymentReqDatetime { set; get; }

        /// <summary>
        /// 入金NG日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentNgDatetime")]
        public string paymentNgDatetime { set; get; }

        /// <summary>
        /// 入金確定日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentFixDatetime")]
        public string paymentFixDatetime { set; get; }

        /// <summary>
        /// 取消入金依頼NG日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentCancelNgDatetime")]
        public string paymentCancelNgDatetime { set; get; }

        /// <summary>
        /// 取消入金依頼済日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentCancelCmplDatetime")]
        public string paymentCancelCmplDatetime { set; get; }

        /// <summary>
        /// 取消入金確定日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentCancelFixDatetime")]
        public string paymentCancelFixDatetime { set; get; }

        /// <summary>
        /// 入金予定日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("payExpectDate")]
        public string payExpectDate { set; get; }

        /// <summary>
        /// 引落予定日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minusPayExpectDate")]
        public string minusPayExpectDate { set; get; }

        /// <summary>
        /// 支払一意識別番号リスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentOrganizationLinkageNumberList")]
        public List<string> paymentOrganizationLinkageNumberList { set; get; }

        /// <summary>
        /// クレジットカードモデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PaymentCardModel")]
        public PaymentCardModel PaymentCardMdl { set; get; }

        /// <summary>
        /// マルチ決済モデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PaymentMultiModel")]
        public PaymentMultiModel PaymentMultiMdl { set; get; }

        /// <summary>
        /// 銀行振込モデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PaymentBankModel")]
        public PaymentBankModel PaymentBankMdl { set; get; }

        /// <summary>
        /// 返金情報モデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("RefundModelList")]
        public List<RefundModel> RefundModelLst { set; get; }
    }

    // クレジットカードモデル
    public class PaymentCardModel
    {
        /// <summary>
        ///  カード会社名
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardName")]
        public string cardName { set; get; }

        /// <summary>
        /// カード有効期限
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardYm")]
        public string cardYm { set; get; }

        /// <summary>
        /// カード所有者名
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardOwner")]
        public string cardOwner { set; get; }

        /// <summary>
        /// カード番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardNumber")]
        public string cardNumber { set; get; }

        /// <summary>
        /// カード支払い区分
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardPayType")]
        public string cardPayType { set; get; }

        /// <summary>
        /// カード分割回数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardInstallmentDesc")]
        public string cardInstallmentDesc { set; get; }
    }

    // マルチ決済モデル
    public class PaymentMultiModel
    {
        /// <summary>
        ///  マルチ決済料受付日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("eventDatetime")]
        public string eventDatetime { set; get; }

        /// <summary>
        /// お客様情報アドレス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("rcvgNumber")]
        public string rcvgNumber { set; get; }

        /// <summary>
        /// 支払まで続く半角英数文字(58文字）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("payInfoUrl")]
        public string payInfoUrl { set; get; }
    }

    // 銀行振込モデル
    public class PaymentBankModel
    {
        /// <summary>
        /// 振込期限日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("transferDate")]
        public string transferDate { set; get; }

        /// <summary>
        /// 振込人
        /// </summary>
        [Newtonsoft.Json.JsonProperty("transferNameKana")]
        public string transferNameKana { set; get; }
    }

    // 返金情報モデル
    public class RefundModel
    {
        /// <summary>
        /// 入金金額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentAmount")]
        public int paymentAmount { set; get; }

        /// <summary>
        /// 入金状況
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentStatus")]
        public int paymentStatus { set; get; }

        /// <summary>
        /// 入金完了日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentProcCmplDatetime")]
        public string paymentProcCmplDatetime { set; get; }

        /// <summary>
        /// 入金依頼日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentReqDatetime")]
        public string paymentReqDatetime { set; get; }

        /// <summary>
        /// 入金確定日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentFixDatetime")]
        public string paymentFixDatetime { set; get; }

        /// <summary>
        /// 入金予定日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("payExpectDate")]
        public string payExpectDate { set; get; }
    }
}
