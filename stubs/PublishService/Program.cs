// Stand-in for the publish service, for trying and testing the client on this machine.
// HTTPS at the endpoint address in src/App.config, with the certificates that
// stubs/setup-certs.sh makes; only client certificates issued by its test CA get in.
// Usage, from the project's root: dotnet run --project stubs/PublishService -- PASSWORD FOLDER
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

// Serves SOAP publish requests over HTTPS on localhost for client certificates chaining to the
// local CA; a wrong SOAPAction or AuthPassword header gets a SOAP fault with status 500, otherwise
// the body's first element is saved to a timestamped file and summarised in the reply.
XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace contract = "http://valvitec.example/JailDataExchange/lexs/LEXSPublishService/1.0/";
XNamespace auth = "https://www.syvinor.example/";
string action = contract.NamespaceName + "ILEXSPublishService/DoPublishRequest";
string password = args[0], folder = args[1];
var address = new Uri(XDocument.Load("src/App.config").Descendants("endpoint").First().Attribute("address").Value);
var ca = X509CertificateLoader.LoadCertificateFromFile("stubs/certs/ca.crt");
Directory.CreateDirectory(folder);

var builder = WebApplication.CreateBuilder();
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ListenLocalhost(address.Port, listen => listen.UseHttps(https =>
{
    https.ServerCertificate = X509Certificate2.CreateFromPemFile("stubs/certs/server.crt", "stubs/certs/server.key");
    https.ClientCertificateMode = Microsoft.AspNetCore.Server.Kestrel.Https.ClientCertificateMode.RequireCertificate;
    https.ClientCertificateValidation = (certificate, _, _) =>
    {
        using var chain = new X509Chain();
        chain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
        chain.ChainPolicy.CustomTrustStore.Add(ca);
        chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
        return chain.Build(certificate);
    };
})));
var app = builder.Build();

app.MapPost(address.AbsolutePath, async (HttpRequest request) =>
{
    var envelope = await XDocument.LoadAsync(request.Body, LoadOptions.None, default);
    var header = envelope.Root.Element(soap + "Header")?.Element(auth + "AuthPassword");
    if (request.Headers["SOAPAction"].ToString().Trim('"') != action)
        return Fault("Unknown action: " + request.Headers["SOAPAction"]);
    if (header?.Value != password)
        return Fault("Login failed: the AuthPassword header is missing or wrong.");

    var document = envelope.Root.Element(soap + "Body").Elements().First();
    string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".xml";
    document.Save(Path.Combine(folder, name));
    return Envelope(new XElement(contract + "DoPublishResponse",
        new XElement(contract + "Received", document.Name.LocalName),
        new XElement(contract + "Items", document.Elements().Count()),
        new XElement(contract + "StoredAs", name)), 200);
});
app.Run();

IResult Fault(string reason) => Envelope(new XElement(soap + "Fault",
    new XElement("faultcode", "s:Client"), new XElement("faultstring", reason)), 500);

IResult Envelope(XElement body, int status) => Results.Content(
    new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap), new XElement(soap + "Body", body)).ToString(),
    "text/xml; charset=utf-8", null, status);
