/*
 * Maps an XML Error element's Message and Code children to string fields.
 */
using System.Xml.Serialization;

namespace ECAddin.Yahoo.Model
{
    [XmlRoot("Error")]
    public class ErrorResponse
    {
        [XmlElement("Message")]
        public string message;
        [XmlElement("Code")]
        public string Code;
    }
}
