/*
 * Wraps the Amazon MWS Orders client in static helpers that build a request, create a client from
 * the credentials the caller passes, send the request and hand back the response. Failure is
 * reported only through the out msg string, where empty means success. ConnectCheck reuses the
 * status-filtered GetOrders with a page size of one to test the credentials. The two GetOrders
 * overloads list orders by status within a time window or fetch orders by id, and GetOrderDetail
 * fetches the line items of one order. Each call builds its own client and shares no state, and
 * when the service call throws, callers get the freshly constructed empty response rather than
 * null.
 */
using System;
using System.Collections.Generic;

using MarketplaceWebServiceOrders;
using MarketplaceWebServiceOrders.Model;

namespace ECAddin.Amazon.Control
{
    /// <summary>
    /// Amazon注文制御
    /// </summary>
    public static class 注文制御
    {
        /// <summary>
        /// Returns true exactly when the list-orders call leaves msg empty. The response itself is
        /// discarded, so this only shows whether the seller id, marketplace id, keys and URL are
        /// accepted, and the service's error text reaches the caller through msg unchanged.
        /// </summary>
        public static bool ConnectCheck(
            string SellerId,
            string MarketPlaceIDKey,
            string AWSAccessKeyId,
            string SecretKey,
            string ServiceURL,
            out string msg)
        {
            bool ret = true;
            msg = "";

            // Codes 1 through 7 cover every status the switch in GetOrders maps, so the probe is
            // not narrowed to a subset of order states.
            System.Collections.Generic.List<int> alTargetOrderStatus = new System.Collections.Generic.List<int>();
            alTargetOrderStatus.Add(1);
            alTargetOrderStatus.Add(2);
            alTargetOrderStatus.Add(3);
            alTargetOrderStatus.Add(4);
            alTargetOrderStatus.Add(5);
            alTargetOrderStatus.Add(6);
            alTargetOrderStatus.Add(7);

            // A page size of 1 keeps the probe's response small. For example, if the client throws
            // with any message, that message lands in msg and the method returns false. Because an
            // empty exception message is replaced with fallback text, a failed probe cannot look
            // like success.
            GetOrders(SellerId, MarketPlaceIDKey, AWSAccessKeyId, SecretKey, ServiceURL, 1, alTargetOrderStatus, out msg);
            if (msg != "")
            {
                ret = false;
            }

            return ret;
        }


