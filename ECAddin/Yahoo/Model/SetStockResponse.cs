/*
 * Maps an XML ResultSet reply to a list of results, each with an item code, sub code and quantity
 * as strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ECAddin.Yahoo.Model
{
    [XmlRoot("ResultSet")]
    public class SetStockResponse
    {
        /// <summary>
        /// Each Result element under the root becomes one entry.
        /// </summary>
        [XmlElement("Result")]
        public List<SetStockResponseResult> result;
    }

    public class SetStockResponseResult
    {
        [XmlElement("ItemCode")]
        public string itemCode;
        [XmlElement("SubCode")]
        public string subCode;
        [XmlElement("Quantity")]
        public string quantity;
    }

}
