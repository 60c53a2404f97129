using System.Collections.Generic;

namespace ECAddin.Rakuten.GetOrderModel
{
    // 注文情報 注文番号リスト
    [Newtonsoft.Json.JsonObject]
    public class orderNumberListClass
    {
        /// <summary>
        /// 注文番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderNumberList")]
        public List<string> orderno { set; get; }

        /// <summary>
        /// バージョン
        /// </summary>
        [Newtonsoft.Json.JsonProperty("version")]
        public string version { set; get; }
    }

    // 注文情報 メッセージモデルリスト
    public class MessageModelListClass
    {
        /// <summary>
        /// メッセージモデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("MessageModelList")]
        public List<MessageModel> msglst { set; get; }
    }

    // メッセージモデル
    public class MessageModel
    {
        /// <summary>
        /// メッセージタイプ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("messageType")]
        public string messageType { set; get; }

        /// <summary>
        /// メッセージコード
        /// </summary>
        [Newtonsoft.Json.JsonProperty("messageCode")]
        public string messageCode { set; get; }

        /// <summary>
        /// メッセージ本文
        /// </summary>
        [Newtonsoft.Json.JsonProperty("message")]
        public string message { set; get; }

        /// <summary>
        /// 注文番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderNumber")]
        public string orderNumber { set; get; }
    }

    // 注文情報 注文モデルリスト
    public class OrderModelListClass
    {
        /// <summary>
        /// 注文モデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("OrderModelList")]
        public List<OrderModel> orderlst { set; get; }
    }

    // リクエストボディ
    public class OrderBaseModel
    {
        /// <summary>
        /// メッセージモデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("MessageModelList")]
        public List<MessageModel> msglst { set; get; }

        /// <summary>
        /// 注文モデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("OrderModelList")]
        public List<OrderModel> orderlst { set; get; }
    }

    // 注文モデル
    public class OrderModel
    {
        /// <summary>
        /// 注文番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderNumber")]
        public string orderNumber { set; get; }

        /// <summary>
        /// 注文ステータス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderProgress")]
        public int orderProgress { set; get; }

        /// <summary>
        /// サブステータスID（※複数ID連結してます）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("subStatusId")]
        public string subStatusId { set; get; }

        /// <summary>
        /// サブステータス名（※複数ステータス連結してます）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("subStatusName")]
        public string subStatusName { set; get; }

        /// <summary>
        /// 注文日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderDatetime")]
        public string orderDatetime { set; get; }

        /// <summary>
        /// 注文確認日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shopOrderCfmDatetime")]
        public string shopOrderCfmDatetime { set; get; }

        /// <summary>
        /// 注文確定日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderFixDatetime")]
        public string orderFixDatetime { set; get; }

        /// <summary>
        /// 発送指示日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shippingInstDatetime")]
        public string shippingInstDatetime { set; get; }

        /// <summary>
        /// 発送完了日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shippingCmplRptDatetime")]
        public string shippingCmplRptDatetime { set; get; }

        /// <summary>
        /// キャンセル期限日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cancelDueDate")]
        public string cancelDueDate { set; get; }

        /// <summary>
        /// 配送希望日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliveryDate")]
        public string deliveryDate { set; get; }

        /// <summary>
        /// 発送時期指定
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shippingTerm")]
        public string shippingTerm { set; get; }

        /// <summary>
        /// 備考（配送伝言）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remarks")]
        public string remarks { set; get; }

        /// <summary>
        /// ギフトチェックフラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("giftCheckFlag")]
        public string giftCheckFlag { set; get; }

        /// <summary>
        /// 複数送付先フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("severalSenderFlag")]
        public int severalSenderFlag { set; get; }

        /// <summary>
        /// 送付元/送付先情報の一致フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("equalSenderFlag")]
        public int equalSenderFlag { set; get; }

        /// <summary>
        /// 離島フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isolatedIslandFlag")]
        public int isolatedIslandFlag { set; get; }

        /// <summary>
        /// 楽天会員ステータス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("rakutenMemberFlag")]
        public int rakutenMemberFlag { set; get; }

