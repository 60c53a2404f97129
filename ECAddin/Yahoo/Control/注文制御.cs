/*
 * Calls the Yahoo Shopping order web service and turns its XML replies into model lists. 注文検索API
 * posts one orderList search and returns one 注文モデル per OrderInfo element. 注文詳細検索API posts one
 * orderInfo request for a single order and returns one OrderDetailModel per Item element. Both
 * send a Bearer token and, when the given PKCS#12 file exists, a client certificate. Both stream
 * the reply through an XmlTextReader that remembers the latest start tag and files each following
 * value under that tag's name. Neither throws: errors go into the out msg string, and models
 * parsed before the error are still returned.
 */
using ECAddin.DORDAVIO.Control;
using ECAddin.Yahoo.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace ECAddin.Yahoo.Control
{
    /// <summary>
    /// Static class with no fields, so it holds no state between calls. Each call creates its own
    /// request, response, reader, accumulators and result list, and nothing one call does is seen
    /// by another. The two methods are independent and may be called in either order. They differ
    /// in error reporting: the search method puts a numeric stage code before the message, and the
    /// detail method returns the bare exception message.
    /// </summary>
    public static class 注文制御
    {
        /// <summary>
        /// Posts one orderList search for sellerid and returns the orders in the reply. reccnt goes
        /// into the Result element and start into Start. ordertimefrom is sent as the OrderTimeFrom
        /// condition, and the sort key +order_time is fixed. One call sends exactly one request, so
        /// a caller that wants more than one page must call again with a different start. msg is
        /// empty on success. Otherwise it holds a numeric code and the exception message, and the
        /// code tells which stage failed. With the empty certificate defaults, no client
        /// certificate is attached.
        /// </summary>
        public static List<注文モデル> 注文検索API(string sellerid, string accesstoken, int start, int reccnt, string ordertimefrom, out string msg,string sPKCS12Path = "", string sPKCS12Password = "")
        {
            // msg is an out parameter, so it must be assigned before any return. Setting it to
            // empty first makes an empty msg mean that no catch block ran. Each catch block below
            // replaces it with a code and a message, and a later catch never runs after an earlier
            // one has handled the exception.
            msg = "";
            string postData = "";
            // The single result list for the whole reply. It is filled only at OrderInfo end tags
            // and is returned on every path, including after an error, so a caller may get some
            // orders together with a non-empty msg.
            List<注文モデル> modelList = new List<注文モデル>();
            // Becomes false only when the reply reports a TotalCount of exactly "0". The read loop
            // checks it after every node and breaks out, so an empty search result returns at once
            // with an empty list and an empty msg.
            bool bContinue = true;
            // The outer try covers building the body, creating the request, loading the
            // certificate, sending and getting the response. Its catches give codes 2000 and 1000.
            // Reading the reply is wrapped in a separate inner try with codes 4000 and 3000, so
            // the code tells whether the failure came before or during parsing.
            try
            {
                // {0} is the page size reccnt, {1} the start position, {2} the OrderTimeFrom value
                // and {3} the seller ID. The arguments are put into the XML as-is with no
                // escaping, so callers must pass values without markup characters such as < or &.
                // Field names the columns the service is asked to return. On the reply side, only
                // tags that have a case in the switch below are kept. Any other tag, requested or
                // not, is read and discarded.
                postData = string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?>
                        <Req>
                        <Search>
                        <Result>{0}</Result>
                        <Start>{1}</Start>
                        <Sort>+order_time</Sort>
                        <Condition>
                        <OrderTimeFrom>{2}</OrderTimeFrom>
                        </Condition>
                        <Field>OrderId,Version,OriginalOrderId,ParentOrderId,DeviceType,IsSeen,IsSplit,IsRoyalty,IsSeller,IsAffiliate,IsRatingB2s,OrderTime,ExistMultiReleaseDate,ReleaseDate,LastUpdateTime,Suspect,OrderStatus,StoreStatus,RoyaltyFixTime,PrintSlipFlag,PrintDeliveryFlag,PrintBillFlag,BuyerCommentsFlag,PayStatus,SettleStatus,PayType,PayMethod,PayMethodName,PayDate,SettleId,UseWallet,NeedBillSlip,NeedDetailedSlip,NeedReceipt,BillFirstName,BillFirstNameKana,BillLastName,BillLastNameKana,BillPrefecture,ShipStatus,ShipMethod,ShipRequestDate,ShipRequestTime,ShipNotes,ShipInvoiceNumber1,ShipInvoiceNumber2,ArriveType,ShipDate,NeedGiftWrap,NeedGiftWrapMessage,NeedGiftWrapPaper,ShipFirstName,ShipFirstNameKana,ShipLastName,ShipLastNameKana,ShipPrefecture,PayCharge,ShipCharge,GiftWrapCharge,Discount,UsePoint,TotalPrice,RefundTotalPrice,UsePointType,IsGetPointFixAll,SellerId,IsLogin,PayNo,PayNoIssueDate,SellerType,IsPayManagement,ExistMultiReleaseDate,ShipUrl,ShipMethodName,ArrivalDate,TotalMallCouponDiscount</Field>
                        </Search>
                        <SellerId>{3}</SellerId>
                        </Req>", reccnt.ToString(), start.ToString(), ordertimefrom, sellerid);

                // The host part comes from interfaceMgr.ApiHost.Base, called with the setting key
                // "Yahoo.URL" and the public host string as its second argument. The orderList
                // path is then appended by plain string concatenation, so the value Base returns
                // must be a bare scheme and host without a trailing path. WebRequest.Create throws
                // UriFormatException on a malformed result, and that is reported through the outer
                // 1000 catch.
                string uri = interfaceMgr.ApiHost.Base("Yahoo.URL", "https://circus.shopping.yahooapis.jp") + "/ShoppingWebService/V1/orderList";

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                // The access token is sent in the Authorization header with the Bearer scheme. If
                // the service answers with an HTTP error status, for example for a token it
                // rejects, GetResponse throws a WebException. That exception lands in the outer
                // 2000 catch, and no parsing is attempted.
                request.Headers.Add("Authorization", "Bearer " + accesstoken);

                //クライアント証明書指定
                if (File.Exists(sPKCS12Path))
                {
					//Yahooの場合【アクセストークン】発行時の事業権限GetOrderReadを選択すると、証明書は不要
                    X509Certificate2 clientCert = new X509Certificate2(FileStreamCtrl.ReadFileAsBytes(sPKCS12Path), sPKCS12Password, X509KeyStorageFlags.MachineKeySet);
                    // clientCert is built just above from the bytes returned by
                    // FileStreamCtrl.ReadFileAsBytes and the given password. MachineKeySet places
                    // the private key in the machine key store instead of the current user's
                    // profile, so loading does not depend on a user profile being loaded for the
                    // process. File.Exists returns false for an empty or missing path, so the
                    // default arguments skip this block. A wrong password makes the
                    // X509Certificate2 constructor throw, which ends up as a 1000 error.
                    request.ClientCertificates.Add(clientCert);
                }


                // The body bytes are produced once here. ContentLength is set from this array's
                // length, and the same array is written below, so the declared length and the
                // bytes sent always match.
                byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(postData);

                // Method, ContentType and ContentLength must all be set before GetRequestStream is
                // called. HttpWebRequest rejects changes to these properties once the request
                // stream has been opened, so this order cannot be swapped with the write below.
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
                request.ContentLength = byteArray.Length;

                // The whole array is written and the stream is closed before GetResponse. Closing
                // finishes the upload of the body. If fewer bytes than ContentLength were written,
                // HttpWebRequest would refuse to complete the request.
                Stream dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                // Sends the request and blocks until the reply headers arrive. A 4xx or 5xx status
                // surfaces here as a WebException rather than as a response object, so res is only
                // assigned for successful statuses.
                HttpWebResponse res = (HttpWebResponse)request.GetResponse();

                // Streamから取得する
                XmlTextReader xr = new XmlTextReader(res.GetResponseStream());
                // A null resolver stops the reader from fetching any external DTD or entity that
                // the reply refers to. Parsing then uses only the bytes of the response stream.
                xr.XmlResolver = null;

                // Name of the most recent start tag. Text nodes are filed under it. It is reset to
                // empty at every end tag, so text that appears after a closing tag is not stored
                // into the field that just closed.
                string currentTag = "";
                //適時取得データ
                try
                {
                    // Created before the loop so that model is never null, even if field text
                    // arrives before the first OrderInfo start tag. Values read at that point land
                    // on this placeholder. The placeholder reaches the list only if an OrderInfo
                    // end tag follows before another OrderInfo start tag replaces it.
                    注文モデル model = new 注文モデル();

                    // Read advances one node per pass, and the switch reacts only to start tags,
                    // text nodes and end tags. Comments, whitespace nodes and CDATA sections pass
                    // through unused. So in this method, a value that the reply wraps in CDATA is
                    // not stored on the model.
                    while (xr.Read())
                    {
                        switch (xr.NodeType)
                        {
                            //要素の始まり（エレメント）
                            case XmlNodeType.Element:
                                // Each OrderInfo start tag begins a new model. The previous order
                                // was already added at its own end tag, so the next order's fields
                                // cannot overwrite it.
                                if (xr.Name == "OrderInfo")
                                {
                                    model = new 注文モデル();
                                }
                                // Set for every element, including container elements whose names
                                // have no case below. Text inside those containers is therefore
                                // ignored. Routing uses only the bare tag name, not the parent
                                // element, so a tag name that occurs at several depths is always
                                // filed into the same field.
                                currentTag = xr.Name;
                                break;
                            //要素設定値
                            case XmlNodeType.Text:
                                // The raw text of the node, not trimmed or converted. Every field
                                // of 注文モデル receives its value as a string, exactly as it appears
                                // in the reply.
                                string value = xr.Value;
                                switch (currentTag)
                                {
                                    case "TotalCount"://指定した条件で検索した件数が格納される。
                                        // Only the exact string "0" stops parsing. Any other
                                        // count, including an empty or padded value, lets the loop
                                        // continue and collect OrderInfo elements as they come.
                                        if (value == "0")
                                        {
                                            bContinue = false;
                                        }
                                        break;
                                    // From here on, each case copies the text into the model
                                    // property of the same name, one tag to one property. If a tag
                                    // appears more than once inside one OrderInfo, the last text
                                    // node wins, because every assignment overwrites the previous
                                    // value.
                                    case "OrderId":
                                        model.OrderId = value;
                                        break;
                                    case "Version":
                                        model.Version = value;
                                        break;
                                    case "OriginalOrderId":
                                        model.OriginalOrderId = value;
                                        break;
                                    case "ParentOrderId":
                                        model.ParentOrderId = value;
                                        break;
                                    case "DeviceType":
                                        model.DeviceType = value;
                                        break;
                                    case "IsSeen":
                                        model.IsSeen = value;
                                        break;
                                    case "IsSplit":
                                        model.IsSplit = value;
                                        break;
                                    case "IsRoyalty":
                                        model.IsRoyalty = value;
                                        break;
                                    case "IsSeller":
                                        model.IsSeller = value;
                                        break;
                                    case "IsAffiliate":
                                        model.IsAffiliate = value;
                                        break;
                                    case "IsRatingB2s":
                                        model.IsRatingB2s = value;
                                        break;
                                    case "OrderTime":
                                        model.OrderTime = value;
                                        break;
                                    case "ExistMultiReleaseDate":
                                        model.ExistMultiReleaseDate = value;
                                        break;
                                    case "ReleaseDate":
                                        model.ReleaseDate = value;
                                        break;
                                    case "LastUpdateTime":
                                        model.LastUpdateTime = value;
                                        break;
                                    case "Suspect":
                                        model.Suspect = value;
                                        break;
                                    case "OrderStatus":
                                        model.OrderStatus = value;
                                        break;
                                    case "StoreStatus":
                                        model.StoreStatus = value;
                                        break;
                                    case "RoyaltyFixTime":
                                        model.RoyaltyFixTime = value;
                                        break;
                                    case "PrintSlipFlag":
                                        model.PrintSlipFlag = value;
                                        break;
                                    case "PrintDeliveryFlag":
                                        model.PrintDeliveryFlag = value;
                                        break;
                                    case "PrintBillFlag":
                                        model.PrintBillFlag = value;
                                        break;
                                    case "BuyerCommentsFlag":
                                        model.BuyerCommentsFlag = value;
                                        break;
                                    case "PayStatus":
                                        model.PayStatus = value;
                                        break;
                                    case "SettleStatus":
                                        model.SettleStatus = value;
                                        break;
                                    case "PayType":
                                        model.PayType = value;
                                        break;
                                    case "PayMethod":
                                        model.PayMethod = value;
                                        break;
                                    case "PayMethodName":
                                        model.PayMethodName = value;
                                        break;
                                    case "PayDate":
                                        model.PayDate = value;
                                        break;
                                    case "SettleId":
                                        model.SettleId = value;
                                        break;
                                    case "UseWallet":
                                        model.UseWallet = value;
                                        break;
                                    case "NeedBillSlip":
                                        model.NeedBillSlip = value;
                                        break;
                                    case "NeedDetailedSlip":
                                        model.NeedDetailedSlip = value;
                                        break;
                                    case "NeedReceipt":
                                        model.NeedReceipt = value;
                                        break;
                                    case "BillFirstName":
                                        model.BillFirstName = value;
                                        break;
                                    case "BillFirstNameKana":
                                        model.BillFirstNameKana = value;
                                        break;
                                    case "BillLastName":
                                        model.BillLastName = value;
                                        break;
                                    case "BillLastNameKana":
                                        model.BillLastNameKana = value;
                                        break;
                                    case "BillPrefecture":
                                        model.BillPrefecture = value;
                                        break;
                                    case "ShipStatus":
                                        model.ShipStatus = value;
                                        break;
                                    case "ShipMethod":
                                        model.ShipMethod = value;
                                        break;
                                    case "ShipRequestDate":
                                        model.ShipRequestDate = value;
                                        break;
                                    case "ShipRequestTime":
                                        model.ShipRequestTime = value;
                                        break;
                                    case "ShipNotes":
                                        model.ShipNotes = value;
                                        break;
                                    // ShipCompanyCode, ReceiveShopCode and
                                    // ShipInvoiceNumberEmptyReason are not in the Field list sent
                                    // above. These three cases only fill the model if the reply
                                    // contains the tags anyway. Otherwise the properties keep
                                    // whatever value a new 注文モデル starts with.
                                    case "ShipCompanyCode":
                                        model.ShipCompanyCode = value;
                                        break;
                                    case "ReceiveShopCode":
                                        model.ReceiveShopCode = value;
                                        break;
                                    case "ShipInvoiceNumber1":
                                        model.ShipInvoiceNumber1 = value;
                                        break;
                                    case "ShipInvoiceNumber2":
                                        model.ShipInvoiceNumber2 = value;
                                        break;
                                    case "ShipInvoiceNumberEmptyReason":
                                        model.ShipInvoiceNumberEmptyReason = value;
                                        break;
                                    case "ArriveType":
                                        model.ArriveType = value;
                                        break;
                                    case "ShipDate":
                                        model.ShipDate = value;
                                        break;
                                    case "NeedGiftWrap":
                                        model.NeedGiftWrap = value;
                                        break;
                                    case "NeedGiftWrapMessage":
                                        model.NeedGiftWrapMessage = value;
                                        break;
                                    case "NeedGiftWrapPaper":
                                        model.NeedGiftWrapPaper = value;
                                        break;
                                    case "ShipFirstName":
                                        model.ShipFirstName = value;
                                        break;
                                    case "ShipFirstNameKana":
                                        model.ShipFirstNameKana = value;
                                        break;
                                    case "ShipLastName":
                                        model.ShipLastName = value;
                                        break;
                                    case "ShipLastNameKana":
                                        model.ShipLastNameKana = value;
                                        break;
                                    case "ShipPrefecture":
                                        model.ShipPrefecture = value;
                                        break;
                                    // PayCharge, ShipCharge, GiftWrapCharge, Discount, UsePoint,
                                    // TotalPrice and RefundTotalPrice stay strings. Nothing here
                                    // parses them as numbers, so a non-numeric value passes
                                    // through unchanged to whatever later reads the model.
                                    case "PayCharge":
                                        model.PayCharge = value;
                                        break;
                                    case "ShipCharge":
                                        model.ShipCharge = value;
                                        break;
                                    case "GiftWrapCharge":
                                        model.GiftWrapCharge = value;
                                        break;
                                    case "Discount":
                                        model.Discount = value;
                                        break;
                                    case "UsePoint":
                                        model.UsePoint = value;
                                        break;
                                    case "TotalPrice":
                                        model.TotalPrice = value;
                                        break;
                                    case "RefundTotalPrice":
                                        model.RefundTotalPrice = value;
                                        break;
                                    case "IsGetPointFixAll":
                                        model.IsGetPointFixAll = value;
                                        break;
                                    // Any SellerId text in the reply is assigned to the current
                                    // model, wherever the element sits, because routing looks only
                                    // at the tag name. A SellerId that appears outside an
                                    // OrderInfo therefore lands on the model that is current at
                                    // that moment.
                                    case "SellerId":
                                        model.SellerId = value;
                                        break;
                                    case "IsLogin":
                                        model.IsLogin = value;
                                        break;
                                    case "PayNo":
                                        model.PayNo = value;
                                        break;
                                    case "PayNoIssueDate":
                                        model.PayNoIssueDate = value;
                                        break;
                                    case "SellerType":
                                        model.SellerType = value;
                                        break;
                                    case "IsPayManagement":
                                        model.IsPayManagement = value;
                                        break;
                                    case "ShipUrl":
                                        model.ShipUrl = value;
                                        break;
                                    case "ShipMethodName":
                                        model.ShipMethodName = value;
                                        break;
                                    case "ArrivalDate":
                                        model.ArrivalDate = value;
                                        break;
                                    case "TotalMallCouponDiscount"://モール共通クーポン利用額
                                        model.TotalMallCouponDiscount = value;
                                        break;
                                    // IsReadOnly, IsApplePay and the two IsFirstClassDrug flags
                                    // are also absent from the Field request. Like the shipping
                                    // codes above, they are filled only when the reply includes
                                    // them.
                                    case "IsReadOnly":
                                        model.IsReadOnly = value;
                                        break;
                                    case "IsApplePay":
                                        model.IsApplePay = value;
                                        break;
                                    case "IsFirstClassDrugIncludes":
                                        model.IsFirstClassDrugIncludes = value;
                                        break;
                                    case "IsFirstClassDrugAgreement":
                                        model.IsFirstClassDrugAgreement = value;
                                        break;
                                }
                                break;
                            //要素の終わり
                            case XmlNodeType.EndElement:
                                // An order is added when its OrderInfo element closes, after all
                                // of its fields have been read. Contains compares using 注文モデル's
                                // equality. A model that compares equal to one already in the list
                                // is skipped, and the first occurrence is kept.
                                if (xr.Name == "OrderInfo")
                                {
                                    if (!modelList.Contains(model))
                                    {
                                        modelList.Add(model);
                                    }
                                }
                                // Reset after every closing tag, not only after OrderInfo. Text
                                // nodes that follow an end tag are therefore not attributed to the
                                // element that just closed.
                                currentTag = "";
                                break;
                        }
                        // Checked after each node is handled, so the TotalCount stop takes effect
                        // on the very node that set it. No other path in this method clears
                        // bContinue.
                        if (!bContinue)
                        {
                            break;
                        }
                    }
                }
                catch (WebException ex)
                {
                    //レスポンスがErrorの場合
                    msg = "4000:" + ex.Message;
                }
                catch (Exception ex)
                {
                    // Any other error while reading, for example malformed XML or a reader
                    // exception, sets code 3000. A WebException raised while reading the response
                    // stream is reported as 4000 by the catch just above. In both cases the orders
                    // completed before the error stay in modelList and are returned.
                    msg = "3000:" + ex.Message;
                }
                // Reached after both successful and failed parsing, because the inner catches
                // swallow every exception. Closing the response releases the connection. This line
                // is skipped only when an exception leaves the outer try before parsing starts,
                // and in that case no response was obtained.
                res.Close();
            }
            catch (WebException ex)
            {
                // Code 2000 marks a WebException while sending the request or waiting for the
                // response. Examples are a refused connection, a TLS or client-certificate
                // handshake failure, a timeout, or an HTTP error status returned by the service.
                msg = "2000:" + ex.Message;
            }
            catch (Exception ex)
            {
                // Code 1000 marks any other failure before parsing. Examples are a malformed URI,
                // a certificate file that cannot be loaded, or a wrong certificate password.
                msg = "1000:" + ex.Message;
            }
            // Returned on every path. An empty list can mean no matching orders, a TotalCount of
            // 0, or a failure, so callers must check msg to tell these apart.
            return modelList;
        }
        /// <summary>
        /// Posts one orderInfo request for orderid and returns one OrderDetailModel per Item
        /// element in the reply. Each model carries the order-level fields together with that
        /// item's own fields. A Status other than OK stops parsing without setting msg. Any
        /// exception sets msg to the bare exception message, with no numeric stage code. The models
        /// built before the stop or the exception are still returned.
        /// </summary>
        public static List<OrderDetailModel> 注文詳細検索API(string sellerid, string accesstoken, string orderid, out string msg, string sPKCS12Path = "", string sPKCS12Password = "")
        {
            // Filled at each Item end tag. The Detail end tag later goes back over these models
            // and updates their totals, so entries can change after they are added.
            List<OrderDetailModel> modelList = new List<OrderDetailModel>();
            string postData = "";
            msg = "";
            // Declared outside the try so the finally block can close it on every path. It stays
            // null if anything fails before GetResponse returns, and the finally block checks for
            // that.
            HttpWebResponse res = null;
            try
            {
                // Columns requested for the single order. The list mixes order-level, payment,
                // card, billing, shipping, total and per-item names. UseCouponNo is not in it
                // because it is derived below from UseCouponData. IsWelcomeGiftIncludes is not
                // requested either and is kept only if the reply carries it.
                string fields = "OrderId,Version,ParentOrderId,ChildOrderId,DeviceType,MobileCarrierName,IsSeen,IsSplit,CancelReason,CancelReasonDetail,IsRoyalty,IsRoyaltyFix,IsSeller,IsAffiliate,IsRatingB2s,NeedSnl,OrderTime,LastUpdateTime,Suspect,SuspectMessage,OrderStatus,StoreStatus,RoyaltyFixTime,SendConfirmTime,SendPayTime,PrintSlipTime,PrintDeliveryTime,PrintBillTime,BuyerComments,SellerComments,Notes,OperationUser,Referer,EntryPoint,Clink,HistoryId,UsageId,UseCouponData,TotalCouponDiscount,ShippingCouponFlg,ShippingCouponDiscount,CampaignPoints,IsMultiShip,MultiShipId,IsReadOnly,IsFirstClassDrugIncludes,IsFirstClassDrugAgreement,PayStatus,SettleStatus,PayType,PayKind,PayMethod,PayMethodName,SellerHandlingCharge,PayActionTime,PayDate,PayNotes,SettleId,CardBrand,CardNumber,CardNumberLast4,CardExpireYear,CardExpireMonth,CardPayType,CardHolderName,CardPayCount,CardBirthDay,UseYahooCard,UseWallet,NeedBillSlip,NeedDetailedSlip,NeedReceipt,AgeConfirmField,AgeConfirmValue,AgeConfirmCheck,BillAddressFrom,BillFirstName,BillFirstNameKana,BillLastName,BillLastNameKana,BillZipCode,BillPrefecture,BillPrefectureKana,BillCity,BillCityKana,BillAddress1,BillAddress1Kana,BillAddress2,BillAddress2Kana,BillPhoneNumber,BillEmgPhoneNumber,BillMailAddress,BillSection1Field,BillSection1Value,BillSection2Field,BillSection2Value,PayNo,PayNoIssueDate,ConfirmNumber,PaymentTerm,IsApplePay,ShipStatus,ShipMethod,ShipMethodName,ShipRequestDate,ShipRequestTime,ShipNotes,ShipCompanyCode,ReceiveShopCode,ShipInvoiceNumber1,ShipInvoiceNumber2,ShipInvoiceNumberEmptyReason,ShipUrl,ArriveType,ShipDate,ArrivalDate,NeedGiftWrap,GiftWrapType,GiftWrapMessage,NeedGiftWrapPaper,GiftWrapPaperType,GiftWrapName,Option1Field,Option1Type,Option1Value,Option2Field,Option2Type,Option2Value,ShipFirstName,ShipFirstNameKana,ShipLastName,ShipLastNameKana,ShipZipCode,ShipPrefecture,ShipPrefectureKana,ShipCity,ShipCityKana,ShipAddress1,ShipAddress1Kana,ShipAddress2,ShipAddress2Kana,ShipPhoneNumber,ShipEmgPhoneNumber,ShipSection1Field,ShipSection1Value,ShipSection2Field,ShipSection2Value,PayCharge,ShipCharge,GiftWrapCharge,Discount,Adjustments,SettleAmount,UsePoint,TotalPrice,SettlePayAmount,IsGetPointFixAll,TotalMallCouponDiscount,LineId,ItemId,Title,SubCode,SubCodeOption,ItemOption,Inscription,IsUsed,ImageId,IsTaxable,ItemTaxRatio,Jan,ProductId,CategoryId,AffiliateRatio,UnitPrice,Quantity,PointAvailQuantity,ReleaseDate,PointFspCode,PointRatioY,PointRatioSeller,UnitGetPoint,IsGetPointFix,GetPointFixDate,CouponData,CouponDiscount,CouponUseNum,OriginalPrice,OriginalNum,LeadTimeText,LeadTimeStart,LeadTimeEnd,PriceType,SellerId,IsLogin,FspLicenseCode,FspLicenseName,GuestAuthId";

                // {0} is the order ID, {1} the field list and {2} the seller ID, all inserted
                // without XML escaping. Each request names exactly one order, so getting details
                // for several orders takes one call per order.
                postData = string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?>
                        <Req>
                        <Target>
                        <OrderId>{0}</OrderId>
                        <Field>{1}</Field>
                        </Target>
                        <SellerId>{2}</SellerId>
                        </Req>", orderid, fields, sellerid);

                // Same host lookup as 注文検索API, with the orderInfo path appended instead of
                // orderList.
                string uri = interfaceMgr.ApiHost.Base("Yahoo.URL", "https://circus.shopping.yahooapis.jp") + "/ShoppingWebService/V1/orderInfo";

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                // Authentication is the same as in the search method: a Bearer token, plus a
                // client certificate when the PKCS#12 file exists.
                request.Headers.Add("Authorization", "Bearer " + accesstoken);

                //クライアント証明書指定
                if (File.Exists(sPKCS12Path))
                {
                    // As in the search method, the default empty path fails File.Exists and no
                    // certificate is attached. A load failure throws here and is reported through
                    // msg by the single catch at the end.
                    X509Certificate2 clientCert = new X509Certificate2(FileStreamCtrl.ReadFileAsBytes(sPKCS12Path), sPKCS12Password, X509KeyStorageFlags.MachineKeySet);

                    request.ClientCertificates.Add(clientCert);
                }


                // The body bytes are produced once, and ContentLength below is taken from the same
                // array that is written to the request stream.
                byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(postData);

                // These properties are set before GetRequestStream because HttpWebRequest rejects
                // such changes once the stream is open.
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
                request.ContentLength = byteArray.Length;

                // The body must be fully written and the stream closed before GetResponse is
                // called, or the request cannot complete.
                Stream dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                // Assigned to the variable declared outside the try, so the finally block closes
                // the response even when parsing throws.
                res = (HttpWebResponse)request.GetResponse();

                // Streamから取得する
                XmlTextReader xr = new XmlTextReader(res.GetResponseStream());
                // External DTDs and entities in the reply are not fetched, so only the response
                // bytes are parsed.
                xr.XmlResolver = null;

                // Latest start tag name. It routes both CDATA and Text values, and it is cleared
                // at every end tag.
                string currentTag = "";
                // Cleared only when the Status text is something other than OK. The loop then
                // stops after the current node.
                bool bContinue = true;
                // The v_ locals hold the latest value read for each tag. Those that are never
                // reset, such as the order header fields declared here, keep their value for every
                // later Item. So every line item of the order gets the same header values, namely
                // whatever had been read by the time that Item closed.
                string v_OrderId = "";
                string v_version = "";
                string v_ParentOrderId = "";
                string v_ChildOrderId = "";
                string v_DeviceType = "";
                string v_MobileCarrierName = "";
                string v_IsSeen = "";
                string v_IsSplit = "";
                string v_CancelReason = "";
                string v_CancelReasonDetail = "";
                string v_IsRoyalty = "";
                string v_IsRoyaltyFix = "";
                string v_IsSeller = "";
                string v_IsAffiliate = "";
                string v_IsRatingB2s = "";
                string v_NeedSnl = "";
                string v_OrderTime = "";
                string v_LastUpdateTime = "";
                string v_Suspect = "";
                string v_SuspectMessage = "";
                string v_OrderStatus = "";
                string v_StoreStatus = "";
                string v_RoyaltyFixTime = "";
                string v_SendConfirmTime = "";
                string v_SendPayTime = "";
                string v_PrintSlipTime = "";
                string v_PrintDeliveryTime = "";
                string v_PrintBillTime = "";
                string v_BuyerComments = "";
                string v_SellerComments = "";
                string v_Notes = "";
                string v_OperationUser = "";
                string v_Referer = "";
                string v_EntryPoint = "";
                string v_Clink = "";
                string v_HistoryId = "";
                string v_UsageId = "";
                // Not a reply tag. It is filled only in the CDATA branch, where the coupon numbers
                // are derived from UseCouponData, and it is copied to the model's UseCouponNo at
                // every Item end.
                string v_UseCouponNo = "";
                string v_UseCouponData = "";
                string v_TotalCouponDiscount = "";
                string v_ShippingCouponFlg = "";
                string v_ShippingCouponDiscount = "";
                string v_CampaignPoints = "";
                string v_IsMultiShip = "";
                string v_MultiShipId = "";
                string v_IsReadOnly = "";
                string v_IsFirstClassDrugIncludes = "";
                string v_IsFirstClassDrugAgreement = "";
                string v_IsWelcomeGiftIncludes = "";
                // Payment, settlement and card fields. Like the header fields, they are never
                // reset, so each line item carries the same values.
                string v_PayStatus = "";
                string v_SettleStatus = "";
                string v_PayType = "";
                string v_PayKind = "";
                string v_PayMethod = "";
                string v_PayMethodName = "";
                string v_SellerHandlingCharge = "";
                string v_PayActionTime = "";
                string v_PayDate = "";
                string v_PayNotes = "";
                string v_SettleId = "";
                string v_CardBrand = "";
                string v_CardNumber = "";
                string v_CardNumberLast4 = "";
                string v_CardExpireYear = "";
                string v_CardExpireMonth = "";
                string v_CardPayType = "";
                string v_CardHolderName = "";
                string v_CardPayCount = "";
                string v_CardBirthDay = "";
                string v_UseYahooCard = "";
                string v_UseWallet = "";
                string v_NeedBillSlip = "";
                string v_NeedDetailedSlip = "";
                string v_NeedReceipt = "";
                string v_AgeConfirmField = "";
                string v_AgeConfirmValue = "";
                string v_AgeConfirmCheck = "";
                // Billing address fields are order-level and never reset. Each Item snapshot
                // copies their current values.
                string v_BillAddressFrom = "";
                string v_BillFirstName = "";
                string v_BillFirstNameKana = "";
                string v_BillLastName = "";
                string v_BillLastNameKana = "";
                string v_BillZipCode = "";
                string v_BillPrefecture = "";
                string v_BillPrefectureKana = "";
                string v_BillCity = "";
                string v_BillCityKana = "";
                string v_BillAddress1 = "";
                string v_BillAddress1Kana = "";
                string v_BillAddress2 = "";
                string v_BillAddress2Kana = "";
                string v_BillPhoneNumber = "";
                string v_BillEmgPhoneNumber = "";
                string v_BillMailAddress = "";
                string v_BillSection1Field = "";
                string v_BillSection1Value = "";
                string v_BillSection2Field = "";
                string v_BillSection2Value = "";
                string v_PayNo = "";
                string v_PayNoIssueDate = "";
                string v_ConfirmNumber = "";
                string v_PaymentTerm = "";
                string v_IsApplePay = "";
                // Shipping fields are order-level as well. Every Item of the order receives the
                // same shipping values.
                string v_ShipStatus = "";
                string v_ShipMethod = "";
                string v_ShipMethodName = "";
                string v_ShipRequestDate = "";
                string v_ShipRequestTime = "";
                string v_ShipNotes = "";
                string v_ShipCompanyCode = "";
                string v_ReceiveShopCode = "";
                string v_ShipInvoiceNumber1 = "";
                string v_ShipInvoiceNumber2 = "";
                string v_ShipInvoiceNumberEmptyReason = "";
                string v_ShipUrl = "";
                string v_ArriveType = "";
                string v_ShipDate = "";
                string v_ArrivalDate = "";
                string v_NeedGiftWrap = "";
                string v_GiftWrapType = "";
                string v_GiftWrapMessage = "";
                string v_NeedGiftWrapPaper = "";
                string v_GiftWrapPaperType = "";
                string v_GiftWrapName = "";
                string v_Option1Field = "";
                string v_Option1Type = "";
                string v_Option1Value = "";
                string v_Option2Field = "";
                string v_Option2Type = "";
                string v_Option2Value = "";
                string v_ShipFirstName = "";
                string v_ShipFirstNameKana = "";
                string v_ShipLastName = "";
                string v_ShipLastNameKana = "";
                string v_ShipZipCode = "";
                string v_ShipPrefecture = "";
                string v_ShipPrefectureKana = "";
                string v_ShipCity = "";
                string v_ShipCityKana = "";
                string v_ShipAddress1 = "";
                string v_ShipAddress1Kana = "";
                string v_ShipAddress2 = "";
                string v_ShipAddress2Kana = "";
                string v_ShipPhoneNumber = "";
                string v_ShipEmgPhoneNumber = "";
                string v_ShipSection1Field = "";
                string v_ShipSection1Value = "";
                string v_ShipSection2Field = "";
                string v_ShipSection2Value = "";
                // Order totals. They are copied into each Item snapshot and then overwritten on
                // those models at the Detail end tag. After that copy they are cleared to empty.
                string v_PayCharge = "";
                string v_ShipCharge = "";
                string v_GiftWrapCharge = "";
                string v_Discount = "";
                string v_Adjustments = "";
                string v_SettleAmount = "";
                string v_UsePoint = "";
                string v_TotalPrice = "";
                string v_SettlePayAmount = "";
                string v_IsGetPointFixAll = "";
                string v_TotalMallCouponDiscount = "";
                // LineId is copied at every Item end but is not part of the per-item reset. A
                // later Item gets a new LineId only if its own LineId tag overwrites this value.
                string v_LineId = "";
                // Per-item fields from here through v_GuestAuthId are cleared after every Item
                // end. An Item that lacks a tag therefore gets an empty value rather than the
                // previous line's value.
                string v_ItemId = "";
                string v_Title = "";
                string v_SubCode = "";
                string v_SubCodeOption = "";
                string v_ItemOption = "";
                // Options collected for the current Item, in arrival order. The list is turned
                // into a single string and emptied at each Item end, so options never carry over
                // to the next line.
                List<ItemOptionModel> itemOptionList = new List<ItemOptionModel>();
                // Parts of the ItemOption being read. They are stored only while bItemOpFlg is
                // set, and at the ItemOption end they are either turned into an ItemOptionModel or
                // discarded if all four are empty.
                string v_ItemOption_Index = "";
                string v_ItemOption_Name = "";
                string v_ItemOption_value = "";
                string v_ItemOption_price = "";
                // True between an ItemOption start tag and its end tag. It guards the generic tag
                // names Index, Name, Value and Price, so that those tags elsewhere in the reply
                // are ignored.
                bool bItemOpFlg = false;
                string v_Inscription = "";
                string v_IsUsed = "";
                string v_ImageId = "";
                string v_IsTaxable = "";
                string v_ItemTaxRatio = "";
                string v_Jan = "";
                string v_ProductId = "";
                string v_CategoryId = "";
                string v_AffiliateRatio = "";
                string v_UnitPrice = "";
                string v_Quantity = "";
                string v_PointAvailQuantity = "";
                string v_ReleaseDate = "";
                string v_PointFspCode = "";
                string v_PointRatioY = "";
                string v_PointRatioSeller = "";
                string v_UnitGetPoint = "";
                string v_IsGetPointFix = "";
                string v_GetPointFixDate = "";
                string v_CouponData = "";
                string v_CouponDiscount = "";
                string v_CouponUseNum = "";
                string v_OriginalPrice = "";
                string v_OriginalNum = "";
                string v_LeadTimeText = "";
                string v_LeadTimeStart = "";
                string v_LeadTimeEnd = "";
                string v_PriceType = "";
                string v_SellerId = "";
                string v_IsLogin = "";
                string v_FspLicenseCode = "";
                string v_FspLicenseName = "";
                string v_GuestAuthId = "";

                // Single pass over the reply. Start tags update currentTag and the option flag,
                // CDATA and Text nodes fill the locals, and end tags build item models, close
                // options and patch totals.
                while (xr.Read())
                {
                    switch (xr.NodeType)
                    {
                        //要素の始まり（エレメント）
                        case XmlNodeType.Element:
                            // Set for every element, container elements included. Their text, if
                            // any, has no case and is dropped.
                            currentTag = xr.Name;
                            // Opens option mode. From now until the ItemOption end tag, text for
                            // Index, Name, Value and Price is treated as part of the current
                            // option.
                            if (xr.Name == "ItemOption")
                            {
                                bItemOpFlg = true;
                            }
                            break;
                        // Both CDATA and Text nodes are handled because the reply may deliver a
                        // value either way. Both branches write to the same locals, so if a tag
                        // carries both kinds of node, the later node wins.
                        case XmlNodeType.CDATA:
                            string v1 = xr.Value;
                            switch (currentTag)
                            {
                                // The cases from here mirror the Text branch below tag for tag,
                                // with two exceptions. UseCouponData derives coupon numbers only
                                // here. Status is checked only in the Text branch.
                                case "OrderId":
                                    v_OrderId = v1;
                                    break;
                                case "Version":
                                    v_version= v1;
                                    break;
                                case "ParentOrderId":
                                    v_ParentOrderId = v1;
                                    break;
                                case "ChildOrderId":
                                    v_ChildOrderId = v1;
                                    break;
                                case "DeviceType":
                                    v_DeviceType = v1;
                                    break;
                                case "MobileCarrierName":
                                    v_MobileCarrierName = v1;
                                    break;
                                case "IsSeen":
                                    v_IsSeen = v1;
                                    break;
                                case "IsSplit":
                                    v_IsSplit = v1;
                                    break;
                                case "CancelReason":
                                    v_CancelReason = v1;
                                    break;
                                case "CancelReasonDetail":
                                    v_CancelReasonDetail = v1;
                                    break;
                                case "IsRoyalty":
                                    v_IsRoyalty = v1;
                                    break;
                                case "IsRoyaltyFix":
                                    v_IsRoyaltyFix = v1;
                                    break;
                                case "IsSeller":
                                    v_IsSeller = v1;
                                    break;
                                case "IsAffiliate":
                                    v_IsAffiliate = v1;
                                    break;
                                case "IsRatingB2s":
                                    v_IsRatingB2s = v1;
                                    break;
                                case "NeedSnl":
                                    v_NeedSnl = v1;
                                    break;
                                case "OrderTime":
                                    v_OrderTime = v1;
                                    break;
                                case "LastUpdateTime":
                                    v_LastUpdateTime = v1;
                                    break;
                                case "Suspect":
                                    v_Suspect = v1;
                                    break;
                                case "SuspectMessage":
                                    v_SuspectMessage = v1;
                                    break;
                                case "OrderStatus":
                                    v_OrderStatus = v1;
                                    break;
                                case "StoreStatus":
                                    v_StoreStatus = v1;
                                    break;
                                case "RoyaltyFixTime":
                                    v_RoyaltyFixTime = v1;
                                    break;
                                case "SendConfirmTime":
                                    v_SendConfirmTime = v1;
                                    break;
                                case "SendPayTime":
                                    v_SendPayTime = v1;
                                    break;
                                case "PrintSlipTime":
                                    v_PrintSlipTime = v1;
                                    break;
                                case "PrintDeliveryTime":
                                    v_PrintDeliveryTime = v1;
                                    break;
                                case "PrintBillTime":
                                    v_PrintBillTime = v1;
                                    break;
                                case "BuyerComments":
                                    v_BuyerComments = v1;
                                    break;
                                case "SellerComments":
                                    v_SellerComments = v1;
                                    break;
                                case "Notes":
                                    v_Notes = v1;
                                    break;
                                case "OperationUser":
                                    v_OperationUser = v1;
                                    break;
                                case "Referer":
                                    v_Referer = v1;
                                    break;
                                case "EntryPoint":
                                    v_EntryPoint = v1;
                                    break;
                                case "Clink":
                                    v_Clink = v1;
                                    break;
                                case "HistoryId":
                                    v_HistoryId = v1;
                                    break;
                                case "UsageId":
                                    v_UsageId = v1;
                                    break;
                                case "UseCouponData":
                                    // @"\B" and @"\A" are two-character literals, a backslash
                                    // followed by a letter, not regular expressions. The data is
                                    // split into coupon entries on \B, and each entry is split on
                                    // \A, keeping the first piece. Example: C1\A100\BC2\A200\B
                                    // gives the entries C1\A100, C2\A200 and an empty one. The
                                    // empty entry is skipped, leaving C1 and C2, so v_UseCouponNo
                                    // becomes "C1,C2".
                                    string couponno = "";
                                    List<string> cpnList = v1.Split(new[] { @"\B" }, StringSplitOptions.None).ToList();
                                    foreach (string cpn in cpnList)
                                    {
                                        // Empty entries, such as those from a leading, trailing or
                                        // doubled \B, are skipped. An entry with no \A is kept
                                        // whole, because Split then returns the entry itself as
                                        // element 0.
                                        if (cpn != "")
                                        {
                                            string[] cpn1 = cpn.Split(new[] { @"\A" }, StringSplitOptions.None);
                                            // The first number is taken bare, and each later one
                                            // is added after a comma. The joined string therefore
                                            // never starts or ends with a comma, and it is empty
                                            // when every entry was empty.
                                            if (couponno == "")
                                            {
                                                couponno = cpn1[0];
                                            }
                                            else
                                            {
                                                couponno += "," + cpn1[0];
                                            }
                                        }
                                    }
                                    // Both the derived numbers and the raw coupon data are stored.
                                    // If UseCouponData arrives as plain text instead, the Text
                                    // branch stores only the raw value and leaves v_UseCouponNo as
                                    // it was.
                                    v_UseCouponNo = couponno;
                                    v_UseCouponData = v1;
                                    break;
                                case "TotalCouponDiscount":
                                    v_TotalCouponDiscount = v1;
                                    break;
                                case "ShippingCouponFlg":
                                    v_ShippingCouponFlg = v1;
                                    break;
                                case "ShippingCouponDiscount":
                                    v_ShippingCouponDiscount = v1;
                                    break;
                                case "CampaignPoints":
                                    v_CampaignPoints = v1;
                                    break;
                                case "IsMultiShip":
                                    v_IsMultiShip = v1;
                                    break;
                                case "MultiShipId":
                                    v_MultiShipId = v1;
                                    break;
                                case "IsReadOnly":
                                    v_IsReadOnly = v1;
                                    break;
                                case "IsFirstClassDrugIncludes":
                                    v_IsFirstClassDrugIncludes = v1;
                                    break;
                                case "IsFirstClassDrugAgreement":
                                    v_IsFirstClassDrugAgreement = v1;
                                    break;
                                case "IsWelcomeGiftIncludes":
                                    v_IsWelcomeGiftIncludes = v1;
                                    break;
                                case "PayStatus":
                                    v_PayStatus = v1;
                                    break;
                                case "SettleStatus":
                                    v_SettleStatus = v1;
                                    break;
                                case "PayType":
                                    v_PayType = v1;
                                    break;
                                case "PayKind":
                                    v_PayKind = v1;
                                    break;
                                case "PayMethod":
                                    v_PayMethod = v1;
                                    break;
                                case "PayMethodName":
                                    v_PayMethodName = v1;
                                    break;
                                case "SellerHandlingCharge":
                                    v_SellerHandlingCharge = v1;
                                    break;
                                case "PayActionTime":
                                    v_PayActionTime = v1;
                                    break;
                                case "PayDate":
                                    v_PayDate = v1;
                                    break;
                                case "PayNotes":
                                    v_PayNotes = v1;
                                    break;
                                case "SettleId":
                                    v_SettleId = v1;
                                    break;
                                case "CardBrand":
                                    v_CardBrand = v1;
                                    break;
                                case "CardNumber":
                                    v_CardNumber = v1;
                                    break;
                                case "CardNumberLast4":
                                    v_CardNumberLast4 = v1;
                                    break;
                                case "CardExpireYear":
                                    v_CardExpireYear = v1;
                                    break;
                                case "CardExpireMonth":
                                    v_CardExpireMonth = v1;
                                    break;
                                case "CardPayType":
                                    v_CardPayType = v1;
                                    break;
                                case "CardHolderName":
                                    v_CardHolderName = v1;
                                    break;
                                case "CardPayCount":
                                    v_CardPayCount = v1;
                                    break;
                                case "CardBirthDay":
                                    v_CardBirthDay = v1;
                                    break;
                                case "UseYahooCard":
                                    v_UseYahooCard = v1;
                                    break;
                                case "UseWallet":
                                    v_UseWallet = v1;
                                    break;
                                case "NeedBillSlip":
                                    v_NeedBillSlip = v1;
                                    break;
                                case "NeedDetailedSlip":
                                    v_NeedDetailedSlip = v1;
                                    break;
                                case "NeedReceipt":
                                    v_NeedReceipt = v1;
                                    break;
                                case "AgeConfirmField":
                                    v_AgeConfirmField = v1;
                                    break;
                                case "AgeConfirmValue":
                                    v_AgeConfirmValue = v1;
                                    break;
                                case "AgeConfirmCheck":
                                    v_AgeConfirmCheck = v1;
                                    break;
                                case "BillAddressFrom":
                                    v_BillAddressFrom = v1;
                                    break;
                                case "BillFirstName":
                                    v_BillFirstName = v1;
                                    break;
                                case "BillFirstNameKana":
                                    v_BillFirstNameKana = v1;
                                    break;
                                case "BillLastName":
                                    v_BillLastName = v1;
                                    break;
                                case "BillLastNameKana":
                                    v_BillLastNameKana = v1;
                                    break;
                                case "BillZipCode":
                                    v_BillZipCode = v1;
                                    break;
                                case "BillPrefecture":
                                    v_BillPrefecture = v1;
                                    break;
                                case "BillPrefectureKana":
                                    v_BillPrefectureKana = v1;
                                    break;
                                case "BillCity":
                                    v_BillCity = v1;
                                    break;
                                case "BillCityKana":
                                    v_BillCityKana = v1;
                                    break;
                                case "BillAddress1":
                                    v_BillAddress1 = v1;
                                    break;
                                case "BillAddress1Kana":
                                    v_BillAddress1Kana = v1;
                                    break;
                                case "BillAddress2":
                                    v_BillAddress2 = v1;
                                    break;
                                case "BillAddress2Kana":
                                    v_BillAddress2Kana = v1;
                                    break;
                                case "BillPhoneNumber":
                                    v_BillPhoneNumber = v1;
                                    break;
                                case "BillEmgPhoneNumber":
                                    v_BillEmgPhoneNumber = v1;
                                    break;
                                case "BillMailAddress":
                                    v_BillMailAddress = v1;
                                    break;
                                case "BillSection1Field":
                                    v_BillSection1Field = v1;
                                    break;
                                case "BillSection1Value":
                                    v_BillSection1Value = v1;
                                    break;
                                case "BillSection2Field":
                                    v_BillSection2Field = v1;
                                    break;
                                case "BillSection2Value":
                                    v_BillSection2Value = v1;
                                    break;
                                case "PayNo":
                                    v_PayNo = v1;
                                    break;
                                case "PayNoIssueDate":
                                    v_PayNoIssueDate = v1;
                                    break;
                                case "ConfirmNumber":
                                    v_ConfirmNumber = v1;
                                    break;
                                case "PaymentTerm":
                                    v_PaymentTerm = v1;
                                    break;
                                case "IsApplePay":
                                    v_IsApplePay = v1;
                                    break;
                                case "ShipStatus":
                                    v_ShipStatus = v1;
                                    break;
                                case "ShipMethod":
                                    v_ShipMethod = v1;
                                    break;
                                case "ShipMethodName":
                                    v_ShipMethodName = v1;
                                    break;
                                case "ShipRequestDate":
                                    v_ShipRequestDate = v1;
                                    break;
                                case "ShipRequestTime":
                                    v_ShipRequestTime = v1;
                                    break;
                                case "ShipNotes":
                                    v_ShipNotes = v1;
                                    break;
                                case "ShipCompanyCode":
                                    v_ShipCompanyCode = v1;
                                    break;
                                case "ReceiveShopCode":
                                    v_ReceiveShopCode = v1;
                                    break;
                                case "ShipInvoiceNumber1":
                                    v_ShipInvoiceNumber1 = v1;
                                    break;
                                case "ShipInvoiceNumber2":
                                    v_ShipInvoiceNumber2 = v1;
                                    break;
                                case "ShipInvoiceNumberEmptyReason":
                                    v_ShipInvoiceNumberEmptyReason = v1;
                                    break;
                                case "ShipUrl":
                                    v_ShipUrl = v1;
                                    break;
                                case "ArriveType":
                                    v_ArriveType = v1;
                                    break;
                                case "ShipDate":
                                    v_ShipDate = v1;
                                    break;
                                case "ArrivalDate":
                                    v_ArrivalDate = v1;
                                    break;
                                case "NeedGiftWrap":
                                    v_NeedGiftWrap = v1;
                                    break;
                                case "GiftWrapType":
                                    v_GiftWrapType = v1;
                                    break;
                                case "GiftWrapMessage":
                                    v_GiftWrapMessage = v1;
                                    break;
                                case "NeedGiftWrapPaper":
                                    v_NeedGiftWrapPaper = v1;
                                    break;
                                case "GiftWrapPaperType":
                                    v_GiftWrapPaperType = v1;
                                    break;
                                case "GiftWrapName":
                                    v_GiftWrapName = v1;
                                    break;
                                case "Option1Field":
                                    v_Option1Field = v1;
                                    break;
                                case "Option1Type":
                                    v_Option1Type = v1;
                                    break;
                                case "Option1Value":
                                    v_Option1Value = v1;
                                    break;
                                case "Option2Field":
                                    v_Option2Field = v1;
                                    break;
                                case "Option2Type":
                                    v_Option2Type = v1;
                                    break;
                                case "Option2Value":
                                    v_Option2Value = v1;
                                    break;
                                case "ShipFirstName":
                                    v_ShipFirstName = v1;
                                    break;
                                case "ShipFirstNameKana":
                                    v_ShipFirstNameKana = v1;
                                    break;
                                case "ShipLastName":
                                    v_ShipLastName = v1;
                                    break;
                                case "ShipLastNameKana":
                                    v_ShipLastNameKana = v1;
                                    break;
                                case "ShipZipCode":
                                    v_ShipZipCode = v1;
                                    break;
                                case "ShipPrefecture":
                                    v_ShipPrefecture = v1;
                                    break;
                                case "ShipPrefectureKana":
                                    v_ShipPrefectureKana = v1;
                                    break;
                                case "ShipCity":
                                    v_ShipCity = v1;
                                    break;
                                case "ShipCityKana":
                                    v_ShipCityKana = v1;
                                    break;
                                case "ShipAddress1":
                                    v_ShipAddress1 = v1;
                                    break;
                                case "ShipAddress1Kana":
                                    v_ShipAddress1Kana = v1;
                                    break;
                                case "ShipAddress2":
                                    v_ShipAddress2 = v1;
                                    break;
                                case "ShipAddress2Kana":
                                    v_ShipAddress2Kana = v1;
                                    break;
                                case "ShipPhoneNumber":
                                    v_ShipPhoneNumber = v1;
                                    break;
                                case "ShipEmgPhoneNumber":
                                    v_ShipEmgPhoneNumber = v1;
                                    break;
                                case "ShipSection1Field":
                                    v_ShipSection1Field = v1;
                                    break;
                                case "ShipSection1Value":
                                    v_ShipSection1Value = v1;
                                    break;
                                case "ShipSection2Field":
                                    v_ShipSection2Field = v1;
                                    break;
                                case "ShipSection2Value":
                                    v_ShipSection2Value = v1;
                                    break;
                                case "PayCharge":
                                    v_PayCharge = v1;
                                    break;
                                case "ShipCharge":
                                    v_ShipCharge = v1;
                                    break;
                                case "GiftWrapCharge":
                                    v_GiftWrapCharge = v1;
                                    break;
                                case "Discount":
                                    v_Discount = v1;
                                    break;
                                case "Adjustments":
                                    v_Adjustments = v1;
                                    break;
                                case "SettleAmount":
                                    v_SettleAmount = v1;
                                    break;
                                case "UsePoint":
                                    v_UsePoint = v1;
                                    break;
                                case "TotalPrice":
                                    v_TotalPrice = v1;
                                    break;
                                case "SettlePayAmount":
                                    v_SettlePayAmount = v1;
                                    break;
                                case "IsGetPointFixAll":
                                    v_IsGetPointFixAll = v1;
                                    break;
                                case "TotalMallCouponDiscount":
                                    v_TotalMallCouponDiscount = v1;
                                    break;
                                case "LineId":
                                    v_LineId = v1;
                                    break;
                                case "ItemId":
                                    v_ItemId = v1;
                                    break;
                                case "Title":
                                    v_Title = v1;
                                    break;
                                case "SubCode":
                                    v_SubCode = v1;
                                    break;
                                case "SubCodeOption":
                                    v_SubCodeOption = v1;
                                    break;
                                // Direct text inside ItemOption is stored here and copied to the
                                // model at the Item end. It is then replaced by the string built
                                // from itemOptionList, even when that list is empty, so this raw
                                // value never reaches the caller.
                                case "ItemOption":
                                    v_ItemOption = v1;
                                    break;
                                case "Index":
                                    // Index, Name, Value and Price are generic tag names. They are
                                    // taken only while an ItemOption is open, and each value is
                                    // held until the ItemOption end tag combines the four into one
                                    // ItemOptionModel.
                                    if (bItemOpFlg)
                                    {
                                        v_ItemOption_Index = v1;
                                    }
                                    break;
                                case "Name":
                                    if (bItemOpFlg)
                                    {
                                        v_ItemOption_Name = v1;
                                    }
                                    break;
                                case "Value":
                                    if (bItemOpFlg)
                                    {
                                        v_ItemOption_value = v1;
                                    }
                                    break;
                                case "Price":
                                    if (bItemOpFlg)
                                    {
                                        v_ItemOption_price = v1;
                                    }
                                    break;
                                case "Inscription":
                                    v_Inscription = v1;
                                    break;
                                case "IsUsed":
                                    v_IsUsed = v1;
                                    break;
                                case "ImageId":
                                    v_ImageId = v1;
                                    break;
                                case "IsTaxable":
                                    v_IsTaxable = v1;
                                    break;
                                case "ItemTaxRatio":
                                    v_ItemTaxRatio = v1;
                                    break;
                                case "Jan":
                                    v_Jan = v1;
                                    break;
                                case "ProductId":
                                    v_ProductId = v1;
                                    break;
                                case "CategoryId":
                                    v_CategoryId = v1;
                                    break;
                                case "AffiliateRatio":
                                    v_AffiliateRatio = v1;
                                    break;
                                case "UnitPrice":
                                    v_UnitPrice = v1;
                                    break;
                                case "Quantity":
                                    v_Quantity = v1;
                                    break;
                                case "PointAvailQuantity":
                                    v_PointAvailQuantity = v1;
                                    break;
                                case "ReleaseDate":
                                    v_ReleaseDate = v1;
                                    break;
                                case "PointFspCode":
                                    v_PointFspCode = v1;
                                    break;
                                case "PointRatioY":
                                    v_PointRatioY = v1;
                                    break;
                                case "PointRatioSeller":
                                    v_PointRatioSeller = v1;
                                    break;
                                case "UnitGetPoint":
                                    v_UnitGetPoint = v1;
                                    break;
                                case "IsGetPointFix":
                                    v_IsGetPointFix = v1;
                                    break;
                                case "GetPointFixDate":
                                    v_GetPointFixDate = v1;
                                    break;
                                case "CouponData":
                                    v_CouponData = v1;
                                    break;
                                case "CouponDiscount":
                                    v_CouponDiscount = v1;
                                    break;
                                case "CouponUseNum":
                                    v_CouponUseNum = v1;
                                    break;
                                case "OriginalPrice":
                                    v_OriginalPrice = v1;
                                    break;
                                case "OriginalNum":
                                    v_OriginalNum = v1;
                                    break;
                                case "LeadTimeText":
                                    v_LeadTimeText = v1;
                                    break;
                                case "LeadTimeStart":
                                    v_LeadTimeStart = v1;
                                    break;
                                case "LeadTimeEnd":
                                    v_LeadTimeEnd = v1;
                                    break;
                                case "PriceType":
                                    v_PriceType = v1;
                                    break;
                                case "SellerId":
                                    v_SellerId = v1;
                                    break;
                                case "IsLogin":
                                    v_IsLogin = v1;
                                    break;
                                case "FspLicenseCode":
                                    v_FspLicenseCode = v1;
                                    break;
                                case "FspLicenseName":
                                    v_FspLicenseName = v1;
                                    break;
                                case "GuestAuthId":
                                    v_GuestAuthId = v1;
                                    break;
                            }
                            break;
                        case XmlNodeType.Text:
                            string v2 = xr.Value;
                            switch (currentTag)
                            {
                                case "Status":
                                    // Any Status other than the exact text OK ends the loop after
                                    // this node, with msg left empty. The caller then receives
                                    // only the Items that closed before this node.
                                    if (v2 != "OK")
                                    {
                                        bContinue = false;
                                    }
                                    break;
                                // From here on, the Text branch repeats the CDATA mapping case by
                                // case. Each tag writes its own local, and the last node seen for
                                // a tag wins.
                                case "OrderId":
                                    v_OrderId = v2;
                                    break;
                                case "Version":
                                    v_version = v2;
                                    break;
                                case "ParentOrderId":
                                    v_ParentOrderId = v2;
                                    break;
                                case "ChildOrderId":
                                    v_ChildOrderId = v2;
                                    break;
                                case "DeviceType":
                                    v_DeviceType = v2;
                                    break;
                                case "MobileCarrierName":
                                    v_MobileCarrierName = v2;
                                    break;
                                case "IsSeen":
                                    v_IsSeen = v2;
                                    break;
                                case "IsSplit":
                                    v_IsSplit = v2;
                                    break;
                                case "CancelReason":
                                    v_CancelReason = v2;
                                    break;
                                case "CancelReasonDetail":
                                    v_CancelReasonDetail = v2;
                                    break;
                                case "IsRoyalty":
                                    v_IsRoyalty = v2;
                                    break;
                                case "IsRoyaltyFix":
                                    v_IsRoyaltyFix = v2;
                                    break;
                                case "IsSeller":
                                    v_IsSeller = v2;
                                    break;
                                case "IsAffiliate":
                                    v_IsAffiliate = v2;
                                    break;
                                case "IsRatingB2s":
                                    v_IsRatingB2s = v2;
                                    break;
                                case "NeedSnl":
                                    v_NeedSnl = v2;
                                    break;
                                case "OrderTime":
                                    v_OrderTime = v2;
                                    break;
                                case "LastUpdateTime":
                                    v_LastUpdateTime = v2;
                                    break;
                                case "Suspect":
                                    v_Suspect = v2;
                                    break;
                                case "SuspectMessage":
                                    v_SuspectMessage = v2;
                                    break;
                                case "OrderStatus":
                                    v_OrderStatus = v2;
                                    break;
                                case "StoreStatus":
                                    v_StoreStatus = v2;
                                    break;
                                case "RoyaltyFixTime":
                                    v_RoyaltyFixTime = v2;
                                    break;
                                case "SendConfirmTime":
                                    v_SendConfirmTime = v2;
                                    break;
                                case "SendPayTime":
                                    v_SendPayTime = v2;
                                    break;
                                case "PrintSlipTime":
                                    v_PrintSlipTime = v2;
                                    break;
                                case "PrintDeliveryTime":
                                    v_PrintDeliveryTime = v2;
                                    break;
                                case "PrintBillTime":
                                    v_PrintBillTime = v2;
                                    break;
                                case "BuyerComments":
                                    v_BuyerComments = v2;
                                    break;
                                case "SellerComments":
                                    v_SellerComments = v2;
                                    break;
                                case "Notes":
                                    v_Notes = v2;
                                    break;
                                case "OperationUser":
                                    v_OperationUser = v2;
                                    break;
                                case "Referer":
                                    v_Referer = v2;
                                    break;
                                case "EntryPoint":
                                    v_EntryPoint = v2;
                                    break;
                                case "Clink":
                                    v_Clink = v2;
                                    break;
                                case "HistoryId":
                                    v_HistoryId = v2;
                                    break;
                                case "UsageId":
                                    v_UsageId = v2;
                                    break;
                                // Plain-text coupon data is stored raw only. v_UseCouponNo is
                                // derived solely in the CDATA branch above.
                                case "UseCouponData":
                                    v_UseCouponData = v2;
                                    break;
                                case "TotalCouponDiscount":
                                    v_TotalCouponDiscount = v2;
                                    break;
                                case "ShippingCouponFlg":
                                    v_ShippingCouponFlg = v2;
                                    break;
                                case "ShippingCouponDiscount":
                                    v_ShippingCouponDiscount = v2;
                                    break;
                                case "CampaignPoints":
                                    v_CampaignPoints = v2;
                                    break;
                                case "IsMultiShip":
                                    v_IsMultiShip = v2;
                                    break;
                                case "MultiShipId":
                                    v_MultiShipId = v2;
                                    break;
                                case "IsReadOnly":
                                    v_IsReadOnly = v2;
                                    break;
                                case "IsFirstClassDrugIncludes":
                                    v_IsFirstClassDrugIncludes = v2;
                                    break;
                                case "IsFirstClassDrugAgreement":
                                    v_IsFirstClassDrugAgreement = v2;
                                    break;
                                case "IsWelcomeGiftIncludes":
                                    v_IsWelcomeGiftIncludes = v2;
                                    break;
                                case "PayStatus":
                                    v_PayStatus = v2;
                                    break;
                                case "SettleStatus":
                                    v_SettleStatus = v2;
                                    break;
                                case "PayType":
                                    v_PayType = v2;
                                    break;
                                case "PayKind":
                                    v_PayKind = v2;
                                    break;
                                case "PayMethod":
                                    v_PayMethod = v2;
                                    break;
                                case "PayMethodName":
                                    v_PayMethodName = v2;
                                    break;
                                case "SellerHandlingCharge":
                                    v_SellerHandlingCharge = v2;
                                    break;
                                case "PayActionTime":
                                    v_PayActionTime = v2;
                                    break;
                                case "PayDate":
                                    v_PayDate = v2;
                                    break;
                                case "PayNotes":
                                    v_PayNotes = v2;
                                    break;
                                case "SettleId":
                                    v_SettleId = v2;
                                    break;
                                case "CardBrand":
                                    v_CardBrand = v2;
                                    break;
                                case "CardNumber":
                                    v_CardNumber = v2;
                                    break;
                                case "CardNumberLast4":
                                    v_CardNumberLast4 = v2;
                                    break;
                                case "CardExpireYear":
                                    v_CardExpireYear = v2;
                                    break;
                                case "CardExpireMonth":
                                    v_CardExpireMonth = v2;
                                    break;
                                case "CardPayType":
                                    v_CardPayType = v2;
                                    break;
                                case "CardHolderName":
                                    v_CardHolderName = v2;
                                    break;
                                case "CardPayCount":
                                    v_CardPayCount = v2;
                                    break;
                                case "CardBirthDay":
                                    v_CardBirthDay = v2;
                                    break;
                                case "UseYahooCard":
                                    v_UseYahooCard = v2;
                                    break;
                                case "UseWallet":
                                    v_UseWallet = v2;
                                    break;
                                case "NeedBillSlip":
                                    v_NeedBillSlip = v2;
                                    break;
                                case "NeedDetailedSlip":
                                    v_NeedDetailedSlip = v2;
                                    break;
                                case "NeedReceipt":
                                    v_NeedReceipt = v2;
                                    break;
                                case "AgeConfirmField":
                                    v_AgeConfirmField = v2;
                                    break;
                                case "AgeConfirmValue":
                                    v_AgeConfirmValue = v2;
                                    break;
                                case "AgeConfirmCheck":
                                    v_AgeConfirmCheck = v2;
                                    break;
                                case "BillAddressFrom":
                                    v_BillAddressFrom = v2;
                                    break;
                                case "BillFirstName":
                                    v_BillFirstName = v2;
                                    break;
                                case "BillFirstNameKana":
                                    v_BillFirstNameKana = v2;
                                    break;
                                case "BillLastName":
                                    v_BillLastName = v2;
                                    break;
                                case "BillLastNameKana":
                                    v_BillLastNameKana = v2;
                                    break;
                                case "BillZipCode":
                                    v_BillZipCode = v2;
                                    break;
                                case "BillPrefecture":
                                    v_BillPrefecture = v2;
                                    break;
                                case "BillPrefectureKana":
                                    v_BillPrefectureKana = v2;
                                    break;
                                case "BillCity":
                                    v_BillCity = v2;
                                    break;
                                case "BillCityKana":
                                    v_BillCityKana = v2;
                                    break;
                                case "BillAddress1":
                                    v_BillAddress1 = v2;
                                    break;
                                case "BillAddress1Kana":
                                    v_BillAddress1Kana = v2;
                                    break;
                                case "BillAddress2":
                                    v_BillAddress2 = v2;
                                    break;
                                case "BillAddress2Kana":
                                    v_BillAddress2Kana = v2;
                                    break;
                                case "BillPhoneNumber":
                                    v_BillPhoneNumber = v2;
                                    break;
                                case "BillEmgPhoneNumber":
                                    v_BillEmgPhoneNumber = v2;
                                    break;
                                case "BillMailAddress":
                                    v_BillMailAddress = v2;
                                    break;
                                case "BillSection1Field":
                                    v_BillSection1Field = v2;
                                    break;
                                case "BillSection1Value":
                                    v_BillSection1Value = v2;
                                    break;
                                case "BillSection2Field":
                                    v_BillSection2Field = v2;
                                    break;
                                case "BillSection2Value":
                                    v_BillSection2Value = v2;
                                    break;
                                case "PayNo":
                                    v_PayNo = v2;
                                    break;
                                case "PayNoIssueDate":
                                    v_PayNoIssueDate = v2;
                                    break;
                                case "ConfirmNumber":
                                    v_ConfirmNumber = v2;
                                    break;
                                case "PaymentTerm":
                                    v_PaymentTerm = v2;
                                    break;
                                case "IsApplePay":
                                    v_IsApplePay = v2;
                                    break;
                                case "ShipStatus":
                                    v_ShipStatus = v2;
                                    break;
                                case "ShipMethod":
                                    v_ShipMethod = v2;
                                    break;
                                case "ShipMethodName":
                                    v_ShipMethodName = v2;
                                    break;
                                case "ShipRequestDate":
                                    v_ShipRequestDate = v2;
                                    break;
                                case "ShipRequestTime":
                                    v_ShipRequestTime = v2;
                                    break;
                                case "ShipNotes":
                                    v_ShipNotes = v2;
                                    break;
                                case "ShipCompanyCode":
                                    v_ShipCompanyCode = v2;
                                    break;
                                case "ReceiveShopCode":
                                    v_ReceiveShopCode = v2;
                                    break;
                                case "ShipInvoiceNumber1":
                                    v_ShipInvoiceNumber1 = v2;
                                    break;
                                case "ShipInvoiceNumber2":
                                    v_ShipInvoiceNumber2 = v2;
                                    break;
                                case "ShipInvoiceNumberEmptyReason":
                                    v_ShipInvoiceNumberEmptyReason = v2;
                                    break;
                                case "ShipUrl":
                                    v_ShipUrl = v2;
                                    break;
                                case "ArriveType":
                                    v_ArriveType = v2;
                                    break;
                                case "ShipDate":
                                    v_ShipDate = v2;
                                    break;
                                case "ArrivalDate":
                                    v_ArrivalDate = v2;
                                    break;
                                case "NeedGiftWrap":
                                    v_NeedGiftWrap = v2;
                                    break;
                                case "GiftWrapType":
                                    v_GiftWrapType = v2;
                                    break;
                                case "GiftWrapMessage":
                                    v_GiftWrapMessage = v2;
                                    break;
                                case "NeedGiftWrapPaper":
                                    v_NeedGiftWrapPaper = v2;
                                    break;
                                case "GiftWrapPaperType":
                                    v_GiftWrapPaperType = v2;
                                    break;
                                case "GiftWrapName":
                                    v_GiftWrapName = v2;
                                    break;
                                case "Option1Field":
                                    v_Option1Field = v2;
                                    break;
                                case "Option1Type":
                                    v_Option1Type = v2;
                                    break;
                                case "Option1Value":
                                    v_Option1Value = v2;
                                    break;
                                case "Option2Field":
                                    v_Option2Field = v2;
                                    break;
                                case "Option2Type":
                                    v_Option2Type = v2;
                                    break;
                                case "Option2Value":
                                    v_Option2Value = v2;
                                    break;
                                case "ShipFirstName":
                                    v_ShipFirstName = v2;
                                    break;
                                case "ShipFirstNameKana":
                                    v_ShipFirstNameKana = v2;
                                    break;
                                case "ShipLastName":
                                    v_ShipLastName = v2;
                                    break;
                                case "ShipLastNameKana":
                                    v_ShipLastNameKana = v2;
                                    break;
                                case "ShipZipCode":
                                    v_ShipZipCode = v2;
                                    break;
                                case "ShipPrefecture":
                                    v_ShipPrefecture = v2;
                                    break;
                                case "ShipPrefectureKana":
                                    v_ShipPrefectureKana = v2;
                                    break;
                                case "ShipCity":
                                    v_ShipCity = v2;
                                    break;
                                case "ShipCityKana":
                                    v_ShipCityKana = v2;
                                    break;
                                case "ShipAddress1":
                                    v_ShipAddress1 = v2;
                                    break;
                                case "ShipAddress1Kana":
                                    v_ShipAddress1Kana = v2;
                                    break;
                                case "ShipAddress2":
                                    v_ShipAddress2 = v2;
                                    break;
                                case "ShipAddress2Kana":
                                    v_ShipAddress2Kana = v2;
                                    break;
                                case "ShipPhoneNumber":
                                    v_ShipPhoneNumber = v2;
                                    break;
                                case "ShipEmgPhoneNumber":
                                    v_ShipEmgPhoneNumber = v2;
                                    break;
                                case "ShipSection1Field":
                                    v_ShipSection1Field = v2;
                                    break;
                                case "ShipSection1Value":
                                    v_ShipSection1Value = v2;
                                    break;
                                case "ShipSection2Field":
                                    v_ShipSection2Field = v2;
                                    break;
                                case "ShipSection2Value":
                                    v_ShipSection2Value = v2;
                                    break;
                                case "PayCharge":
                                    v_PayCharge = v2;
                                    break;
                                case "ShipCharge":
                                    v_ShipCharge = v2;
                                    break;
                                case "GiftWrapCharge":
                                    v_GiftWrapCharge = v2;
                                    break;
                                case "Discount":
                                    v_Discount = v2;
                                    break;
                                case "Adjustments":
                                    v_Adjustments = v2;
                                    break;
                                case "SettleAmount":
                                    v_SettleAmount = v2;
                                    break;
                                case "UsePoint":
                                    v_UsePoint = v2;
                                    break;
                                case "TotalPrice":
                                    v_TotalPrice = v2;
                                    break;
                                case "SettlePayAmount":
                                    v_SettlePayAmount = v2;
                                    break;
                                case "IsGetPointFixAll":
                                    v_IsGetPointFixAll = v2;
                                    break;
                                case "TotalMallCouponDiscount":
                                    v_TotalMallCouponDiscount = v2;
                                    break;
                                case "LineId":
                                    v_LineId = v2;
                                    break;
                                case "ItemId":
                                    v_ItemId = v2;
                                    break;
                                case "Title":
                                    v_Title = v2;
                                    break;
                                case "SubCode":
                                    v_SubCode = v2;
                                    break;
                                case "SubCodeOption":
                                    v_SubCodeOption = v2;
                                    break;
                                case "ItemOption":
                                    v_ItemOption = v2;
                                    break;
                                case "Index":
                                    // The same option guard as in the CDATA branch. Outside an
                                    // ItemOption, an Index text node is ignored.
                                    if(bItemOpFlg)
                                    {
                                        v_ItemOption_Index = v2;
                                    }
                                    break;
                                case "Name":
                                    if (bItemOpFlg)
                                    {
                                        v_ItemOption_Name = v2;
                                    }
                                    break;
                                case "Value":
                                    if (bItemOpFlg)
                                    {
                                        v_ItemOption_value = v2;
                                    }
                                    break;
                                case "Price":
                                    if (bItemOpFlg)
                                    {
                                        v_ItemOption_price = v2;
                                    }
                                    break;
                                case "Inscription":
                                    v_Inscription = v2;
                                    break;
                                case "IsUsed":
                                    v_IsUsed = v2;
                                    break;
                                case "ImageId":
                                    v_ImageId = v2;
                                    break;
                                case "IsTaxable":
                                    v_IsTaxable = v2;
                                    break;
                                case "ItemTaxRatio":
                                    v_ItemTaxRatio = v2;
                                    break;
                                case "Jan":
                                    v_Jan = v2;
                                    break;
                                case "ProductId":
                                    v_ProductId = v2;
                                    break;
                                case "CategoryId":
                                    v_CategoryId = v2;
                                    break;
                                case "AffiliateRatio":
                                    v_AffiliateRatio = v2;
                                    break;
                                case "UnitPrice":
                                    v_UnitPrice = v2;
                                    break;
                                case "Quantity":
                                    v_Quantity = v2;
                                    break;
                                case "PointAvailQuantity":
                                    v_PointAvailQuantity = v2;
                                    break;
                                case "ReleaseDate":
                                    v_ReleaseDate = v2;
                                    break;
                                case "PointFspCode":
                                    v_PointFspCode = v2;
                                    break;
                                case "PointRatioY":
                                    v_PointRatioY = v2;
                                    break;
                                case "PointRatioSeller":
                                    v_PointRatioSeller = v2;
                                    break;
                                case "UnitGetPoint":
                                    v_UnitGetPoint = v2;
                                    break;
                                case "IsGetPointFix":
                                    v_IsGetPointFix = v2;
                                    break;
                                case "GetPointFixDate":
                                    v_GetPointFixDate = v2;
                                    break;
                                case "CouponData":
                                    v_CouponData = v2;
                                    break;
                                case "CouponDiscount":
                                    v_CouponDiscount = v2;
                                    break;
                                case "CouponUseNum":
                                    v_CouponUseNum = v2;
                                    break;
                                case "OriginalPrice":
                                    v_OriginalPrice = v2;
                                    break;
                                case "OriginalNum":
                                    v_OriginalNum = v2;
                                    break;
                                case "LeadTimeText":
                                    v_LeadTimeText = v2;
                                    break;
                                case "LeadTimeStart":
                                    v_LeadTimeStart = v2;
                                    break;
                                case "LeadTimeEnd":
                                    v_LeadTimeEnd = v2;
                                    break;
                                case "PriceType":
                                    v_PriceType = v2;
                                    break;
                                case "SellerId":
                                    v_SellerId = v2;
                                    break;
                                case "IsLogin":
                                    v_IsLogin = v2;
                                    break;
                                case "FspLicenseCode":
                                    v_FspLicenseCode = v2;
                                    break;
                                case "FspLicenseName":
                                    v_FspLicenseName = v2;
                                    break;
                                case "GuestAuthId":
                                    v_GuestAuthId = v2;
                                    break;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            // Each closing Item produces one model holding a copy of every
                            // accumulator at this moment. Values read before the Item appear on
                            // that line. Totals that arrive after the last Item are missing here
                            // and are patched in when Detail closes.
                            if (xr.Name == "Item")
                            {
                                // A new instance per Item, so later changes to the accumulators do
                                // not touch models already added. Only the Detail step below
                                // changes them again.
                                OrderDetailModel model = new OrderDetailModel();

                                model.OrderId = v_OrderId;
                                model.Version = v_version;
                                model.ParentOrderId = v_ParentOrderId;
                                model.ChildOrderId = v_ChildOrderId;
                                model.DeviceType = v_DeviceType;
                                model.MobileCarrierName = v_MobileCarrierName;
                                model.IsSeen = v_IsSeen;
                                model.IsSplit = v_IsSplit;
                                model.CancelReason = v_CancelReason;
                                model.CancelReasonDetail = v_CancelReasonDetail;
                                model.IsRoyalty = v_IsRoyalty;
                                model.IsRoyaltyFix = v_IsRoyaltyFix;
                                model.IsSeller = v_IsSeller;
                                model.IsAffiliate = v_IsAffiliate;
                                model.IsRatingB2s = v_IsRatingB2s;
                                model.NeedSnl = v_NeedSnl;
                                model.OrderTime = v_OrderTime;
                                model.LastUpdateTime = v_LastUpdateTime;
                                model.Suspect = v_Suspect;
                                model.SuspectMessage = v_SuspectMessage;
                                model.OrderStatus = v_OrderStatus;
                                model.StoreStatus = v_StoreStatus;
                                model.RoyaltyFixTime = v_RoyaltyFixTime;
                                model.SendConfirmTime = v_SendConfirmTime;
                                model.SendPayTime = v_SendPayTime;
                                model.PrintSlipTime = v_PrintSlipTime;
                                model.PrintDeliveryTime = v_PrintDeliveryTime;
                                model.PrintBillTime = v_PrintBillTime;
                                model.BuyerComments = v_BuyerComments;
                                model.SellerComments = v_SellerComments;
                                model.Notes = v_Notes;
                                model.OperationUser = v_OperationUser;
                                model.Referer = v_Referer;
                                model.EntryPoint = v_EntryPoint;
                                model.Clink = v_Clink;
                                model.HistoryId = v_HistoryId;
                                model.UsageId = v_UsageId;
                                // The derived comma-joined coupon numbers from the CDATA branch.
                                // The value is empty when UseCouponData came as plain text or was
                                // absent.
                                model.UseCouponNo = v_UseCouponNo;
                                model.UseCouponData = v_UseCouponData;
                                model.TotalCouponDiscount = v_TotalCouponDiscount;
                                model.ShippingCouponFlg = v_ShippingCouponFlg;
                                model.ShippingCouponDiscount = v_ShippingCouponDiscount;
                                model.CampaignPoints = v_CampaignPoints;
                                model.IsMultiShip = v_IsMultiShip;
                                model.MultiShipId = v_MultiShipId;
                                model.IsReadOnly = v_IsReadOnly;
                                model.IsFirstClassDrugIncludes = v_IsFirstClassDrugIncludes;
                                model.IsFirstClassDrugAgreement = v_IsFirstClassDrugAgreement;
                                model.IsWelcomeGiftIncludes = v_IsWelcomeGiftIncludes;
                                model.PayStatus = v_PayStatus;
                                model.SettleStatus = v_SettleStatus;
                                model.PayType = v_PayType;
                                model.PayKind = v_PayKind;
                                model.PayMethod = v_PayMethod;
                                model.PayMethodName = v_PayMethodName;
                                model.SellerHandlingCharge = v_SellerHandlingCharge;
                                model.PayActionTime = v_PayActionTime;
                                model.PayDate = v_PayDate;
                                model.PayNotes = v_PayNotes;
                                model.SettleId = v_SettleId;
                                model.CardBrand = v_CardBrand;
                                model.CardNumber = v_CardNumber;
                                model.CardNumberLast4 = v_CardNumberLast4;
                                model.CardExpireYear = v_CardExpireYear;
                                model.CardExpireMonth = v_CardExpireMonth;
                                model.CardPayType = v_CardPayType;
                                model.CardHolderName = v_CardHolderName;
                                model.CardPayCount =  v_CardPayCount;
                                model.CardBirthDay = v_CardBirthDay;
                                model.UseYahooCard = v_UseYahooCard;
                                model.UseWallet = v_UseWallet;
                                model.NeedBillSlip = v_NeedBillSlip;
                                model.NeedDetailedSlip = v_NeedDetailedSlip;
                                model.NeedReceipt = v_NeedReceipt;
                                model.AgeConfirmField = v_AgeConfirmField;
                                model.AgeConfirmValue = v_AgeConfirmValue;
                                model.AgeConfirmCheck = v_AgeConfirmCheck;
                                model.BillAddressFrom = v_BillAddressFrom;
                                model.BillFirstName = v_BillFirstName;
                                model.BillFirstNameKana = v_BillFirstNameKana;
                                model.BillLastName = v_BillLastName;
                                model.BillLastNameKana = v_BillLastNameKana;
                                model.BillZipCode = v_BillZipCode;
                                model.BillPrefecture = v_BillPrefecture;
                                model.BillPrefectureKana = v_BillPrefectureKana;
                                model.BillCity = v_BillCity;
                                model.BillCityKana = v_BillCityKana;
                                model.BillAddress1 = v_BillAddress1;
                                model.BillAddress1Kana = v_BillAddress1Kana;
                                model.BillAddress2 = v_BillAddress2;
                                model.BillAddress2Kana = v_BillAddress2Kana;
                                model.BillPhoneNumber = v_BillPhoneNumber;
                                model.BillEmgPhoneNumber = v_BillEmgPhoneNumber;
                                model.BillMailAddress = v_BillMailAddress;
                                model.BillSection1Field = v_BillSection1Field;
                                model.BillSection1Value = v_BillSection1Value;
                                model.BillSection2Field = v_BillSection2Field;
                                model.BillSection2Value = v_BillSection2Value;
                                model.PayNo = v_PayNo;
                                model.PayNoIssueDate = v_PayNoIssueDate;
                                model.ConfirmNumber = v_ConfirmNumber;
                                model.PaymentTerm = v_PaymentTerm;
                                model.IsApplePay = v_IsApplePay;
                                model.ShipStatus = v_ShipStatus;
                                model.ShipMethod = v_ShipMethod;
                                model.ShipMethodName = v_ShipMethodName;
                                model.ShipRequestDate = v_ShipRequestDate;
                                model.ShipRequestTime = v_ShipRequestTime;
                                model.ShipNotes = v_ShipNotes;
                                model.ShipCompanyCode = v_ShipCompanyCode;
                                model.ReceiveShopCode = v_ReceiveShopCode;
                                model.ShipInvoiceNumber1 = v_ShipInvoiceNumber1;
                                model.ShipInvoiceNumber2 = v_ShipInvoiceNumber2;
                                model.ShipInvoiceNumberEmptyReason = v_ShipInvoiceNumberEmptyReason;
                                model.ShipUrl = v_ShipUrl;
                                model.ArriveType = v_ArriveType;
                                model.ShipDate = v_ShipDate;
                                model.ArrivalDate = v_ArrivalDate;
                                model.NeedGiftWrap = v_NeedGiftWrap;
                                model.GiftWrapType = v_GiftWrapType;
                                model.GiftWrapMessage = v_GiftWrapMessage;
                                model.NeedGiftWrapPaper = v_NeedGiftWrapPaper;
                                model.GiftWrapPaperType = v_GiftWrapPaperType;
                                model.GiftWrapName = v_GiftWrapName;
                                model.Option1Field = v_Option1Field;
                                model.Option1Type = v_Option1Type;
                                model.Option1Value = v_Option1Value;
                                model.Option2Field = v_Option2Field;
                                model.Option2Type = v_Option2Type;
                                model.Option2Value = v_Option2Value;
                                model.ShipFirstName = v_ShipFirstName;
                                model.ShipFirstNameKana = v_ShipFirstNameKana;
                                model.ShipLastName = v_ShipLastName;
                                model.ShipLastNameKana = v_ShipLastNameKana;
                                model.ShipZipCode = v_ShipZipCode;
                                model.ShipPrefecture = v_ShipPrefecture;
                                model.ShipPrefectureKana = v_ShipPrefectureKana;
                                model.ShipCity = v_ShipCity;
                                model.ShipCityKana = v_ShipCityKana;
                                model.ShipAddress1 = v_ShipAddress1;
                                model.ShipAddress1Kana = v_ShipAddress1Kana;
                                model.ShipAddress2 = v_ShipAddress2;
                                model.ShipAddress2Kana = v_ShipAddress2Kana;
                                model.ShipPhoneNumber = v_ShipPhoneNumber;
                                model.ShipEmgPhoneNumber = v_ShipEmgPhoneNumber;
                                model.ShipSection1Field = v_ShipSection1Field;
                                model.ShipSection1Value = v_ShipSection1Value;
                                model.ShipSection2Field = v_ShipSection2Field;
                                model.ShipSection2Value = v_ShipSection2Value;
                                model.PayCharge = v_PayCharge;
                                model.ShipCharge = v_ShipCharge;
                                model.GiftWrapCharge = v_GiftWrapCharge;
                                model.Discount = v_Discount;
                                model.Adjustments = v_Adjustments;
                                model.SettleAmount = v_SettleAmount;
                                model.UsePoint = v_UsePoint;
                                model.TotalPrice = v_TotalPrice;
                                model.SettlePayAmount = v_SettlePayAmount;
                                model.IsGetPointFixAll = v_IsGetPointFixAll;
                                model.TotalMallCouponDiscount = v_TotalMallCouponDiscount;
                                model.LineId = v_LineId;
                                model.ItemId = v_ItemId;
                                model.Title = v_Title;
                                model.SubCode = v_SubCode;
                                model.SubCodeOption = v_SubCodeOption;
                                // Raw ItemOption text, replaced a few lines below by the string
                                // built from the collected options.
                                model.ItemOption = v_ItemOption;
                                model.Inscription = v_Inscription;
                                model.IsUsed = v_IsUsed;
                                model.ImageId = v_ImageId;
                                model.IsTaxable = v_IsTaxable;
                                model.ItemTaxRatio = v_ItemTaxRatio;
                                model.Jan = v_Jan;
                                model.ProductId = v_ProductId;
                                model.CategoryId = v_CategoryId;
                                model.AffiliateRatio = v_AffiliateRatio;
                                model.UnitPrice = v_UnitPrice;
                                model.Quantity = v_Quantity;
                                model.PointAvailQuantity = v_PointAvailQuantity;
                                model.ReleaseDate = v_ReleaseDate;
                                model.PointFspCode = v_PointFspCode;
                                model.PointRatioY = v_PointRatioY;
                                model.PointRatioSeller = v_PointRatioSeller;
                                model.UnitGetPoint = v_UnitGetPoint;
                                model.IsGetPointFix = v_IsGetPointFix;
                                model.GetPointFixDate = v_GetPointFixDate;
                                model.CouponData = v_CouponData;
                                model.CouponDiscount = v_CouponDiscount;
                                model.CouponUseNum = v_CouponUseNum;
                                model.OriginalPrice = v_OriginalPrice;
                                model.OriginalNum = v_OriginalNum;
                                model.LeadTimeText = v_LeadTimeText;
                                model.LeadTimeStart = v_LeadTimeStart;
                                model.LeadTimeEnd = v_LeadTimeEnd;
                                model.PriceType = v_PriceType;
                                model.SellerId = v_SellerId;
                                model.IsLogin = v_IsLogin;
                                model.FspLicenseCode = v_FspLicenseCode;
                                model.FspLicenseName = v_FspLicenseName;
                                model.GuestAuthId = v_GuestAuthId;

                                // Per-item accumulators are cleared right after the copy, so the
                                // next Item starts empty for these fields. Order-level fields and
                                // LineId are not in this reset, and they keep their values for
                                // following Items.
                                v_ItemId = "";
                                v_Title = "";
                                v_SubCode = "";
                                v_SubCodeOption = "";
                                v_ItemOption = "";
                                v_Inscription = "";
                                v_IsUsed = "";
                                v_ImageId = "";
                                v_IsTaxable = "";
                                v_ItemTaxRatio = "";
                                v_Jan = "";
                                v_ProductId = "";
                                v_CategoryId = "";
                                v_AffiliateRatio = "";
                                v_UnitPrice = "";
                                v_Quantity = "";
                                v_PointAvailQuantity = "";
                                v_ReleaseDate = "";
                                v_PointFspCode = "";
                                v_PointRatioY = "";
                                v_PointRatioSeller = "";
                                v_UnitGetPoint = "";
                                v_IsGetPointFix = "";
                                v_GetPointFixDate = "";
                                v_CouponData = "";
                                v_CouponDiscount = "";
                                v_CouponUseNum = "";
                                v_OriginalPrice = "";
                                v_OriginalNum = "";
                                v_LeadTimeText = "";
                                v_LeadTimeStart = "";
                                v_LeadTimeEnd = "";
                                v_PriceType = "";
                                // SellerId, IsLogin, FspLicenseCode, FspLicenseName and
                                // GuestAuthId are also cleared here. This method treats them as
                                // per-line values, so a value read before one Item does not reach
                                // later Items unless it appears again.
                                v_SellerId = "";
                                v_IsLogin = "";
                                v_FspLicenseCode = "";
                                v_FspLicenseName = "";
                                v_GuestAuthId = "";

                                // Options collected for this Item are joined in arrival order as
                                // {"Index":"Name":"Value":"Price"} blocks separated by a colon.
                                // Example: options (1, Color, Red, 0) and (2, Size, L, 100) give
                                // {"1":"Color":"Red":"0"}:{"2":"Size":"L":"100"}. With no options
                                // the result is empty.
                                string itemopt = "";
                                foreach(ItemOptionModel opModel in itemOptionList)
                                {
                                    if(itemopt == "")
                                    {
                                        // The first block is written without a separator. Each
                                        // later block is prefixed with a colon, so the string
                                        // never starts or ends with a separator.
                                        itemopt = "{\"" + opModel.Index + "\":\"" + opModel.Name + "\":\"" + opModel.Value + "\":\"" + opModel.Price + "\"}";
                                    }
                                    else
                                    {
                                        itemopt += ":{\"" + opModel.Index + "\":\"" + opModel.Name + "\":\"" + opModel.Value + "\":\"" + opModel.Price + "\"}";
                                    }
                                }
                                // Overwrites the raw ItemOption text assigned above with the
                                // joined option string.
                                model.ItemOption = itemopt;
                                // Emptied so the next Item starts without options. Only options
                                // whose ItemOption end tag came before this Item end are attached
                                // to this model.
                                itemOptionList.Clear();

                                // Contains uses OrderDetailModel's equality. A model that compares
                                // equal to one already in the list is dropped, and the earlier one
                                // is kept.
                                if (!modelList.Contains(model))
                                {
                                    modelList.Add(model);
                                }
                            }
                            if (xr.Name == "ItemOption")
                            {
                                // An option is recorded when at least one of its four parts is
                                // non-empty. An ItemOption with none of them adds nothing to the
                                // list.
                                if((v_ItemOption_Index != "")
                                    || (v_ItemOption_Name != "")
                                    || (v_ItemOption_value != "")
                                    || (v_ItemOption_price != ""))
                                {
                                    // Each option becomes its own ItemOptionModel. It waits in
                                    // itemOptionList until the enclosing Item closes and joins the
                                    // options into one string.
                                    ItemOptionModel opModel = new ItemOptionModel();
                                    opModel.Index = v_ItemOption_Index;
                                    opModel.Name = v_ItemOption_Name;
                                    opModel.Value = v_ItemOption_value;
                                    opModel.Price = v_ItemOption_price;
                                    itemOptionList.Add(opModel);
                                }
                                // The flag and the four parts are reset whether or not an option
                                // was added. Later Index, Name, Value or Price text therefore
                                // cannot leak into the next option or be taken from outside one.
                                bItemOpFlg = false;
                                v_ItemOption_Index = "";
                                v_ItemOption_Name = "";
                                v_ItemOption_value = "";
                                v_ItemOption_price = "";
                            }

                            // Cleared after every end tag, so text following a closing tag is not
                            // filed under that tag.
                            currentTag = "";
                            // When Detail closes, the current order totals are written onto every
                            // model already built whose OrderId equals the orderid argument
                            // exactly. The Item copies hold only values read before each Item
                            // closed, so totals that appear after the items reach the models
                            // through this step. A reply OrderId that differs from the argument in
                            // any character leaves those models unchanged.
                            if (xr.Name == "Detail")
                            {
                                // FindAll returns the same model instances held in modelList.
                                // Assigning properties in the loop therefore updates the list
                                // entries directly.
                                var tempModels = modelList.FindAll(x => x.OrderId == orderid);
                                foreach (OrderDetailModel model in tempModels)
                                {
                                    model.PayCharge = v_PayCharge;
                                    model.ShipCharge = v_ShipCharge;
                                    model.GiftWrapCharge = v_GiftWrapCharge;
                                    model.Discount = v_Discount;
                                    model.Adjustments = v_Adjustments;
                                    model.SettleAmount = v_SettleAmount;
                                    model.UsePoint = v_UsePoint;
                                    model.TotalPrice = v_TotalPrice;
                                    model.SettlePayAmount = v_SettlePayAmount;
                                    model.IsGetPointFixAll = v_IsGetPointFixAll;
                                    model.TotalMallCouponDiscount = v_TotalMallCouponDiscount;
                                }
                                // The totals are cleared after being applied, so any Item that
                                // closes after this point starts with empty totals instead of this
                                // Detail's values.
                                v_PayCharge = "";
                                v_ShipCharge = "";
                                v_GiftWrapCharge = "";
                                v_Discount = "";
                                v_Adjustments = "";
                                v_SettleAmount = "";
                                v_UsePoint = "";
                                v_TotalPrice = "";
                                v_SettlePayAmount = "";
                                v_IsGetPointFixAll = "";
                                v_TotalMallCouponDiscount = "";
                            }
                            break;
                        // Read does not stop on attribute nodes, so this case never does any work.
                        // Attributes in the reply are not read by this method.
                        case XmlNodeType.Attribute:
                            break;
                    }
                    // Stops the loop right after the node that set bContinue to false, a non-OK
                    // Status. Nothing else ends the loop early.
                    if(!bContinue)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure sets msg to the bare exception message. This covers the request, the
                // certificate, an HTTP error status and malformed XML alike. Items already added
                // stay in the returned list.
                msg = ex.Message;
            }
            finally
            {
                // The finally block runs on every path. It closes the response whenever one was
                // obtained, whether parsing finished, stopped on Status or threw.
                if (res != null) res.Close();
            }
            // Returned on every path. An empty list with an empty msg means the reply had no Item
            // elements or its Status was not OK.
            return modelList;
        }
    }
}
