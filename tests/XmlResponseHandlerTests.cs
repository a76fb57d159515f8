/*
 * Checks that CreateMessageFromXmlDocument turns a whole XmlDocument into a SOAP 1.1 message
 * without WS-Addressing that carries the given action.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace Valvitec.JailData.Exchange.TestClient.Tests
{
    public class XmlResponseHandlerTests
    {
        [Fact]
        public void WholeDocumentBecomesSoap11BodyWithTheAction()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Publish xmlns=\"urn:test\"><Item>1</Item><Item>2</Item></Publish>");

            Message message = XmlResponseHandler.CreateMessageFromXmlDocument(doc, "urn:test/DoPublishRequest");

            Assert.Equal(EnvelopeVersion.Soap11, message.Version.Envelope);
            Assert.Equal(AddressingVersion.None, message.Version.Addressing);
            Assert.Equal("urn:test/DoPublishRequest", message.Headers.Action);
            XElement body = XElement.Load(message.GetReaderAtBodyContents());
            // Comparing against the reparsed source shows that the root element itself, with all
            // its children, is the body content, not just its children.
            Assert.True(XNode.DeepEquals(XElement.Parse(doc.OuterXml), body));
        }
    }
}
