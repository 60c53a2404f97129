/*
 * Reads shipment rows from an Excel worksheet, picks those ready for a shipping confirmation,
 * groups their tracking numbers by order, builds an Amazon OrderFulfillment XML feed and submits
 * it through Marketplace Web Service, returning the feed submission ID. When asked, it first
 * refreshes each row's status column from Amazon order data, so that refresh decides which rows
 * qualify. Control runs POST, then CreateShippingXML, then SubmitOrderFulfillment, then
 * OrderFulfillmentSubmitFeed. Every stage resets the msg out parameter, and a non-empty msg marks
 * failure, which stops the chain. The sheet must hold headers in row 1 and data from row 2 down to
 * the first row with a blank order ID.
 */
using MarketplaceWebService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace ECAddin.Amazon.Control
{
    public static class 配送番号返却
    {
        /// <summary>
        /// Returns true only if every read, the XML build and the submission leave no failure.
        /// FeedSubmissionId is filled only when submission is reached. COL結果列 is the column after
        /// the first empty header cell; it is handed back to the caller and is not written here.
        /// flgPAID turns on the status refresh from Amazon before rows are chosen.
        /// </summary>
        public static bool POST(Microsoft.Office.Interop.Excel.Worksheet xlWSA, ECAddin.DORDAVIO.Model.StoreAmazonAppConfModel stramzappcnfmdl, out string msg, out string FeedSubmissionId, out string COL結果列, bool flgPAID = false)
        {
            // blnSts is the overall result, cleared by any failing step. blnExt is the loop-exit
            // flag reused by every row scan below.
            bool blnSts = true;
            bool blnExt = false;

            msg = "";
            FeedSubmissionId = "";
            COL結果列 = "";

            // Each lookup result is later concatenated with a row number, so it serves as a column
            // letter for the matching header text.
            string strListAllAMZ注文番号 = ECAddin.DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "注文番号", 1, 100);
            string strListAfterAMZ出荷日 = ECAddin.DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "出荷日", 1, 100);
            string strListAfterAMZ分送番号 = ECAddin.DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "配送番号", 1, 100);
            string strListAllAMZ企業名 = ECAddin.DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "運送会社", 1, 100);
            string strListAllAMZ状態 = ECAddin.DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "状態", 1, 100);
            string strListAllAMZ説明 = "";

            // Walks row 1 rightward from column A until the first empty header cell, with no upper
            // bound. Example: headers in A–F and G empty give G for skip messages and H for
            // COL結果列.
            int intCol = 0;
            while (!blnExt)
            {
                intCol++;
                string strCol = ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(intCol);
                // Prefixing and suffixing "" turns a null Value2 from an empty cell into "", so
                // empty cells compare equal to "".
                if ("" + xlWSA.Range[strCol + "1"].Value2 + "" == "")
                {
                    strListAllAMZ説明 = strCol;
                    COL結果列 = ECAddin.DORDAVIO.Control.ExcelCtrl.R1ToA(intCol+1);

                    break;
                }
            }

            blnExt = false;
            int intCount = 0;
            // Holds sheet row numbers (Excel rows, starting at 2) whose status and tracking number
            // qualify for upload.
            List<int> アップは配送番号を取れる列 = new List<int>();
            // Holds one model per order ID; its CarrierLst carries every qualifying tracking
            // number of that order.
            List<ECAddin.Amazon.Model.配送番号返却モデル> lst配送番号返却モデル = new List<ECAddin.Amazon.Model.配送番号返却モデル>();
            intCount = 1;

            // The status refresh has to run before the main scan, because the scan reads the
            // status column this block overwrites.
            if (flgPAID) {

                //マーチャンイトから、情報取得
                blnExt = false;
                List<ECAddin.Amazon.Model.状態モデル> ans = new List<ECAddin.Amazon.Model.状態モデル>();
                List<string> lstAmazonOrderID = new List<string>();
                intCount = 1;
                while (!blnExt)
                {
                    intCount++;
                    string bufAmazonOrderID = xlWSA.Range[strListAllAMZ注文番号 + intCount.ToString(), Type.Missing].Value2 + "";
                    if (bufAmazonOrderID != "")
                    {
                        // Duplicates are removed only within the current batch, since the list is
                        // cleared after each call. An order whose rows straddle a batch boundary
                        // can be requested twice, and ans then holds it twice.
                        if (!lstAmazonOrderID.Contains(bufAmazonOrderID))
                        {
                            lstAmazonOrderID.Add(bufAmazonOrderID);
                        }
                        // Orders are fetched in batches of 99 distinct IDs. Example: 250 distinct
                        // IDs give calls of 99 and 99 here, and the last 52 are sent after the
                        // loop.
                        if (lstAmazonOrderID.Count >= 99)
                        {
                            var resp = 注文制御.GetOrders(stramzappcnfmdl.マーチャントID, stramzappcnfmdl.AWSアクセスキー, stramzappcnfmdl.シークレットキー, lstAmazonOrderID, out msg);
                            foreach (var order in resp.GetOrderResult.Orders)
                            {
                                ECAddin.Amazon.Model.状態モデル mdl = new ECAddin.Amazon.Model.状態モデル();
                                mdl.AmazonOrderID = order.AmazonOrderId;
                                mdl.OrderStatus = order.OrderStatus;

                                ans.Add(mdl);
                            }
                            lstAmazonOrderID.Clear();
                        }
                    }
                    else
                    {
                        blnExt = true;
                    }
                }

                // Sends the partial batch left when the blank row ended the loop.
                if (lstAmazonOrderID.Count > 0)
                {
                    var resp = 注文制御.GetOrders(stramzappcnfmdl.マーチャントID, stramzappcnfmdl.AWSアクセスキー, stramzappcnfmdl.シークレットキー, lstAmazonOrderID, out msg);
                    foreach (var order in resp.GetOrderResult.Orders)
                    {
                        ECAddin.Amazon.Model.状態モデル mdl = new ECAddin.Amazon.Model.状態モデル();
                        mdl.AmazonOrderID = order.AmazonOrderId;
                        mdl.OrderStatus = order.OrderStatus;

                        ans.Add(mdl);
                    }
                }

                // Second pass over the same rows writes each fetched OrderStatus into that row's
                // status column. Rows whose ID came back in no result keep their old value.
                blnExt = false;
                intCount = 1;
                while (!blnExt)
                {
                    intCount++;
                    string bufAmazonOrderID = xlWSA.Range[strListAllAMZ注文番号 + intCount.ToString(), Type.Missing].Value2 + "";

                    // Find returns the first status model with this ID, so a duplicated fetch
                    // still writes one value.
                    var sltAns = ans.Find(x => x.AmazonOrderID == bufAmazonOrderID);

                    if (sltAns != null && sltAns.AmazonOrderID == bufAmazonOrderID)
                    {
                        xlWSA.Range[strListAllAMZ状態 + intCount.ToString(), Type.Missing].Value2 = sltAns.OrderStatus;
                    }

                    // The blank-ID check comes after the lookup, and the row that ends the scan
                    // gets no write unless some fetched order had an empty ID.
                    if (bufAmazonOrderID == "")
                    {
                        blnExt = true;
                        break;
                    }


                }
            }

            try
            {
                // The main scan reads rows from 2 and stops at the first blank order ID, so rows
                // after a gap are never considered.
                intCount = 1;
                blnExt = false;
                while (!blnExt)
                {
                    intCount++;
                    try
                    {
                        ECAddin.Amazon.Model.配送番号返却モデル mdl = new ECAddin.Amazon.Model.配送番号返却モデル();

                        mdl.AmazonOrderID = xlWSA.Range[strListAllAMZ注文番号 + intCount.ToString(), Type.Missing].Value2 + "";
                        mdl.FulfillmentDate = xlWSA.Range[strListAfterAMZ出荷日 + intCount.ToString(), Type.Missing].Value2 + "";
                        mdl.ShipperTrackingNumber = xlWSA.Range[strListAfterAMZ分送番号 + intCount.ToString(), Type.Missing].Value2 + "";
                        mdl.CarrierName = xlWSA.Range[strListAllAMZ企業名 + intCount.ToString(), Type.Missing].Value2 + "";


                        if (mdl.AmazonOrderID == "")
                        {
                            blnExt = true;
                            break;
                        }


                        string strStatus = xlWSA.Range[strListAllAMZ状態 + intCount.ToString(), Type.Missing].Value2 + "";

                        // A row qualifies only with a tracking number and a status of UNSHIPPED in
                        // any letter case, or the literal "対象" or "返却". Example: "Unshipped" with
                        // tracking "1234" is queued, while "Shipped", or "対象" with a blank
                        // tracking cell, gets the skip text.
                        if ((strStatus.ToUpper() == "UNSHIPPED" || strStatus == "対象" || strStatus == "返却") && mdl.ShipperTrackingNumber != "")
                        {
                            アップは配送番号を取れる列.Add(intCount);
                        }
                        else
                        {
                            // The skip text goes into the description column found from the first
                            // empty header, so it lands beside the data and not over it.
                            xlWSA.Range[strListAllAMZ説明 + intCount.ToString(), Type.Missing].Value2 = "状態が対象外のため処理をスキップしました。";
                        }
                    }
                    catch (Exception ex)
                    {
                        // A read failure records the code 300 message and ends the scan; with
                        // blnSts false nothing is grouped or submitted.
                        msg = "配送番号返却(300)：" + ex.Message;

                        blnSts = false;
                        blnExt = true;
                    }

                }


                if (blnSts)
                {
                    intCount = 1;

                    // Eligible rows are visited in sheet order, so the first qualifying row of
                    // each order builds that order's model.
                    foreach (int intRow in アップは配送番号を取れる列)
                    {
                        intCount++;
                        try
                        {
                            ECAddin.Amazon.Model.配送番号返却モデル mdl = new ECAddin.Amazon.Model.配送番号返却モデル();

                            mdl.AmazonOrderID = xlWSA.Range[strListAllAMZ注文番号 + intRow.ToString(), Type.Missing].Value2 + "";
                            //同じ注文の2行目以降は、1行目で全行の追跡番号を集めたので飛ばす
                            if (lst配送番号返却モデル.Exists(x => x.AmazonOrderID == mdl.AmazonOrderID))
                            {
                                continue;
                            }
                            // These fields are stored on the model, but the XML builder reads only
                            // AmazonOrderID and CarrierLst.
                            mdl.FulfillmentDate = xlWSA.Range[strListAfterAMZ出荷日 + intRow.ToString(), Type.Missing].Value2 + "";
                            mdl.ShipperTrackingNumber = xlWSA.Range[strListAfterAMZ分送番号 + intRow.ToString(), Type.Missing].Value2 + "";
                            mdl.CarrierName = xlWSA.Range[strListAllAMZ企業名 + intRow.ToString(), Type.Missing].Value2 + "";



                            //1件の配送に対して複数の列がある場合
                            intCount = 0;
                            // Rescans the whole sheet from row 1 to the first blank order ID and
                            // collects a carrier entry from every qualifying row with this order
                            // ID, the current row included. Example: order X in rows 3, 5 and 8
                            // with row 5 not qualifying gives entries from rows 3 and 8.
                            blnExt = false;
                            while (!blnExt)
                            {
                                intCount++;
                                try
                                {
                                    string strExtraRNo = xlWSA.Range[strListAllAMZ注文番号 + intCount.ToString(), Type.Missing].Value2 + "";
                                    if (strExtraRNo == "")
                                    {
                                        blnExt = true;

                                        break;
                                    }

                                    // Requiring the row to be in the eligible list keeps skipped
                                    // rows of the same order out of the feed.
                                    if (strExtraRNo == mdl.AmazonOrderID && アップは配送番号を取れる列.Contains(intCount))
                                    {
                                        ECAddin.Amazon.Model.CarrierModel carrier = new ECAddin.Amazon.Model.CarrierModel();
                                        carrier.ShipperTrackingNumber = xlWSA.Range[strListAfterAMZ分送番号 + intCount.ToString(), Type.Missing].Value2 + "";
                                        carrier.CarrierName = xlWSA.Range[strListAllAMZ企業名 + intCount.ToString(), Type.Missing].Value2 + "";

                                        // A tracking number repeated on several rows of one order
                                        // is kept once.
                                        if (!mdl.CarrierLst.Exists(x => x.ShipperTrackingNumber == carrier.ShipperTrackingNumber))
                                        {
                                            mdl.CarrierLst.Add(carrier);
                                        }

                                    }

                                }
                                catch (Exception ex)
                                {
                                    // A failing row records the code 200 message and the scan goes
                                    // on. blnSts is now false, so the XML step is skipped.
                                    msg = "配送番号返却(200):" + ex.Message;

                                    blnSts = false;
                                }
                            }

                            // Adding the model only after its rows are gathered is what makes the
                            // existence check above skip that order's later rows.
                            lst配送番号返却モデル.Add(mdl);
                        }
                        catch
                        {
                            // Any other per-row failure fails the run without setting msg, which
                            // keeps whatever text it held before.
                            blnSts = false;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-row handlers and reports them with the code 100
                // message.
                msg = "配送番号返却(100):" + ex.Message;

                blnSts = false;
            }


            // XML is built and sent only when every reading step succeeded.
            if (blnSts)
            {
                //XML 作成
                string xmlstr = "";
                System.IO.Stream st = CreateShippingXML(lst配送番号返却モデル, stramzappcnfmdl.マーチャントID, out msg, out xmlstr);

                // CreateShippingXML fills msg on any per-message or whole-document error, so even
                // one failed order stops submission.
                if (msg != "")
                {
                    blnSts = false;
                }
                else
                {
                    //Submit to Amazon
                    FeedSubmissionId = SubmitOrderFulfillment(stramzappcnfmdl, st, out msg);
                    // A service error returns an empty ID with details in msg, and any other
                    // exception returns "Error" with its message; both fail the run. A response
                    // without an ID and without an exception returns "" and success.
                    if (msg != "")
                    {
                        blnSts = false;
                    }

                }

            }

            return blnSts;

        }

        /// <summary>
        /// Builds the feed document in memory and returns it rewound to the start. Failures are
        /// reported through msg and never thrown, so the caller must check msg before using the
        /// stream. An empty list still yields an envelope with header and message type but no
        /// Message elements.
        /// </summary>
        private static System.IO.Stream CreateShippingXML(List<ECAddin.Amazon.Model.配送番号返却モデル> lst, string MerchantID, out string msg, out string xmlstr)
        {

            // Created outside the try, so the caller always receives a stream, empty or partial if
            // building failed.
            System.IO.Stream st = new System.IO.MemoryStream();
            msg = "";
            xmlstr = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);

                XmlElement AmazonEnvelope = xmlDoc.CreateElement("AmazonEnvelope");
                AmazonEnvelope.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // Passing the XML Schema instance namespace binds this attribute to the xsi prefix
                // declared on the line above.
                AmazonEnvelope.SetAttribute("noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance", "amzn-envelope.xsd");

                XmlElement Header = xmlDoc.CreateElement("Header");
                XmlElement DocumentVersion = xmlDoc.CreateElement("DocumentVersion");
                DocumentVersion.InnerText = "1.01";
                XmlElement MerchantIdentifier = xmlDoc.CreateElement("MerchantIdentifier");
                MerchantIdentifier.InnerText = MerchantID;

                Header.AppendChild(DocumentVersion);
                Header.AppendChild(MerchantIdentifier);

                AmazonEnvelope.AppendChild(Header);

                XmlElement MessageType = xmlDoc.CreateElement("MessageType");
                MessageType.InnerText = "OrderFulfillment";
                AmazonEnvelope.AppendChild(MessageType);

                // One Message is emitted per order and tracking-number pair. Example: order A with
                // two tracking numbers and order B with one give MessageIDs 1 and 2 for A and 3
                // for B.
                int cnt = 0;
                //追跡番号ごとに1メッセージ（FulfillmentData は運送会社と追跡番号を1組だけ持つ）
                foreach (var l in lst)
                foreach (var lc in l.CarrierLst)
                {
                    // The counter rises before the try, so a failed message still uses up its ID
                    // and the IDs stay unique across the envelope.
                    cnt++;
                    try
                    {
                        XmlElement Message = xmlDoc.CreateElement("Message");
                        XmlElement MessageID = xmlDoc.CreateElement("MessageID");
                        MessageID.InnerText = cnt.ToString();

                        XmlElement OperationType = xmlDoc.CreateElement("OperationType");
                        OperationType.InnerText = "Update";

                        XmlElement OrderFulfillment = xmlDoc.CreateElement("OrderFulfillment");

                        XmlElement AmazonOrderID = xmlDoc.CreateElement("AmazonOrderID");
                        AmazonOrderID.InnerText = l.AmazonOrderID;
                        OrderFulfillment.AppendChild(AmazonOrderID);

                        XmlElement FulfillmentDate = xmlDoc.CreateElement("FulfillmentDate");
                        // The date comes from the local clock when the document is built, not from
                        // the model, and the +09:00 offset is fixed text, not read from the
                        // machine's time zone.
                        FulfillmentDate.InnerText = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss") + "+09:00";
                        OrderFulfillment.AppendChild(FulfillmentDate);

                        XmlElement FulfillmentData = xmlDoc.CreateElement("FulfillmentData");

                        XmlElement CarrierName = xmlDoc.CreateElement("CarrierName");
                        CarrierName.InnerText = lc.CarrierName;
                        FulfillmentData.AppendChild(CarrierName);

                        XmlElement ShipperTrackingNumber = xmlDoc.CreateElement("ShipperTrackingNumber");
                        ShipperTrackingNumber.InnerText = lc.ShipperTrackingNumber;
                        FulfillmentData.AppendChild(ShipperTrackingNumber);

                        OrderFulfillment.AppendChild(FulfillmentData);

                        Message.AppendChild(MessageID);
                        Message.AppendChild(OperationType);
                        Message.AppendChild(OrderFulfillment);
                        AmazonEnvelope.AppendChild(Message);
                    }
                    catch (Exception)
                    {
                        // Collects the order IDs of failed messages, comma-separated. The order's
                        // other messages are still attempted.
                        msg += l.AmazonOrderID + ", ";
                    }
                }

                // The declaration is appended before the root so it comes first in the saved
                // document.
                xmlDoc.AppendChild(xmlDec);
                xmlDoc.AppendChild(AmazonEnvelope);

                xmlDoc.Save(st);

                xmlstr = xmlDoc.InnerXml;

                // Saving leaves the position at the end, so it is rewound for the MD5 hash and the
                // upload to read from the start.
                st.Position = 0;
            }
            catch (Exception err)
            {
                // Whole-document error text is appended after any per-order IDs already collected.
                msg += err.Message;

            }

            return st;

        }

        /// <summary>
        /// Sends the feed stream as an order fulfillment feed for one marketplace using the stored
        /// credentials. It returns the submission ID, or "Error" with msg set when any exception
        /// escapes the submit call.
        /// </summary>
        private static string SubmitOrderFulfillment(ECAddin.DORDAVIO.Model.StoreAmazonAppConfModel stramzappcnfmdl, System.IO.Stream sxml, out string msg)
        {
            msg = "";

            try
            {
                MarketplaceWebServiceConfig config = new MarketplaceWebServiceConfig();
                // The service endpoint is fixed to the Japan MWS host, whatever marketplace ID the
                // configuration holds.
                config.ServiceURL = "https://mws.amazonservices.jp";

                // The two text arguments are the application name and version that the MWS client
                // sends with each request.
                MarketplaceWebService.MarketplaceWebService service =
                    new MarketplaceWebServiceClient(stramzappcnfmdl.AWSアクセスキー, stramzappcnfmdl.シークレットキー
                        , "ShopToolAMZ", "ShopToolAMZ202003", config);

                MarketplaceWebService.Model.SubmitFeedRequest request =
                    new MarketplaceWebService.Model.SubmitFeedRequest();
                request.Merchant = stramzappcnfmdl.マーチャントID;
                request.MarketplaceIdList = new MarketplaceWebService.Model.IdList();
                request.MarketplaceIdList.Id = new List<string>(new string[] { stramzappcnfmdl.マーケットプレイスID });
                request.FeedContent = sxml;
                // Hashing reads the whole stream, so the position has to be reset on the next line
                // or the upload would send nothing.
                request.ContentMD5 = MarketplaceWebServiceClient.CalculateContentMD5(request.FeedContent);
                request.FeedContent.Position = 0;
                request.FeedType = "_POST_ORDER_FULFILLMENT_DATA_";

                // Errors of type MarketplaceWebServiceException are handled inside this call, and
                // any other exception reaches the catch below.
                return OrderFulfillmentSubmitFeed(service, request, out msg);

            }
            catch (Exception ex)
            {
                msg = ex.Message;

                return "Error";
            }
        }

        /// <summary>
        /// Submits the request, writes the response fields to the console and keeps only the
        /// FeedSubmissionId. An empty string is returned when the response has no ID or the service
        /// raised an error.
        /// </summary>
        static string OrderFulfillmentSubmitFeed(MarketplaceWebService.MarketplaceWebService service, MarketplaceWebService.Model.SubmitFeedRequest request, out string msg)
        {
            string tmpFeedSubmissionId = "";
            msg = "";
            try
            {

                // Only MarketplaceWebServiceException is caught here; other exception types pass
                // up to SubmitOrderFulfillment's catch.
                MarketplaceWebService.Model.SubmitFeedResponse response = service.SubmitFeed(request);

                Console.WriteLine("Service Response");
                Console.WriteLine("=============================================================================");
                Console.WriteLine();

                Console.WriteLine("        SubmitFeedResponse");
                if (response.IsSetSubmitFeedResult())
                {
                    Console.WriteLine("            SubmitFeedResult");
                    MarketplaceWebService.Model.SubmitFeedResult submitFeedResult = response.SubmitFeedResult;
                    if (submitFeedResult.IsSetFeedSubmissionInfo())
                    {
                        Console.WriteLine("                FeedSubmissionInfo");
                        MarketplaceWebService.Model.FeedSubmissionInfo feedSubmissionInfo = submitFeedResult.FeedSubmissionInfo;
                        if (feedSubmissionInfo.IsSetFeedSubmissionId())
                        {
                            Console.WriteLine("                    FeedSubmissionId");
                            Console.WriteLine("                        {0}", feedSubmissionInfo.FeedSubmissionId);
                            // This is the only response value the caller gets back; everything
                            // else is console output.
                            tmpFeedSubmissionId = feedSubmissionInfo.FeedSubmissionId;
                        }
                        if (feedSubmissionInfo.IsSetFeedType())
                        {
                            Console.WriteLine("                    FeedType");
                            Console.WriteLine("                        {0}", feedSubmissionInfo.FeedType);
                        }
                        if (feedSubmissionInfo.IsSetSubmittedDate())
                        {
                            Console.WriteLine("                    SubmittedDate");
                            Console.WriteLine("                        {0}", feedSubmissionInfo.SubmittedDate);
                        }
                        if (feedSubmissionInfo.IsSetFeedProcessingStatus())
                        {
                            Console.WriteLine("                    FeedProcessingStatus");
                            Console.WriteLine("                        {0}", feedSubmissionInfo.FeedProcessingStatus);
                        }
                        if (feedSubmissionInfo.IsSetStartedProcessingDate())
                        {
                            Console.WriteLine("                    StartedProcessingDate");
                            Console.WriteLine("                        {0}", feedSubmissionInfo.StartedProcessingDate);
                        }
                        if (feedSubmissionInfo.IsSetCompletedProcessingDate())
                        {
                            Console.WriteLine("                    CompletedProcessingDate");
                            Console.WriteLine("                        {0}", feedSubmissionInfo.CompletedProcessingDate);
                        }
                    }
                }
                if (response.IsSetResponseMetadata())
                {
                    Console.WriteLine("            ResponseMetadata");
                    MarketplaceWebService.Model.ResponseMetadata responseMetadata = response.ResponseMetadata;
                    if (responseMetadata.IsSetRequestId())
                    {
                        Console.WriteLine("                RequestId");
                        Console.WriteLine("                    {0}", responseMetadata.RequestId);
                    }
                }
                Console.WriteLine("            ResponseHeaderMetadata");
                Console.WriteLine("                RequestId");
                // Unlike the fields above, the header metadata is read without an IsSet check.
                Console.WriteLine("                    " + response.ResponseHeaderMetadata.RequestId);
                Console.WriteLine("                ResponseContext");
                Console.WriteLine("                    " + response.ResponseHeaderMetadata.ResponseContext);
                Console.WriteLine("                Timestamp");
                Console.WriteLine("                    " + response.ResponseHeaderMetadata.Timestamp);
            }
            catch (MarketplaceWebServiceException ex)
            {
                // Builds a multi-line message from the exception's status, error code, type,
                // request ID, XML and header metadata. The returned ID stays empty, so the caller
                // relies on msg to spot the failure.
                msg = "Caught Exception " + ex.Message;
                msg += ("\r\nResponse Status Code: " + ex.StatusCode);
                msg += ("\r\nError Code: " + ex.ErrorCode);
                msg += ("\r\nError Type: " + ex.ErrorType);
                msg += ("\r\nRequest ID: " + ex.RequestId);
                msg += ("\r\nXML: " + ex.XML);
                msg += ("\r\nResponseHeaderMetadata: " + ex.ResponseHeaderMetadata);

            }
            return tmpFeedSubmissionId;

        }

    }
}
