// Amazon MWS クライアントライブラリの代替（stand-in）: MWS Orders API クライアント（MarketplaceWebServiceOrders）。
// 通信はせず、amazon-mws-data.json の注文を検索する。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using AmazonMWS;
using MarketplaceWebServiceOrders.Model;
using Newtonsoft.Json.Linq;

namespace MarketplaceWebServiceOrders
{
    /// <summary>
    /// マーケットプレイス注文サービス
    /// </summary>
    public interface MarketplaceWebServiceOrders
    {
        ListOrdersResponse ListOrders(ListOrdersRequest request);
        GetOrderResponse GetOrder(GetOrderRequest request);
        ListOrderItemsResponse ListOrderItems(ListOrderItemsRequest request);
    }

    /// <summary>
    /// 接続設定
    /// </summary>
    public class MarketplaceWebServiceOrdersConfig
    {
        private string serviceURL;

        /// <summary>
        /// サービスURL（http(s) の絶対URLであること。値自体は使わない）
        /// </summary>
        public string ServiceURL
        {
            get { return serviceURL; }
            set
            {
                Uri u;
                if (!Uri.TryCreate(value, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https"))
                    throw new ArgumentException("ServiceURL must be an absolute http(s) URL: " + value);
                serviceURL = value;
            }
        }
    }

    /// <summary>
    /// 注文サービスのエラー
    /// </summary>
    public class MarketplaceWebServiceOrdersException : Exception
    {
        public MarketplaceWebServiceOrdersException(string message, HttpStatusCode statusCode, string errorCode) : base(message)
        {
            StatusCode = statusCode;
            ErrorCode = errorCode;
            ErrorType = "Sender";
            RequestId = Guid.NewGuid().ToString();
            XML = MwsStore.ErrorXml(errorCode, message, RequestId);
            ResponseHeaderMetadata = new global::MarketplaceWebService.Model.ResponseHeaderMetadata { RequestId = RequestId, ResponseContext = "", Timestamp = MwsStore.Iso(DateTime.Now) };
        }

        public HttpStatusCode StatusCode { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorType { get; set; }
        public string RequestId { get; set; }
        public string XML { get; set; }
        public global::MarketplaceWebService.Model.ResponseHeaderMetadata ResponseHeaderMetadata { get; set; }
    }

    /// <summary>
    /// 注文サービスのクライアント（データファイルの注文を返す）
    /// </summary>
    public class MarketplaceWebServiceOrdersClient : MarketplaceWebServiceOrders
    {
        private readonly string accessKey;
        private readonly string secretKey;

        /// <summary>
        /// This stub ignores appName, appVersion and config and never contacts a server. The real
        /// client sends its requests to config.ServiceURL.
        /// </summary>
        public MarketplaceWebServiceOrdersClient(string accessKey, string secretKey, string appName, string appVersion, MarketplaceWebServiceOrdersConfig config)
        {
            this.accessKey = accessKey;
            this.secretKey = secretKey;
        }

        private static Exception Error(HttpStatusCode status, string code, string message)
        {
            return new MarketplaceWebServiceOrdersException(message, status, code);
        }

        /// <summary>
        /// 注文一覧（最終更新日時の範囲・ステータス・マーケットプレイスで絞り、最終更新日時順に最大件数まで）
        /// </summary>
        public ListOrdersResponse ListOrders(ListOrdersRequest request)
        {
            lock (MwsStore.Sync)
            {
                JObject d = MwsStore.Load(Error);
                MwsStore.Seller(d, accessKey, secretKey, request.SellerId, request.MarketplaceId, Error);
                int max = request.MaxResultsPerPage == 0 ? 100 : (int)request.MaxResultsPerPage;
                var response = new ListOrdersResponse();
                // An unset LastUpdatedBefore stays DateTime.MinValue here and so excludes every
                // order, whereas the real service treats LastUpdatedBefore as optional.
                response.ListOrdersResult.Orders = MwsStore.Orders(d, request.SellerId)
                    .Where(o => MwsStore.Date(o["LastUpdateDate"]) >= request.LastUpdatedAfter && MwsStore.Date(o["LastUpdateDate"]) <= request.LastUpdatedBefore)
                    .Where(o => request.OrderStatus.Count == 0 || request.OrderStatus.Contains((string)o["OrderStatus"]))
                    .Where(o => request.MarketplaceId == null || request.MarketplaceId.Count == 0 || request.MarketplaceId.Contains((string)o["MarketplaceId"]))
                    .OrderBy(o => MwsStore.Date(o["LastUpdateDate"]))
                    .Take(max)
                    .Select(o => o.ToObject<Order>()).ToList();
                return response;
            }
        }

        /// <summary>
        /// 注文取得（既知の注文IDのみ、要求順）
        /// </summary>
        public GetOrderResponse GetOrder(GetOrderRequest request)
        {
            lock (MwsStore.Sync)
            {
                JObject d = MwsStore.Load(Error);
                MwsStore.Seller(d, accessKey, secretKey, request.SellerId, null, Error);
                List<JObject> orders = MwsStore.Orders(d, request.SellerId).ToList();
                var response = new GetOrderResponse();
                foreach (string id in request.AmazonOrderId ?? new List<string>())
                {
                    JObject o = orders.FirstOrDefault(x => (string)x["AmazonOrderId"] == id);
                    if (o != null) response.GetOrderResult.Orders.Add(o.ToObject<Order>());
                }
                return response;
            }
        }

        /// <summary>
        /// 注文商品一覧（未知の注文はエラー。ItemsError のある注文はその文言で要求制限のエラー）
        /// </summary>
        public ListOrderItemsResponse ListOrderItems(ListOrderItemsRequest request)
        {
            lock (MwsStore.Sync)
            {
                JObject d = MwsStore.Load(Error);
                MwsStore.Seller(d, accessKey, secretKey, request.SellerId, null, Error);
                JObject o = MwsStore.Orders(d, request.SellerId).FirstOrDefault(x => (string)x["AmazonOrderId"] == request.AmazonOrderId);
                if (o == null) throw Error(HttpStatusCode.Forbidden, "InvalidParameterValue", "Invalid AmazonOrderId: " + request.AmazonOrderId);
                if (o["ItemsError"] != null) throw Error(HttpStatusCode.ServiceUnavailable, "RequestThrottled", (string)o["ItemsError"]);
                var response = new ListOrderItemsResponse();
                if (o["Items"] != null) response.ListOrderItemsResult.OrderItems = o["Items"].ToObject<List<OrderItem>>();
                return response;
            }
        }
    }
}

namespace MarketplaceWebServiceOrders.Model
{
    public class ListOrdersRequest
    {
        public string SellerId { get; set; }
        public DateTime LastUpdatedAfter { get; set; }
        public DateTime LastUpdatedBefore { get; set; }
        public List<string> OrderStatus { get; set; } = new List<string>();
        public List<string> MarketplaceId { get; set; } = new List<string>();
        public decimal MaxResultsPerPage { get; set; }
    }

    public class ListOrdersResponse
    {
        public ListOrdersResult ListOrdersResult { get; set; } = new ListOrdersResult();
    }

    public class ListOrdersResult
    {
        public List<Order> Orders { get; set; } = new List<Order>();
    }

    public class GetOrderRequest
    {
        public string SellerId { get; set; }
        public List<string> AmazonOrderId { get; set; } = new List<string>();
    }

    public class GetOrderResponse
    {
        public GetOrderResult GetOrderResult { get; set; } = new GetOrderResult();
    }

    public class GetOrderResult
    {
        public List<Order> Orders { get; set; } = new List<Order>();
    }

    public class ListOrderItemsRequest
    {
        public string SellerId { get; set; }
        public string AmazonOrderId { get; set; }
    }

    public class ListOrderItemsResponse
    {
        public ListOrderItemsResult ListOrderItemsResult { get; set; } = new ListOrderItemsResult();
    }

    public class ListOrderItemsResult
    {
        public List<OrderItem> OrderItems { get; set; } = new List<OrderItem>();
    }

    /// <summary>
    /// 注文
    /// </summary>
    public class Order
    {
        public string AmazonOrderId { get; set; }
        public DateTime PurchaseDate { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public string OrderStatus { get; set; }
        public string FulfillmentChannel { get; set; }
        public string SalesChannel { get; set; }
        public string OrderChannel { get; set; }
        public string ShipServiceLevel { get; set; }
        public Address ShippingAddress { get; set; }
        public Money OrderTotal { get; set; }
        public decimal NumberOfItemsShipped { get; set; }
        public decimal NumberOfItemsUnshipped { get; set; }
        public string PaymentMethod { get; set; }
        public List<PaymentExecutionDetailItem> PaymentExecutionDetail { get; set; }
        public DateTime EarliestShipDate { get; set; }
        public DateTime EarliestDeliveryDate { get; set; }
        public DateTime LatestShipDate { get; set; }
        public string MarketplaceId { get; set; }
        public string BuyerName { get; set; }
        public string BuyerEmail { get; set; }
        public string ShipmentServiceLevelCategory { get; set; }
        public string TFMShipmentStatus { get; set; }
        public string OrderType { get; set; }
    }

    /// <summary>
    /// 配送先住所
    /// </summary>
    public class Address
    {
        public string Name { get; set; }
        public string PostalCode { get; set; }
        public string StateOrRegion { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string District { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string CountryCode { get; set; }
        public string Phone { get; set; }
    }

    /// <summary>
    /// 金額
    /// </summary>
    public class Money
    {
        public string CurrencyCode { get; set; }
        public string Amount { get; set; }
    }

    /// <summary>
    /// 支払明細
    /// </summary>
    public class PaymentExecutionDetailItem
    {
        public Money Payment { get; set; }
        public string PaymentMethod { get; set; }
    }

    /// <summary>
    /// 請求書情報（ToString のみ使われる）
    /// </summary>
    public class InvoiceData
    {
    }

    /// <summary>
    /// 注文商品
    /// </summary>
    public class OrderItem
    {
        public string ASIN { get; set; }
        public string SellerSKU { get; set; }
        public string OrderItemId { get; set; }
        public string Title { get; set; }
        public decimal QuantityOrdered { get; set; }
        public decimal QuantityShipped { get; set; }
        public Money ItemPrice { get; set; }
        public Money ShippingPrice { get; set; }
        public Money GiftWrapPrice { get; set; }
        public Money ItemTax { get; set; }
        public Money ShippingTax { get; set; }
        public Money GiftWrapTax { get; set; }
        public Money ShippingDiscount { get; set; }
        public Money PromotionDiscount { get; set; }
        public Money CODFee { get; set; }
        public Money CODFeeDiscount { get; set; }
        public List<string> PromotionIds { get; set; }
        public string GiftMessageText { get; set; }
        public string GiftWrapLevel { get; set; }
        public string ConditionId { get; set; }
        public string ConditionSubtypeId { get; set; }
        public string ConditionNote { get; set; }
        public string ScheduledDeliveryStartDate { get; set; }
        public string ScheduledDeliveryEndDate { get; set; }
        public InvoiceData InvoiceData { get; set; }
    }
}