        /// <summary>
        /// 郵便番号形態
        /// </summary>
        [Newtonsoft.Json.JsonProperty("carrierCode")]
        public int carrierCode { set; get; }

        /// <summary>
        /// モバイル端末区分
        /// </summary>
        [Newtonsoft.Json.JsonProperty("emailCarrierCode")]
        public int emailCarrierCode { set; get; }

        /// <summary>
        /// 注文種別
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderType")]
        public int orderType { set; get; }

        /// <summary>
        /// 予約小分番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reserveNumber")]
        public string reserveNumber { set; get; }

        /// <summary>
        /// 予約配送回数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reserveDeliveryCount")]
        public string reserveDeliveryCount { set; get; }

        /// <summary>
        /// 注意喚起表示区分フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cautionDisplayType")]
        public int cautionDisplayType { set; get; }

        /// <summary>
        /// 楽天確認ステータス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("rakutenConfirmFlag")]
        public int rakutenConfirmFlag { set; get; }

        /// <summary>
        /// 商品合計金額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("goodsPrice")]
        public int goodsPrice { set; get; }

        /// <summary>
        /// 商品別税額合計
        /// </summary>
        [Newtonsoft.Json.JsonProperty("goodsTax")]
        public int goodsTax { set; get; }

        /// <summary>
        /// 送料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("postagePrice")]
        public int postagePrice { set; get; }

        /// <summary>
        /// 配送料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliveryPrice")]
        public int deliveryPrice { set; get; }

        /// <summary>
        /// 決済手数料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentCharge")]
        public int paymentCharge { set; get; }

        /// <summary>
        /// 「店舗」利用手数料の税率
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentChargeTaxRate")]
        public decimal? paymentChargeTaxRate { set; get; }

        /// <summary>
        /// 合計金額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("totalPrice")]
        public int totalPrice { set; get; }

        /// <summary>
        /// 請求金額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("requestPrice")]
        public int requestPrice { set; get; }

        /// <summary>
        /// クーポン利用総額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("couponAllTotalPrice")]
        public int couponAllTotalPrice { set; get; }

        /// <summary>
        /// クーポン利用総額(店舗発行分)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("couponShopPrice")]
        public int couponShopPrice { set; get; }

        /// <summary>
        /// クーポン利用総額(楽天発行)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("couponOtherPrice")]
        public int couponOtherPrice { set; get; }

        /// <summary>
        /// 顧客手数料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("additionalFeeOccurAmountToUser")]
        public int additionalFeeOccurAmountToUser { set; get; }

        /// <summary>
        ///店舗手数料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("additionalFeeOccurAmountToShop")]
        public int additionalFeeOccurAmountToShop { set; get; }

        /// <summary>
        /// あす楽希望区分
        /// </summary>
        [Newtonsoft.Json.JsonProperty("asurakuFlag")]
        public int asurakuFlag { set; get; }

        /// <summary>
        /// 医薬品含有フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("drugFlag")]
        public int drugFlag { set; get; }

        /// <summary>
        /// お得意様ステータス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dealFlag")]
        public int dealFlag { set; get; }

        /// <summary>
        /// 法人フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("membershipType")]
        public int membershipType { set; get; }

        /// <summary>
        /// テキストメモ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("memo")]
        public string memo { set; get; }

        /// <summary>
        /// 操作者
        /// </summary>
        [Newtonsoft.Json.JsonProperty("operator")]
        public string operatr { set; get; }

        /// <summary>
        /// 挿入メッセージ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mailPlugSentence")]
        public string mailPlugSentence { set; get; }

        /// <summary>
        /// 編集項目
        /// </summary>
        [Newtonsoft.Json.JsonProperty("modifyFlag")]
        public string modifyFlag { set; get; }

        /// <summary>
        /// 再計算フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isTaxRecalc")]
        public string isTaxRecalc { set; get; }

        /// <summary>
        /// 注文者モデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("OrdererModel")]
        public OrdererModel OrdererMdl { set; get; }

        /// <summary>
        /// 決済モデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SettlementModel")]
        public SettlementModel SettlementMdl { set; get; }

