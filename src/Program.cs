/*
 * A console test client that loads a request XML file, wraps it in a SOAP message, sends it to the
 * publish service once with a client certificate and a password header, and prints the reply along
 * with timings. Main waits for ENTER and then times a single call to TransferringCode.
 * TransferringCode reads the file path, password and certificate thumbprint from app settings, and
 * builds the message through XmlResponseHandler. It then adds the header inside an
 * OperationContextScope and calls DoPublish. Any exception is printed, and the client is closed or
 * aborted in every case.
 */
using Valvitec.JailData.Exchange.TestClient.PublishService;
using System;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Xml;

namespace Valvitec.JailData.Exchange.TestClient
{
    public class Program
    {
        static void Main(string[] args)
        {
            // The start time is captured before the ENTER pause, so the elapsed time printed at
            // the end includes time spent waiting for input.
            DateTime testStart = DateTime.Now;
            Console.WriteLine("_____________________________________________________________________________________________________________________");
            Console.WriteLine("_____________________________________________________________________________________________________________________");
            Console.WriteLine(" THIS IS A SAMPLE TEST ONLY APPLICATION INTENDED FOR TESTING THE SYVINOR SERVICE AND SHOULD NOT BE USED FOR PRODUCTION.");
            Console.WriteLine(" Press ENTER to continue....");
            // Blocks until the console delivers input; with line-buffered input, that happens when
            // ENTER is pressed.
            Console.Read();
            Console.WriteLine("_____________________________________________________________________________________________________________________");
            Console.WriteLine("_____________________________________________________________________________________________________________________");
            Console.WriteLine("-- SUBMISSION START TIME: " + testStart.ToString());
            TransferringCode();
            DateTime testEnd = DateTime.Now;
            Console.WriteLine("-- SUBMISSION END TIME: " + testEnd.ToString());
            TimeSpan totalTime = testEnd.Subtract(testStart);
            Console.WriteLine("-- ELAPSED TIME: " + totalTime.ToString());
        }


        public static void TransferringCode()
        {
            // A missing key yields null, and a null path or thumbprint makes Load or
            // SetCertificate throw, which lands in the catch below.
            string requestFilePath = ConfigurationManager.AppSettings["RequestFilePath"];
            string authPassword = ConfigurationManager.AppSettings["ServiceLoginPassword"];
            string certificateThumbprint = ConfigurationManager.AppSettings["CertificateThumbprint"];
            // Matches the Action of the DoPublish operation contract, and also serves as the
            // message action and as the header's actor.
            string wsAction = "http://valvitec.example/JailDataExchange/lexs/LEXSPublishService/1.0/ILEXSPublishService/DoPublishRequest"; 

            LEXSPublishServiceClient publishClient = new LEXSPublishServiceClient();
            try
            {
                XmlDocument requestXmlDoc = new XmlDocument();
                requestXmlDoc.Load(requestFilePath);
                // The message is built before the OperationContextScope opens, so
                // OperationContext.Current is normally null here and the message gets SOAP 1.1
                // with no WS-Addressing.
                Message request = XmlResponseHandler.CreateMessageFromXmlDocument(requestXmlDoc, wsAction);

                //set certificates
                publishClient.ClientCredentials.ClientCertificate.SetCertificate(StoreLocation.LocalMachine, StoreName.My, X509FindType.FindByThumbprint, certificateThumbprint);
                // With ChainTrust, the service certificate is accepted only if it chains to a
                // trusted root.
                publishClient.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.ChainTrust;

                // The scope ties OperationContext.Current to this client's channel for the call
                // made inside it.
                using (OperationContextScope scope = new OperationContextScope(publishClient.InnerChannel))
                {
                    //add password authentication header
                    MessageHeader<string> authHeader = new MessageHeader<string>(authPassword, false, wsAction, false);
                    string authHeaderNamespace = "https://www.syvinor.example/";
                    // The header goes on the request itself, without mustUnderstand and with
                    // wsAction as its actor, named AuthPassword in authHeaderNamespace.
                    request.Headers.Add(authHeader.GetUntypedHeader("AuthPassword", authHeaderNamespace));

                    Message responseMessage = publishClient.DoPublish(request);

                    // An empty reply has no body, so nothing is printed for it.
                    if (!responseMessage.IsEmpty)
                    {
                        Console.WriteLine(responseMessage.ToString());

                        XmlReader xmlReader = responseMessage.GetReaderAtBodyContents();
                    }
                       
                }
                
            }
            catch (Exception e)
            {
                Console.Write(e.Message);
            }
            finally
            {
                // A faulted channel throws on Close, so it is aborted instead.
                if (publishClient.State == CommunicationState.Faulted)
                    publishClient.Abort();
                else
                    publishClient.Close();
            }
        }

   
      
    }
}
