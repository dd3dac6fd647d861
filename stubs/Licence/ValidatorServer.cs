// Stand-in for the install-key validator web service (ASMX, SOAP 1.1) and its licence server.
// It always refuses: every call (GetInstallKey, ValidateSurety, GetUtcDateTime) is answered with a
// SOAP fault, so no install key, surety or server time is ever handed out.
// Usage: ValidatorServer [port, default 22016]; listens on 127.0.0.1 only, until stopped.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace LicenceStandIn
{
    public sealed class ValidatorServer : IDisposable
    {
        public const int DefaultPort = 22016;
        private readonly HttpListener listener = new HttpListener();

        public ValidatorServer(int port)
        {
            Url = "http://127.0.0.1:" + port + "/Validator.asmx";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                string action = context.Request.Headers["SOAPAction"] ?? string.Empty;
                using (var reader = new StreamReader(context.Request.InputStream))
                    reader.ReadToEnd();
                string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>"
                    + "<faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape("Refused: " + action.Trim('"')) + "</faultstring>"
                    + "</soap:Fault></soap:Body></soap:Envelope>";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            using (var server = new ValidatorServer(port))
            {
                Console.WriteLine("install-key validator stand-in (always refuses) on " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