        /// <summary>
        /// 配送モデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("DeliveryModel")]
        public DeliveryModel DeliveryMdl { set; get; }

        /// <summary>
        /// ポイントモデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PointModel")]
        public PointModel PointMdl { set; get; }

        /// <summary>
        /// ラッピングモデル(包装紙)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("WrappingModel1")]
        public WrappingModel WrappingMdl1 { set; get; }

        /// <summary>
        /// ラッピングモデル(のし)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("WrappingModel2")]
        public WrappingModel WrappingMdl2 { set; get; }

        /// <summary>
        /// パッケージモデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PackageModelList")]
        public List<PackageModel> PackageMdlLst { set; get; }

        /// <summary>
        /// クーポンモデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("CouponModelList")]
        public List<CouponModel> CouponMdlLst { set; get; }

        /// <summary>
        /// 変更項目モデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ChangeReasonModelList")]
        public List<ChangeReasonModel> ChangeReasonMdlLst { set; get; }

        /// <summary>
        /// 商品別税率の情報のリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("TaxSummaryModelList")]
        public List<TaxSummaryModel> TaxSummaryModelList { set; get; }
    }

    // 注文モデル
    public class OrderModelPrintOnly
    {
        /// <summary>
        /// 注文番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderNumber")]
        public string orderNumber { set; get; }

        /// <summary>
        /// 注文ステータス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderProgress")]
        public int orderProgress { set; get; }

        /// <summary>
        /// サブステータスID（※複数ID連結してます）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("subStatusId")]
        public string subStatusId { set; get; }

        /// <summary>
        /// サブステータス名（※複数ステータス連結してます）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("subStatusName")]
        public string subStatusName { set; get; }

        /// <summary>
        /// 注文日時
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderDatetime")]
        public string orderDatetime { set; get; }

        /// <summary>
        /// 注文確認日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shopOrderCfmDatetime")]
        public string shopOrderCfmDatetime { set; get; }

        /// <summary>
        /// 注文確定日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderFixDatetime")]
        public string orderFixDatetime { set; get; }

        /// <summary>
        /// 発送指示日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shippingInstDatetime")]
        public string shippingInstDatetime { set; get; }

        /// <summary>
        /// 発送完了日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shippingCmplRptDatetime")]
        public string shippingCmplRptDatetime { set; get; }

        /// <summary>
        /// キャンセル期限日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cancelDueDate")]
        public string cancelDueDate { set; get; }

        /// <summary>
        /// 配送希望日
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliveryDate")]
        public string deliveryDate { set; get; }

        /// <summary>
        /// 発送時期指定
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shippingTerm")]
        public string shippingTerm { set; get; }

        /// <summary>
        /// 備考（配送伝言）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remarks")]
        public string remarks { set; get; }

        /// <summary>
        /// ギフトチェックフラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("giftCheckFlag")]
        public string giftCheckFlag { set; get; }

        /// <summary>
        /// 複数送付先フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("severalSenderFlag")]
        public int severalSenderFlag { set; get; }

        /// <summary>
        /// 送付元/送付先情報の一致フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("equalSenderFlag")]
        public int equalSenderFlag { set; get; }

        /// <summary>
        /// 離島フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isolatedIslandFlag")]
        public int isolatedIslandFlag { set; get; }

        /// <summary>
        /// 楽天会員ステータス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("rakutenMemberFlag")]
        public int rakutenMemberFlag { set; get; }

        /// <summary>
        /// 郵便番号形態
        /// </summary>
        [Newtonsoft.Json.JsonProperty("carrierCode")]
        public int carrierCode { set; get; }

        /// <summary>
        /// モバイル端末区分
        /// </summary>
        [Newtonsoft.Json.JsonProperty("emailCarrierCode")]
        public int emailCarrierCode { set; get; }

        /// <summary>
        /// 注文種別
        /// </summary>
        [Newtonsoft.Json.JsonProperty("orderType")]
        public int orderType { set; get; }

        /// <summary>
        /// 予約小分番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reserveNumber")]
        public string reserveNumber { set; get; }

