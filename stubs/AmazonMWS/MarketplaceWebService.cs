// Amazon MWS クライアントライブラリの代替（stand-in）: MWS Feeds API クライアント（MarketplaceWebService）。
// 通信はせず、SubmitFeed のフィード（出荷通知・在庫）を amazon-mws-data.json に反映する。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Xml;
using AmazonMWS;
using MarketplaceWebService.Model;
using Newtonsoft.Json.Linq;

namespace MarketplaceWebService
{
    /// <summary>
    /// マーケットプレイス Web サービス（フィード送信）
    /// </summary>
    public interface MarketplaceWebService
    {
        SubmitFeedResponse SubmitFeed(SubmitFeedRequest request);
    }

    /// <summary>
    /// 接続設定
    /// </summary>
    public class MarketplaceWebServiceConfig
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
    /// Web サービスのエラー
    /// </summary>
    public class MarketplaceWebServiceException : Exception
    {
        public MarketplaceWebServiceException(string message, HttpStatusCode statusCode, string errorCode) : base(message)
        {
            StatusCode = statusCode;
            ErrorCode = errorCode;
            ErrorType = "Sender";
            RequestId = Guid.NewGuid().ToString();
            XML = MwsStore.ErrorXml(errorCode, message, RequestId);
            ResponseHeaderMetadata = new ResponseHeaderMetadata { RequestId = RequestId, ResponseContext = "", Timestamp = MwsStore.Iso(DateTime.Now) };
        }

        public HttpStatusCode StatusCode { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorType { get; set; }
        public string RequestId { get; set; }
        public string XML { get; set; }
        public ResponseHeaderMetadata ResponseHeaderMetadata { get; set; }
    }

    /// <summary>
    /// Web サービスのクライアント（フィードをデータファイルに反映する）
    /// </summary>
    public class MarketplaceWebServiceClient : MarketplaceWebService
    {
        private readonly string accessKey;
        private readonly string secretKey;

        /// <summary>
        /// appName, appVersion and config are dropped here, while the library's client uses them,
        /// the service URL above all, to build its requests; only the two keys are kept, for the
        /// check against the data file.
        /// </summary>
        public MarketplaceWebServiceClient(string accessKey, string secretKey, string appName, string appVersion, MarketplaceWebServiceConfig config)
        {
            this.accessKey = accessKey;
            this.secretKey = secretKey;
        }

        /// <summary>
        /// ストリーム全体（先頭から末尾まで）の MD5 を Base64 で返す
        /// </summary>
        public static string CalculateContentMD5(Stream content)
        {
            content.Position = 0;
            using (MD5 md5 = MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(content));
            }
        }

        private static Exception Error(HttpStatusCode status, string code, string message)
        {
            return new MarketplaceWebServiceException(message, status, code);
        }

