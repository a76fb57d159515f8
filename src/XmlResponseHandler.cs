/*
 * Converts an XmlDocument into a WCF Message whose body is the document's content.
 */
using System.ServiceModel.Channels;
using System.Xml;
using System.IO;
using System.Text;
using System.ServiceModel;

namespace Valvitec.JailData.Exchange.TestClient
{
    public class XmlResponseHandler
    {
     
        public static Message CreateMessageFromXmlDocument(XmlDocument doc, string action)
        {
            var stream = new MemoryStream();
            var writer = new XmlTextWriter(stream, Encoding.UTF8);
            doc.WriteTo(writer);
            writer.Flush();
            // Rewinds to the first byte so the reader sees the whole serialized document.
            stream.Position = 0;
            var xmlReader = new XmlTextReader(stream);
            // A null resolver keeps the reader from fetching external DTDs or entities.
            xmlReader.XmlResolver = null;

            // Inside a service call, the incoming version is reused; otherwise SOAP 1.1 without
            // addressing is used.
            MessageVersion version = OperationContext.Current != null ?
                OperationContext.Current.IncomingMessageVersion :
                MessageVersion.CreateVersion(EnvelopeVersion.Soap11, AddressingVersion.None);

            return Message.CreateMessage(version, action, xmlReader);
        }
    }
}