        /// <summary>
        /// 予約配送回数
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reserveDeliveryCount")]
        public string reserveDeliveryCount { set; get; }

        /// <summary>
        /// 注意喚起表示区分フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cautionDisplayType")]
        public int cautionDisplayType { set; get; }

        /// <summary>
        /// 楽天確認ステータス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("rakutenConfirmFlag")]
        public int rakutenConfirmFlag { set; get; }

        /// <summary>
        /// 商品合計金額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("goodsPrice")]
        public int goodsPrice { set; get; }

        /// <summary>
        /// 商品別税額合計
        /// </summary>
        [Newtonsoft.Json.JsonProperty("goodsTax")]
        public int goodsTax { set; get; }

        /// <summary>
        /// 送料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("postagePrice")]
        public int postagePrice { set; get; }

        /// <summary>
        /// 配送料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliveryPrice")]
        public int deliveryPrice { set; get; }

        /// <summary>
        /// 決済手数料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentCharge")]
        public int paymentCharge { set; get; }

        /// <summary>
        /// 「店舗」利用手数料の税率
        /// </summary>
        [Newtonsoft.Json.JsonProperty("paymentChargeTaxRate")]
        public decimal? paymentChargeTaxRate { set; get; }

        /// <summary>
        /// 合計金額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("totalPrice")]
        public int totalPrice { set; get; }

        /// <summary>
        /// 請求金額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("requestPrice")]
        public int requestPrice { set; get; }

        /// <summary>
        /// クーポン利用総額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("couponAllTotalPrice")]
        public int couponAllTotalPrice { set; get; }

        /// <summary>
        /// クーポン利用総額(店舗発行分)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("couponShopPrice")]
        public int couponShopPrice { set; get; }

        /// <summary>
        /// クーポン利用総額(楽天発行)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("couponOtherPrice")]
        public int couponOtherPrice { set; get; }

        /// <summary>
        /// 顧客手数料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("additionalFeeOccurAmountToUser")]
        public int additionalFeeOccurAmountToUser { set; get; }

        /// <summary>
        ///店舗手数料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("additionalFeeOccurAmountToShop")]
        public int additionalFeeOccurAmountToShop { set; get; }

        /// <summary>
        /// あす楽希望区分
        /// </summary>
        [Newtonsoft.Json.JsonProperty("asurakuFlag")]
        public int asurakuFlag { set; get; }

        /// <summary>
        /// 医薬品含有フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("drugFlag")]
        public int drugFlag { set; get; }

        /// <summary>
        /// お得意様ステータス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("dealFlag")]
        public int dealFlag { set; get; }

        /// <summary>
        /// 法人フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("membershipType")]
        public int membershipType { set; get; }

        /// <summary>
        /// テキストメモ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("memo")]
        public string memo { set; get; }

        /// <summary>
        /// 操作者
        /// </summary>
        [Newtonsoft.Json.JsonProperty("operator")]
        public string operatr { set; get; }

        /// <summary>
        /// 挿入メッセージ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mailPlugSentence")]
        public string mailPlugSentence { set; get; }

        /// <summary>
        /// 編集項目
        /// </summary>
        [Newtonsoft.Json.JsonProperty("modifyFlag")]
        public string modifyFlag { set; get; }

        /// <summary>
        /// 再計算フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isTaxRecalc")]
        public string isTaxRecalc { set; get; }
    }


    // 注文者モデル
    public class OrdererModel
    {
        /// <summary>
        /// 郵便番号1
        /// </summary>
        [Newtonsoft.Json.JsonProperty("zipCode1")]
        public string zipCode1 { set; get; }

        /// <summary>
        /// 郵便番号2
        /// </summary>
        [Newtonsoft.Json.JsonProperty("zipCode2")]
        public string zipCode2 { set; get; }

        /// <summary>
        /// 都道府県
        /// </summary>
        [Newtonsoft.Json.JsonProperty("prefecture")]
        public string prefecture { set; get; }

        /// <summary>
        /// 市区町村
        /// </summary>
        [Newtonsoft.Json.JsonProperty("city")]
        public string city { set; get; }