        /// <summary>
        /// （注文一覧の取得）指定した注文ステータスの注文一覧を取得する
        /// </summary>
        public static MarketplaceWebServiceOrders.Model.ListOrdersResponse GetOrders(
            string SellerId,
            string MarketPlaceIDKey,
            string AWSAccessKeyId,
            string SecretKey,
            string ServiceURL,
            decimal MaxResultsPerPage,
            List<int> TargetOrderStatus,
            out string msg)
        {
            // Lists orders by status for a single marketplace. It builds the request from the
            // arguments, sends it through a client created for this call, and returns whatever
            // ListOrders produced. It does not follow further pages, so at most one page of
            // results comes back.
            bool ret = true;
            msg = "";

            // Starts as an empty object so the caller never receives null. It is replaced only if
            // ListOrders returns normally.
            ListOrdersResponse Response = new ListOrdersResponse();

            try
            {
                MarketplaceWebServiceOrders.Model.ListOrdersRequest request = new MarketplaceWebServiceOrders.Model.ListOrdersRequest();
                //セラーID
                request.SellerId = SellerId;

                //注文情報取得（１日以内）
                request.LastUpdatedAfter = DateTime.Now.AddDays(-1);
                // Both bounds come from local DateTime.Now. For example, a call at 12:00 asks for
                // orders last updated between 12:00 the previous day and 11:50, so the most recent
                // ten minutes are left out.
                request.LastUpdatedBefore = DateTime.Now.AddMinutes(-10);

                // Each known code adds one status string to the request. Codes outside 1 to 7
                // match no case and are silently ignored, and a repeated code adds the same status
                // twice.
                foreach (int getdata in TargetOrderStatus)
                {
                    switch (getdata)
                    {
                        case 1:
                            request.OrderStatus.Add("PendingAvailability");
                            break;
                        case 2:
                            request.OrderStatus.Add("Pending");
                            break;
                        case 3:
                            request.OrderStatus.Add("Unshipped");
                            break;
                        case 4:
                            request.OrderStatus.Add("PartiallyShipped");
                            break;
                        case 5:
                            request.OrderStatus.Add("Shipped");
                            break;
                        case 6:
                            request.OrderStatus.Add("Canceled");
                            break;
                        case 7:
                            request.OrderStatus.Add("Unfulfillable");
                            break;

                    }
                }

                // Only the one marketplace id passed in is sent, wrapped in a new single-element
                // list.
                List<string> MarketplaceId = new List<string>();
                MarketplaceId.Add(MarketPlaceIDKey);
                request.MarketplaceId = MarketplaceId;

                // Values above 100 are clamped, so 250 becomes 100. Zero or negative values are
                // not adjusted and are sent as given.
                if (MaxResultsPerPage > 100)
                {
                    MaxResultsPerPage = 100;
                }
                request.MaxResultsPerPage = MaxResultsPerPage;

                try
                {
                    //ヘッダ情報設定
                    MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersConfig config =
                                    new MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersConfig();
                    // The endpoint comes from the caller here, unlike the id-based overload, which
                    // uses a fixed endpoint.
                    config.ServiceURL = ServiceURL;

                    //AmazonAPIの利用：マーケットプレイス注文サービスで提供するすべての機能を実装
                    MarketplaceWebServiceOrders.MarketplaceWebServiceOrders service =
                        new MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersClient(AWSAccessKeyId, SecretKey, "amazonoders", "1.0.0.0", config);

                    // The client is created from the access key and secret on every call. The
                    // application name and version strings are passed exactly as they appear.
                    Response = service.ListOrders(request);
                }
                catch (Exception ex)
                {
                    // Catches failures from creating the client or from ListOrders. An exception
                    // with an empty message gets fixed fallback text, so msg is non-empty whenever
                    // this path runs, which ConnectCheck depends on.
                    msg = ex.Message;

                    if (msg == "")
                    {
                        msg = "想定外のエラーが発生しました。正しくダウンロード出来ているか管理サイトと比較検証ください。";
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures while building the request, such as a null TargetOrderStatus
                // list making the foreach throw.
                ret = false;
                msg = ex.Message;
            }

            // Returned on success and on failure alike, so callers must test msg before trusting
            // the contents.
            return Response;
        }

        /// <summary>
        /// 注文の取得
        /// </summary>
        public static MarketplaceWebServiceOrders.Model.GetOrderResponse GetOrders(
            string SellerID,
            string AWSAccessKeyId,
            string SecretKey,
            List<string> AmazonOrderIds,
            out string msg)
        {
            // Fetches specific orders by Amazon order id. This overload takes no marketplace id or
            // endpoint argument and always targets the fixed endpoint set below. Each msg prefix
            // number shows the failing stage: 100 or 200 for the request, 888 while enumerating
            // orders, and 999 while reading the result.
            bool ret = true;

            GetOrderResponse Response = new GetOrderResponse();
            msg = "";

            //注文取得リクエスト
            MarketplaceWebServiceOrders.Model.GetOrderRequest request = new MarketplaceWebServiceOrders.Model.GetOrderRequest();
            {
                //セラーID
                request.SellerId = SellerID;

                //注文取得リクエスト設定
                request.AmazonOrderId = AmazonOrderIds;
            }

            //ヘッダ情報設定
            MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersConfig config =
                            new MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersConfig();
            // This endpoint is fixed in the code, so a ServiceURL configured for the other methods
            // does not apply to this overload.
            config.ServiceURL = "https://mws.amazonservices.jp/Orders/2013-09-01";

            //AmazonAPIの利用：マーケットプレイス注文サービスで提供するすべての機能を実装
            MarketplaceWebServiceOrders.MarketplaceWebServiceOrders service =
                new MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersClient(AWSAccessKeyId, SecretKey, "amazonoders", "1.0.0.0", config);

            // The config and client are created before this try, so an exception from constructing
            // them propagates to the caller instead of being reported in msg.
            try
            {
                //注文情報リクエスト送信
                Response = service.GetOrder(request);
            }
            catch (System.SystemException ex1)
            {
                // Exceptions deriving from SystemException get prefix 100, and any other exception
                // type falls to the next handler with prefix 200.
                ret = false;
                msg = "問合せエラー(100):" + ex1.Message;
            }
            catch (Exception ex2)
            {
                ret = false;
                msg = "問合せエラー(200):" + ex2.Message;
            }

            //データ情報取得
            try
            {
                // Reads the result only when the request succeeded. If GetOrderResult or its
                // Orders list is null, reading Count throws and the error is reported with prefix
                // 999.
                if (ret)
                {

                    // If the call returned no orders, the enumeration block is skipped and the
                    // response is returned as received.
                    int nOrder = Response.GetOrderResult.Orders.Count;
                    int nRow = 0;
                    if (nOrder > 0)
                    {
                        string sLogMessage = "";

                        try
                        {
                            foreach (MarketplaceWebServiceOrders.Model.Order order in Response.GetOrderResult.Orders)
                            {
                                nRow++;
                            }
                        }
                        catch (Exception ex)
                        {
                            // An error raised while enumerating the orders is recorded with prefix
                            // 888. The response is still returned afterwards.
                            ret = false;
                            msg = "問合せエラー(888):" + ex.Message;
                        }
                    }
                }
            }
            catch (Exception ex3)
            {
                ret = false;
                msg = "問合せエラー(999):" + ex3.Message;
            }


            // Returned in every case, including failure, when it is still the empty object created
            // at the start.
            return Response;
        }

        /// <summary>
        ///  注文情報取得（JAN、SKU等が必要）
        /// </summary>
        public static MarketplaceWebServiceOrders.Model.ListOrderItemsResponse GetOrderDetail(
            string SellerID,
            string MarketPlaceIDKey,
            string AWSAccessKeyId,
            string SecretKey,
            string ServiceURL,
            string AmazonOrderID,
            out string msg)
        {
            // Fetches the line items of one order. If anything in the try throws, msg describes
            // the failure and the caller gets either the empty initial object or whatever response
            // had already been assigned.
            MarketplaceWebServiceOrders.Model.ListOrderItemsResponse response = new ListOrderItemsResponse();
            msg = "";

            try
            {
                //注文商品取得
                MarketplaceWebServiceOrders.Model.ListOrderItemsRequest request = new MarketplaceWebServiceOrders.Model.ListOrderItemsRequest();
                //セラーID
                request.SellerId = SellerID;

                // Exactly one order id is sent, so listing the items of several orders needs one
                // call per order.
                request.AmazonOrderId = AmazonOrderID;

                //ヘッダ情報設定
                MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersConfig config =
                                new MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersConfig();
                config.ServiceURL = ServiceURL;

                //AmazonAPIの利用：マーケットプレイス注文サービスで提供するすべての機能を実装
                MarketplaceWebServiceOrders.MarketplaceWebServiceOrders service =
                    new MarketplaceWebServiceOrders.MarketplaceWebServiceOrdersClient(AWSAccessKeyId, SecretKey, "amazonoders", "1.0.0.0", config);

                response = service.ListOrderItems(request);

                // A null result skips the per-item pass. If OrderItems is null, reading Count
                // throws and the outer catch reports it in msg.
                if (response.ListOrderItemsResult != null)
                {
                    int nOrderItems = response.ListOrderItemsResult.OrderItems.Count;

                    //商品数
                    foreach (MarketplaceWebServiceOrders.Model.OrderItem orderItem in response.ListOrderItemsResult.OrderItems)
                    {
                        // Each field of the item is converted into a local string that starts
                        // empty, so a field that cannot be read stays as an empty string.
                        string AmazonOrderIdx = "";
                        string AmazonASINx = "";
                        string AmazonCODFeex = "";
                        string AmazonCODFeeDiscountx = "";
                        string AmazonConditionIdx = "";
                        string AmazonConditionNotex = "";
                        string AmazonConditionSubtypeIdx = "";
                        string AmazonGiftMessageTextx = "";
                        string AmazonGiftWrapLevelx = "";
                        string AmazonGiftWrapPricex = "";
                        string AmazonGiftWrapTaxx = "";
                        string AmazonInvoiceDatax = "";
                        string AmazonItemPricex = "";
                        string AmazonItemTaxx = "";
                        string AmazonOrderItemIdx = "";
                        string AmazonPromotionDiscountx = "";
                        string AmazonPromotionIdsx = "";
                        string AmazonQuantityOrderedx = "";
                        string AmazonQuantityShippedx = "";
                        string AmazonScheduledDeliveryEndDatex = "";
                        string AmazonScheduledDeliveryStartDatex = "";
                        string AmazonSellerSKUx = "";
                        string AmazonShippingDiscountx = "";
                        string AmazonShippingPricex = "";
                        string AmazonShippingTaxx = "";
                        string AmazonTitlex = "";

                        // Every conversion has its own empty catch. A null property, where calling
                        // ToString throws, therefore blanks only that one field, and the remaining
                        // fields of the same item are still read.
                        try
                        {
                            AmazonOrderIdx = AmazonOrderID;
                        }
                        catch { }
                        try
                        {
                            // From here on, each field is read from the current order item. The
                            // order id above comes from the method argument, not from the item.
                            AmazonASINx = orderItem.ASIN.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonCODFeex = orderItem.CODFee.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonCODFeeDiscountx = orderItem.CODFeeDiscount.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonConditionIdx = orderItem.ConditionId.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonConditionNotex = orderItem.ConditionNote.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonConditionSubtypeIdx = orderItem.ConditionSubtypeId.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonGiftMessageTextx = orderItem.GiftMessageText.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonGiftWrapLevelx = orderItem.GiftWrapLevel.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonGiftWrapPricex = orderItem.GiftWrapPrice.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonGiftWrapTaxx = orderItem.GiftWrapTax.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonInvoiceDatax = orderItem.InvoiceData.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonItemPricex = orderItem.ItemPrice.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonItemTaxx = orderItem.ItemTax.ToString();
                        }
                        catch { }

                        try
                        {
                            // The item id is read in the same guarded way, so an item without one
                            // still lets the following fields be read.
                            AmazonOrderItemIdx = orderItem.OrderItemId.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonPromotionDiscountx = orderItem.PromotionDiscount.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonPromotionIdsx = orderItem.PromotionIds.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonQuantityOrderedx = orderItem.QuantityOrdered.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonQuantityShippedx = orderItem.QuantityShipped.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonScheduledDeliveryEndDatex = orderItem.ScheduledDeliveryEndDate.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonScheduledDeliveryStartDatex = orderItem.ScheduledDeliveryStartDate.ToString();
                        }
                        catch { }
                        try
                        {
                            // The SKU is converted like the other fields, and a missing SKU leaves
                            // the string empty rather than stopping the loop.
                            AmazonSellerSKUx = orderItem.SellerSKU.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonShippingDiscountx = orderItem.ShippingDiscount.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonShippingPricex = orderItem.ShippingPrice.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonShippingTaxx = orderItem.ShippingTax.ToString();
                        }
                        catch { }
                        try
                        {
                            AmazonTitlex = orderItem.Title.ToString();
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = string.Format("ERROR\u3000：\u3000注文商品の一覧取得に失敗しました。SellerID[{0}]", SellerID)
                    + string.Format(" AmazonOrderID[{0}] ", AmazonOrderID) + ex.Message;
            }

            // Returned whether or not an error occurred, so callers must check msg before using
            // the items.
            return response;
        }

    }
}