        /// <summary>
        /// フィード送信（_POST_ORDER_FULFILLMENT_DATA_ / _POST_INVENTORY_AVAILABILITY_DATA_ を反映し、送信記録を feeds に残す）
        /// </summary>
        public SubmitFeedResponse SubmitFeed(SubmitFeedRequest request)
        {
            // The real service queues a feed and processes it later; this stub parses and applies
            // every message at once, stores a per-message result with status _DONE_ in the data
            // file, and still answers _SUBMITTED_ as the service does.
            lock (MwsStore.Sync)
            {
                JObject d = MwsStore.Load(Error);
                MwsStore.Seller(d, accessKey, secretKey, request.Merchant, request.MarketplaceIdList == null ? null : request.MarketplaceIdList.Id, Error);
                // Only these two feed types are accepted here, while the service itself accepts
                // many more.
                if (request.FeedType != "_POST_ORDER_FULFILLMENT_DATA_" && request.FeedType != "_POST_INVENTORY_AVAILABILITY_DATA_")
                    throw Error(HttpStatusCode.BadRequest, "InvalidParameterValue", "Invalid FeedType: " + request.FeedType);

                var content = new MemoryStream();
                request.FeedContent.CopyTo(content);
                content.Position = 0;
                string md5;
                using (MD5 m = MD5.Create()) md5 = Convert.ToBase64String(m.ComputeHash(content));
                if (md5 != request.ContentMD5)
                    throw Error(HttpStatusCode.BadRequest, "ContentMD5DoesNotMatch", "the Content-MD5 HTTP header you passed for your feed (" + request.ContentMD5 + ") did not match the Content-MD5 we calculated for your feed (" + md5 + ")");
                var xml = new XmlDocument();
                content.Position = 0;
                // Invalid XML fails the call here, whereas the service accepts the upload and
                // reports such errors in the feed's processing report.
                try { xml.Load(content); }
                catch (XmlException ex) { throw Error(HttpStatusCode.BadRequest, "InvalidFeed", "Feed content is not valid XML: " + ex.Message); }

                string now = MwsStore.Iso(DateTime.Now);
                var feeds = (JArray)d["feeds"] ?? (JArray)(d["feeds"] = new JArray());
                string id = ((feeds.Select(f => (long?)f["FeedSubmissionId"] ?? 0).DefaultIfEmpty(0).Max()) + 1).ToString();
                var results = new JArray();
                foreach (XmlNode msg in xml.SelectNodes("/AmazonEnvelope/Message"))
                {
                    string result = request.FeedType == "_POST_ORDER_FULFILLMENT_DATA_"
                        ? Fulfill(d, request.Merchant, msg.SelectSingleNode("OrderFulfillment"), id, now)
                        : Inventory(d, request.Merchant, msg.SelectSingleNode("Inventory"));
                    results.Add(new JObject { ["MessageID"] = Text(msg, "MessageID"), ["Result"] = result });
                }
                feeds.Add(new JObject
                {
                    ["FeedSubmissionId"] = id, ["FeedType"] = request.FeedType, ["Merchant"] = request.Merchant,
                    ["SubmittedDate"] = now, ["FeedProcessingStatus"] = "_DONE_", ["Results"] = results
                });
                MwsStore.Save();

                var response = new SubmitFeedResponse();
                response.SubmitFeedResult = new SubmitFeedResult
                {
                    FeedSubmissionInfo = new FeedSubmissionInfo { FeedSubmissionId = id, FeedType = request.FeedType, SubmittedDate = now, FeedProcessingStatus = "_SUBMITTED_" }
                };
                response.ResponseMetadata = new ResponseMetadata { RequestId = Guid.NewGuid().ToString() };
                response.ResponseHeaderMetadata = new ResponseHeaderMetadata { RequestId = Guid.NewGuid().ToString(), ResponseContext = "", Timestamp = now };
                return response;
            }
        }

        private static string Text(XmlNode node, string name)
        {
            XmlNode n = node == null ? null : node.SelectSingleNode(name);
            return n == null ? "" : n.InnerText;
        }

        /// <summary>
        /// 出荷通知 1 件: 注文を Shipped にし、運送会社と追跡番号を Fulfillments に残す
        /// </summary>
        private static string Fulfill(JObject d, string sellerId, XmlNode f, string feedId, string now)
        {
            string orderId = Text(f, "AmazonOrderID");
            JObject o = MwsStore.Orders(d, sellerId).FirstOrDefault(x => (string)x["AmazonOrderId"] == orderId);
            if (o == null) return "error: unknown AmazonOrderID " + orderId;
            if ((string)o["OrderStatus"] == "Canceled") return "error: order " + orderId + " is Canceled";

            decimal shipped = 0;
            foreach (JObject item in (o["Items"] ?? new JArray()).Children<JObject>())
            {
                item["QuantityShipped"] = item["QuantityOrdered"] ?? 0;
                shipped += (decimal?)item["QuantityOrdered"] ?? 0;
            }
            o["OrderStatus"] = "Shipped";
            o["NumberOfItemsShipped"] = Number(shipped.ToString());
            o["NumberOfItemsUnshipped"] = 0;
            o["LastUpdateDate"] = now;

            var fulfillments = (JArray)o["Fulfillments"] ?? (JArray)(o["Fulfillments"] = new JArray());
            foreach (XmlNode carrier in f.SelectNodes("FulfillmentData/CarrierName"))
            {
                XmlNode tracking = carrier.NextSibling;
                fulfillments.Add(new JObject
                {
                    ["FulfillmentDate"] = Text(f, "FulfillmentDate"), ["CarrierName"] = carrier.InnerText,
                    ["ShipperTrackingNumber"] = tracking != null && tracking.Name == "ShipperTrackingNumber" ? tracking.InnerText : "",
                    ["FeedSubmissionId"] = feedId
                });
            }
            return "ok";
        }