        /// <summary>
        /// 住所
        /// </summary>
        [Newtonsoft.Json.JsonProperty("subAddress")]
        public string subAddress { set; get; }

        /// <summary>
        /// 姓
        /// </summary>
        [Newtonsoft.Json.JsonProperty("familyName")]
        public string familyName { set; get; }

        /// <summary>
        /// 名
        /// </summary>
        [Newtonsoft.Json.JsonProperty("firstName")]
        public string firstName { set; get; }

        /// <summary>
        /// 姓(カナ)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("familyNameKana")]
        public string familyNameKana { set; get; }

        /// <summary>
        /// 名(カナ)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("firstNameKana")]
        public string firstNameKana { set; get; }

        /// <summary>
        /// 電話番号1
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phoneNumber1")]
        public string phoneNumber1 { set; get; }

        /// <summary>
        /// 電話番号2
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phoneNumber2")]
        public string phoneNumber2 { set; get; }

        /// <summary>
        /// 電話番号3
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phoneNumber3")]
        public string phoneNumber3 { set; get; }

        /// <summary>
        /// メールアドレス
        /// </summary>
        [Newtonsoft.Json.JsonProperty("emailAddress")]
        public string emailAddress { set; get; }

        /// <summary>
        /// 性別
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sex")]
        public string sex { set; get; }

        /// <summary>
        /// 誕生日（年）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("birthYear")]
        public string birthYear { set; get; }

        /// <summary>
        /// 誕生日（月）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("birthMonth")]
        public string birthMonth { set; get; }

        /// <summary>
        /// 誕生日（日）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("birthDay")]
        public string birthDay { set; get; }
    }

    // 決済モデル
    public class SettlementModel
    {
        /// <summary>
        /// 決済方法
        /// </summary>
        [Newtonsoft.Json.JsonProperty("settlementMethod")]
        public string settlementMethod { set; get; }

        /// <summary>
        /// カード会社名
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardName")]
        public string cardName { set; get; }

        /// <summary>
        /// カード番号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardNumber")]
        public string cardNumber { set; get; }

        /// <summary>
        /// カード所有者名
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardOwner")]
        public string cardOwner { set; get; }

        /// <summary>
        /// カード有効期限
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cardYm")]
        public string cardYm { set; get; }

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

    // 配送モデル
    public class DeliveryModel
    {
        /// <summary>
        /// 配送方法
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliveryName")]
        public string deliveryName { set; get; }

        /// <summary>
        /// 配送区分
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliveryClass")]
        public string deliveryClass { set; get; }
    }

    // ポイントモデル
    public class PointModel
    {
        /// <summary>
        /// 利用ポイント
        /// </summary>
        [Newtonsoft.Json.JsonProperty("usedPoint")]
        public int usedPoint { set; get; }
    }

    // ラッピングモデル
    public class WrappingModel
    {
        /// <summary>
        /// のしタイトルコード
        /// </summary>
        [Newtonsoft.Json.JsonProperty("title")]
        public int title { set; get; }

        /// <summary>
        /// のしタイトル名（包装紙の場合はラッピング名）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name")]
        public string name { set; get; }

        /// <summary>
        /// のしタイトル料金（包装紙の場合はラッピング料金、マルチ包装紙の場合は商品_SKU単位ラッピング料金）
        /// </summary>
        [Newtonsoft.Json.JsonProperty("price")]
        public string price { set; get; }

        /// <summary>
        /// のし・包装紙消費税フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("includeTaxFlag")]
        public int includeTaxFlag { set; get; }

        /// <summary>
        /// のし・包装紙削除フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleteWrappingFlag")]
        public int deleteWrappingFlag { set; get; }

        /// <summary>
        /// のし・包装紙税率
        /// </summary>
        [Newtonsoft.Json.JsonProperty("taxRate")]
        public decimal? taxRate { set; get; }

        /// <summary>
        /// のし・包装紙税金
        /// </summary>
        [Newtonsoft.Json.JsonProperty("taxPrice")]
        public decimal? taxPrice { set; get; }
    }

