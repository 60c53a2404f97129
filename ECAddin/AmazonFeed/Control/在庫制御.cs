/*
 * Reads SKU, stock count and lead-time columns from an Excel sheet, turns the rows into an
 * inventory feed XML stream, submits it to Amazon Marketplace Web Service and writes the response
 * back into the sheet. UpdateCtrl collects rows into 在庫モデル objects and calls SubmitFeedInventory
 * only when reading raised no error and found at least one row. SubmitFeedInventory builds the XML
 * through CreateInventoryXML and passes the stream to SubmitInventory. SubmitInventory builds the
 * client and request and hands them to InvokeSubmitFeed, which logs response fields into column E.
 * Each step reports its outcome as a bool result plus an out message string.
 */
using ECAddin.AmazonFeed.Model;
using MarketplaceWebService.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;

namespace ECAddin.AmazonFeed.Control
{
    public static class 在庫制御
    {
        /// <summary>
        /// Returns true when the sheet was read and then either had no data rows or the submission
        /// succeeded. msg carries the failure text that reaches the caller. A blank code cell in
        /// row 2 means an empty sheet: the method returns true without contacting the service.
        /// </summary>
        public static bool UpdateCtrl(Excel.Worksheet xlWSA, string SellerId, string MarketPlaceIDKey, string AWSAccessKeyId, string SecretKey, out string msg, out string inventorydetail)
        {
            msg = "";
            inventorydetail = "";
            bool ret = true;
            bool done = false;

            List<在庫モデル> lst在庫モデル = new List<在庫モデル>();
            try
            {
                //在庫データ作成
                string ColCode = DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "コード", 1, 16000);
                // The headers are looked up in row 1, and an empty string back is treated as "not
                // found" by the checks below.
                string ColQuantity = DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "在庫数", 1, 16000);
                string ColFulfillmentLatency = DORDAVIO.Control.ExcelCtrl.SearchCOLPosition(xlWSA, "出荷作業日数", 1, 16000);
                // Each missing header sets done, so the row loop never runs. The checks run in
                // order, so when several headers are missing, msg ends up with the 出荷作業日数 message,
                // the last one tested.
                if (ColCode == "")
                {
                    done = true;
                    ret = false;
                    msg = "１行目に「コード」列が見つかりません。";
                }
                if (ColQuantity == "")
                {
                    done = true;
                    ret = false;
                    msg = "１行目に「在庫数」列が見つかりません。";
                }
                if (ColFulfillmentLatency == "")
                {
                    done = true;
                    ret = false;
                    msg = "１行目に「出荷作業日数」列が見つかりません。";
                }