        /// <summary>
        /// 在庫 1 件: SKU の在庫数と出荷作業日数を更新する
        /// </summary>
        private static string Inventory(JObject d, string sellerId, XmlNode inv)
        {
            string sku = Text(inv, "SKU");
            JObject row = d["inventory"].Children<JObject>().FirstOrDefault(x => (string)x["SellerId"] == sellerId && (string)x["SKU"] == sku);
            if (row == null) return "error: unknown SKU " + sku;
            row["Quantity"] = Number(Text(inv, "Quantity"));
            row["FulfillmentLatency"] = Number(Text(inv, "FulfillmentLatency"));
            return "ok";
        }

        private static JToken Number(string s)
        {
            long l;
            decimal n;
            return long.TryParse(s, out l) ? (JToken)l : decimal.TryParse(s, out n) ? (JToken)n : s;
        }
    }
}

namespace MarketplaceWebService.Model
{
    public class SubmitFeedRequest
    {
        public string Merchant { get; set; }
        public IdList MarketplaceIdList { get; set; }
        public Stream FeedContent { get; set; }
        public string ContentMD5 { get; set; }
        public string FeedType { get; set; }
    }

    public class IdList
    {
        public List<string> Id { get; set; } = new List<string>();
    }

    public class SubmitFeedResponse
    {
        public SubmitFeedResult SubmitFeedResult { get; set; }
        public ResponseMetadata ResponseMetadata { get; set; }
        public ResponseHeaderMetadata ResponseHeaderMetadata { get; set; } = new ResponseHeaderMetadata();
        public bool IsSetSubmitFeedResult() { return SubmitFeedResult != null; }
        public bool IsSetResponseMetadata() { return ResponseMetadata != null; }
    }

    public class SubmitFeedResult
    {
        public FeedSubmissionInfo FeedSubmissionInfo { get; set; }
        public bool IsSetFeedSubmissionInfo() { return FeedSubmissionInfo != null; }
    }

    /// <summary>
    /// フィード送信情報
    /// </summary>
    public class FeedSubmissionInfo
    {
        public string FeedSubmissionId { get; set; }
        public string FeedType { get; set; }
        public string SubmittedDate { get; set; }
        public string FeedProcessingStatus { get; set; }
        public DateTime StartedProcessingDate { get; set; }
        public DateTime CompletedProcessingDate { get; set; }
        public bool IsSetFeedSubmissionId() { return FeedSubmissionId != null; }
        public bool IsSetFeedType() { return FeedType != null; }
        public bool IsSetSubmittedDate() { return SubmittedDate != null; }
        public bool IsSetFeedProcessingStatus() { return FeedProcessingStatus != null; }
        public bool IsSetStartedProcessingDate() { return StartedProcessingDate != DateTime.MinValue; }
        public bool IsSetCompletedProcessingDate() { return CompletedProcessingDate != DateTime.MinValue; }
    }

    public class ResponseMetadata
    {
        public string RequestId { get; set; }
        public bool IsSetRequestId() { return RequestId != null; }
    }

    public class ResponseHeaderMetadata
    {
        public string RequestId { get; set; }
        public string ResponseContext { get; set; }
        public string Timestamp { get; set; }
    }
}

namespace MarketplaceWebService.Model.ReportInfoLib
{
    /// <summary>
    /// 名前空間の受け皿（using されるだけ）
    /// </summary>
    public class ReportInfo
    {
    }
}

namespace MarketplaceWebService.Model.ReportRequestInfoLib
{
    /// <summary>
    /// 名前空間の受け皿（using されるだけ）
    /// </summary>
    public class ReportRequestInfo
    {
    }
}