    // パッケージモデル
    public class PackageModel
    {
        /// <summary>
        /// バスケットId
        /// </summary>
        [Newtonsoft.Json.JsonProperty("basketId")]
        public int basketId { set; get; }

        /// <summary>
        /// パッケージ別送料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("postagePrice")]
        public int postagePrice { set; get; }

        /// <summary>
        /// パッケージ別送料の税率
        /// </summary>
        [Newtonsoft.Json.JsonProperty("postageTaxRate")]
        public decimal? postageTaxRate { set; get; }

        /// <summary>
        /// パッケージ配送料
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliveryPrice")]
        public int deliveryPrice { set; get; }

        /// <summary>
        /// パッケージ別配送料の税率
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deliveryTaxRate")]
        public decimal? deliveryTaxRate { set; get; }

        /// <summary>
        /// パッケージ別商品税額合計
        /// </summary>
        [Newtonsoft.Json.JsonProperty("goodsTax")]
        public int goodsTax { set; get; }

        /// <summary>
        /// パッケージ別商品金額合計
        /// </summary>
        [Newtonsoft.Json.JsonProperty("goodsPrice")]
        public int goodsPrice { set; get; }

        /// <summary>
        /// パッケージ別合計金額
        /// </summary>
        [Newtonsoft.Json.JsonProperty("totalPrice")]
        public int totalPrice { set; get; }

        /// <summary>
        /// のしフラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("noshi")]
        public string noshi { set; get; }

        /// <summary>
        /// パッケージ削除フラグ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("packageDeleteFlag")]
        public int packageDeleteFlag { set; get; }

        /// <summary>
        /// 送付元モデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("SenderModel")]
        public SenderModel SenderMdl { set; get; }

        /// <summary>
        /// 商品モデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ItemModelList")]
        public List<ItemModel> ItemMdlLst { set; get; }

        /// <summary>
        /// 送付先モデルリスト
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ShippingModelList")]
        public List<ShippingModel> ShippingMdl { set; get; }

        /// <summary>
        /// コンビニ配送情報モデル
        /// </summary>
        [Newtonsoft.Json.JsonProperty("DeliveryCvsModel")]
        public DeliveryCvsModel DeliveryCvsMdl { set; get; }
    }

    // 送付元モデル
    public class SenderModel
    {
        /// <summary>
        /// 郵便番号1
        /// </summary>
        [Newtonsoft.Json.JsonProperty("zipCode1")]
        public string zipCode1 { set; get; }

        /// <summary>
        /// 郵便番号2
        /// </summary>
        [Newtonsoft.Json.JsonProperty("zipCode2")]
        public string zipCode2 { set; get; }

        /// <summary>
        /// 都道府県
        /// </summary>
        [Newtonsoft.Json.JsonProperty("prefecture")]
        public string prefecture { set; get; }

        /// <summary>
        /// 市区町村
        /// </summary>
        [Newtonsoft.Json.JsonProperty("city")]
        public string city { set; get; }

        /// <summary>
        /// 住所
        /// </summary>
        [Newtonsoft.Json.JsonProperty("subAddress")]
        public string subAddress { set; get; }

        /// <summary>
        /// 姓
        /// </summary>
        [Newtonsoft.Json.JsonProperty("familyName")]
        public string familyName { set; get; }

        /// <summary>
        /// 名
        /// </summary>
        [Newtonsoft.Json.JsonProperty("firstName")]
        public string firstName { set; get; }

        /// <summary>
        /// 姓(カナ)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("familyNameKana")]
        public string familyNameKana { set; get; }

        /// <summary>
        /// 名(カナ)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("firstNameKana")]
        public string firstNameKana { set; get; }

        /// <summary>
        /// 電話番号1
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phoneNumber1")]
        public string phoneNumber1 { set; get; }

        /// <summary>
        /// 電話番号2
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phoneNumber2")]
        public string phoneNumber2 { set; get; }

        /// <summary>
        /// 電話番号3
        /// </summary>
        [Newtonsoft.Json.JsonProperty("phoneNumber3")]
        public string phoneNumber3 { set; get; }
    }
}