                // Row 1 holds the headers, so the pre-increment makes row 2 the first data row.
                // Cells are addressed by joining the returned column label with the row number,
                // e.g. "B" and 5 give "B5".
                int RowPos = 1;
                while (done == false)
                {
                    RowPos++;
                    // Appending "" turns the null Value2 of an empty cell into "" and a numeric
                    // cell into its text, so every cell is then handled as a string.
                    string SKU = xlWSA.Range[ColCode + RowPos.ToString()].Value2 + "";
                    string strQuantity = xlWSA.Range[ColQuantity + RowPos.ToString()].Value2 + "";
                    string strFulfillmentLatency = xlWSA.Range[ColFulfillmentLatency + RowPos.ToString()].Value2 + "";


                    // The first blank code cell ends the scan, so rows after a gap are never read.
                    if (SKU == "")
                    {
                        done = true;
                    }
                    else
                    {
                        // A blank quantity gets an explicit "0". Text such as "12.5" or "abc"
                        // makes Convert.ToInt32 throw and also ends up as 0.
                        if (strQuantity == null || strQuantity == "")
                        {
                            strQuantity = "0";
                        }

                        在庫モデル md = new 在庫モデル();
                        md.SKU = SKU;
                        try
                        {
                            md.Quantity = Convert.ToInt32(strQuantity);
                        }
                        catch
                        {
                            md.Quantity = 0;
                        }
                        // A blank lead-time cell has no explicit default: Convert.ToInt32("")
                        // throws FormatException, and the catch sets 0.
                        try
                        {
                            md.FulfillmentLatency = Convert.ToInt32(strFulfillmentLatency);
                        }
                        catch
                        {

                            md.FulfillmentLatency = 0;
                        }

                        lst在庫モデル.Add(md);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception while reading, such as an Excel COM error, makes ret false, so the
                // rows gathered so far are not sent.
                ret = false;
                msg = ex.Message;
            }

            //Amazonに送信開始
            if (ret && msg == "" && lst在庫モデル.Count > 0)
            {
                // The submission result and message replace those of the read phase and become
                // UpdateCtrl's return value.
                string xmlstr = "";
                ret = SubmitFeedInventory(xlWSA, lst在庫モデル, SellerId, MarketPlaceIDKey, AWSAccessKeyId, SecretKey, out msg, out xmlstr);
            }
            return ret;
        }
        /// <summary>
        /// Builds the XML and submits it. A non-empty message from CreateInventoryXML counts as
        /// failure and nothing is sent, whether it lists failed SKUs or holds an exception text.
        /// xmlstr receives the serialized document whenever the build got as far as saving it.
        /// </summary>
        public static bool SubmitFeedInventory(Excel.Worksheet xlWSA, List<在庫モデル> lst, string SellerId, string MarketPlaceIDKey, string AWSAccessKeyId, string SecretKey, out string msg, out string xmlstr)
        {
            bool ret = true;
            msg = "";
            xmlstr = "";

            try
            {
                Stream sxml = CreateInventoryXML(lst, out msg, out xmlstr);
                if (msg != "")
                {
                    ret = false;
                }
                if (ret)
                {
                    StreamWriter writer = new StreamWriter(sxml, new System.Text.UTF8Encoding(false));

                    // The stream from CreateInventoryXML is already rewound to position 0 and is
                    // passed on as is.
                    ret = SubmitInventory(xlWSA, sxml, SellerId, MarketPlaceIDKey, AWSAccessKeyId, SecretKey, out msg);
                }
            }
            catch (Exception ex)
            {
                // An exception here returns false and leaves msg as the last completed step set
                // it.
                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// Returns a MemoryStream holding the document as UTF-8 text without a byte order mark,
        /// rewound to 0. An item whose elements fail to build is left out, and its SKU is appended
        /// to msg as "SKU, ". A failure of the whole build appends the exception message instead.
        /// Callers treat any non-empty msg as failure.
        /// </summary>
        public static Stream CreateInventoryXML(List<在庫モデル> lst, out string msg, out string xmlstr)
        {
            Stream stream = new MemoryStream();
            msg = "";
            xmlstr = "";
            try
            {

                XmlDocument doc = new XmlDocument();
                //宣言部作成
                XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                //ドキュメント要素追加
                XmlElement envelopeElement = doc.CreateElement("AmazonEnvelope");

                // The xsi prefix is declared on the root, and the schema-location attribute is
                // given the same namespace URI as that prefix.
                envelopeElement.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                envelopeElement.SetAttribute("noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance", "amzn-envelope.xsd");

                // The header holds a fixed document version and a fixed merchant identifier text;
                // neither comes from the caller's seller id.
                XmlElement headerElement = doc.CreateElement("Header");
                XmlElement versionElement = doc.CreateElement("DocumentVersion");
                versionElement.InnerText = "1.01";
                XmlElement merchantElement = doc.CreateElement("MerchantIdentifier");
                merchantElement.InnerText = "ListingsContentHandler";

                headerElement.AppendChild(versionElement);
                headerElement.AppendChild(merchantElement);
                envelopeElement.AppendChild(headerElement);


                // MessageType is appended before the loop, so it comes before every Message
                // element.
                XmlElement messageTypeElement = doc.CreateElement("MessageType");
                messageTypeElement.InnerText = "Inventory";
                envelopeElement.AppendChild(messageTypeElement);

                // cnt numbers messages from 1 in list order: three items get MessageID 1, 2 and 3.
                // It is incremented before the try, so a skipped item still uses up its number.
                int cnt = 0;
                foreach (在庫モデル md in lst)
                {
                    cnt++;
                    try
                    {
                        XmlElement mesElement = doc.CreateElement("Message");

                        XmlElement mesidElement = doc.CreateElement("MessageID");
                        mesidElement.InnerText = cnt.ToString();
                        XmlElement inventoryElement = doc.CreateElement("Inventory");
                        XmlElement skuElement = doc.CreateElement("SKU");
                        skuElement.InnerText = md.SKU;
                        inventoryElement.AppendChild(skuElement);

                        XmlElement quantityElement = doc.CreateElement("Quantity");
                        quantityElement.InnerText = md.Quantity.ToString();
                        inventoryElement.AppendChild(quantityElement);

                        XmlElement flElement = doc.CreateElement("FulfillmentLatency");
                        flElement.InnerText = md.FulfillmentLatency.ToString();
                        inventoryElement.AppendChild(flElement);

                        mesElement.AppendChild(mesidElement);
                        mesElement.AppendChild(inventoryElement);
                        // The message is appended only after all its children are built, so a
                        // failed item leaves no partial Message in the document.
                        envelopeElement.AppendChild(mesElement);

                    }
                    catch (Exception ex)
                    {
                        // Failed SKUs accumulate here, and the loop continues with the next item.
                        msg += md.SKU + ", ";
                    }
                }

                // The declaration is appended before the envelope, so it becomes the document's
                // first node.
                doc.AppendChild(dec);
                doc.AppendChild(envelopeElement);
                doc.Save(stream);
                // xmlstr takes InnerXml, which includes the declaration.
                xmlstr = doc.InnerXml;

                // InnerXml is written again through a UTF-8 encoder without a byte order mark.
                // Disposing the writer flushes it into memoryStream before ToArray. The copied
                // array outlives the disposal of memoryStream.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (StreamWriter writer = new StreamWriter(memoryStream, new System.Text.UTF8Encoding(false)))
                    {
                        writer.Write(doc.InnerXml);
                    }
                    stream = new MemoryStream(memoryStream.ToArray());
                }
                // Rewinding lets the MD5 calculation and the upload both read from the start.
                stream.Position = 0;

            }
            catch (Exception ex)
            {
                msg += ex.Message;
            }
            return stream;
        }
        /// <summary>
        /// 在庫情報送信
        /// </summary>
        public static bool SubmitInventory(Excel.Worksheet xlWSA, Stream sxml, string SellerId, string MarketPlaceIDKey, string AWSAccessKeyId, string SecretKey, out string msg)
        {
            // Wraps the XML stream in an inventory availability feed request for a single
            // marketplace. Any exception during setup or submission becomes a false result
            // carrying its message.
            bool ret = true;
            try
            {
                msg = "";

                //ユーザー情報
                string awsAccessKeyId = AWSAccessKeyId;
                string awssecretKey = SecretKey;

                MarketplaceWebService.MarketplaceWebServiceConfig config = new MarketplaceWebService.MarketplaceWebServiceConfig();
                config.ServiceURL = "https://mws.amazonservices.jp";//ここで日本の場所を設定する
                // The third and fourth arguments are fixed application name and version strings,
                // not user data.
                MarketplaceWebService.MarketplaceWebService service = new MarketplaceWebService.MarketplaceWebServiceClient(awsAccessKeyId, awssecretKey, "PRIRITIX", "PRIRITIX202001", config);
                string sellerId = SellerId;
                string marketplaceId = MarketPlaceIDKey;

                SubmitFeedRequest request = new SubmitFeedRequest();

                request.Merchant = sellerId;
                request.MarketplaceIdList = new IdList();
                request.MarketplaceIdList.Id = new List<string>() { marketplaceId };
                request.FeedContent = sxml;
                // Computing the hash reads the stream, so the position is reset afterwards;
                // without this the upload would begin at the end of the content.
                request.ContentMD5 = MarketplaceWebService.MarketplaceWebServiceClient.CalculateContentMD5(request.FeedContent);
                request.FeedContent.Position = 0;

                request.FeedType = "_POST_INVENTORY_AVAILABILITY_DATA_";

                ret = InvokeSubmitFeed(xlWSA, service, request, out msg);

            }
            catch (Exception ex)
            {
                ret = false;
                msg = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Submits the request and logs the response into column E of the given sheet, one line per
        /// cell from E1 downward, overwriting existing values. headerCount is the last row written.
        /// Three fixed lines come first, then result and metadata lines only for fields that are
        /// set, then four response-header lines: with every field present the block fills E1 to
        /// E17, and with none it fills E1 to E7. Only MarketplaceWebServiceException is caught
        /// here; other exceptions reach SubmitInventory's handler.
        /// </summary>
        private static bool InvokeSubmitFeed(Excel.Worksheet xlWSA, MarketplaceWebService.MarketplaceWebService service, SubmitFeedRequest request, out string msg)
        {

            bool ret = true;
            msg = "";

            int headerCount = 0;
            try
            {
                SubmitFeedResponse response = service.SubmitFeed(request);

                headerCount++;
                xlWSA.Range["E" + headerCount.ToString()].Value2 = "Service Response";
                headerCount++;
                xlWSA.Range["E" + headerCount.ToString()].Value2 = "**************************************************************";
                headerCount++;
                xlWSA.Range["E" + headerCount.ToString()].Value2 = "SubmitFeedResponse";
                // Each nested block writes only when its IsSet check passes, so later lines move
                // up when fields are absent.
                if (response.IsSetSubmitFeedResult())
                {

                    headerCount++;
                    xlWSA.Range["E" + headerCount.ToString()].Value2 = "SubmitFeedResult";
                    SubmitFeedResult submitFeedResult = response.SubmitFeedResult;
                    if (submitFeedResult.IsSetFeedSubmissionInfo())
                    {

                        headerCount++;
                        xlWSA.Range["E" + headerCount.ToString()].Value2 = "FeedSubmissionInfo";
                        FeedSubmissionInfo feedSubmissionInfo = submitFeedResult.FeedSubmissionInfo;
                        if (feedSubmissionInfo.IsSetFeedSubmissionId())
                        {
                            headerCount++;
                            xlWSA.Range["E" + headerCount.ToString()].Value2 = "FeedSubmissionId=" + feedSubmissionInfo.FeedSubmissionId + "";
                        }
                        if (feedSubmissionInfo.IsSetFeedType())
                        {
                            headerCount++;
                            xlWSA.Range["E" + headerCount.ToString()].Value2 = "FeedType=" + feedSubmissionInfo.FeedType + "";
                        }
                        if (feedSubmissionInfo.IsSetSubmittedDate())
                        {
                            headerCount++;
                            xlWSA.Range["E" + headerCount.ToString()].Value2 = "SubmittedDate=" + feedSubmissionInfo.SubmittedDate + "";
                        }
                        if (feedSubmissionInfo.IsSetFeedProcessingStatus())
                        {
                            headerCount++;
                            xlWSA.Range["E" + headerCount.ToString()].Value2 = "FeedProcessingStatus=" + feedSubmissionInfo.FeedProcessingStatus + "";
                        }
                        if (feedSubmissionInfo.IsSetStartedProcessingDate())
                        {
                            headerCount++;
                            xlWSA.Range["E" + headerCount.ToString()].Value2 = "StartedProcessingDate=" + feedSubmissionInfo.StartedProcessingDate + "";
                        }
                        if (feedSubmissionInfo.IsSetCompletedProcessingDate())
                        {
                            headerCount++;
                            xlWSA.Range["E" + headerCount.ToString()].Value2 = "CompletedProcessingDate=" + feedSubmissionInfo.CompletedProcessingDate + "";
                        }
                    }
                }
                if (response.IsSetResponseMetadata())
                {

                    headerCount++;
                    xlWSA.Range["E" + headerCount.ToString()].Value2 = "ResponseMetadata";
                    ResponseMetadata responseMetadata = response.ResponseMetadata;
                    if (responseMetadata.IsSetRequestId())
                    {
                        headerCount++;
                        xlWSA.Range["E" + headerCount.ToString()].Value2 = "RequestId=" + responseMetadata.RequestId + "";
                    }
                }

                headerCount++;
                xlWSA.Range["E" + headerCount.ToString()].Value2 = "ResponseHeaderMetadata";
                headerCount++;
                xlWSA.Range["E" + headerCount.ToString()].Value2 = "RequestId=" + response.ResponseHeaderMetadata.RequestId + "";
                headerCount++;
                xlWSA.Range["E" + headerCount.ToString()].Value2 = "ResponseContext=" + response.ResponseHeaderMetadata.ResponseContext + "";
                headerCount++;
                xlWSA.Range["E" + headerCount.ToString()].Value2 = "Timestamp=" + response.ResponseHeaderMetadata.Timestamp + "";

            }
            catch (MarketplaceWebService.MarketplaceWebServiceException ex)
            {
                // SubmitFeed throws before any cell is written, so on a service error the sheet is
                // unchanged. All details go into msg, one per CRLF-separated line.
                ret = false;
                // Exception properties are important for diagnostics.
                msg = "Caught Exception " + ex.Message;
                msg += "\r\nResponse Status Code: " + ex.StatusCode;
                msg += "\r\nError Code: " + ex.ErrorCode;
                msg += "\r\nError Type: " + ex.ErrorType;
                msg += "\r\nRequest ID: " + ex.RequestId;
                msg += "\r\nXML: " + ex.XML;
                msg += "\r\nResponseHeaderMetadata: " + ex.ResponseHeaderMetadata;
            }
            return ret;
        }


    }
}
