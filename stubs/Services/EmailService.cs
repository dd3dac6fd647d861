// Stand-in for the e-mail web service (SOAP 1.1, as the program's ASMX client sends it): writes each
// message it is sent to a file of its own in the mail folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace HxServices
{
    public sealed class EmailService : IDisposable
    {
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private const string Response = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><SendErrorMessageResponse xmlns=\"http://tempuri.org/\" /></soap:Body></soap:Envelope>";

        private readonly HttpListener listener = new HttpListener();
        private readonly string mailFolder;

        public EmailService(string address, string mailFolder)
        {
            this.mailFolder = mailFolder;
            Directory.CreateDirectory(mailFolder);
            listener.Prefixes.Add(address + "/");
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            using (HttpListenerResponse response = context.Response)
            {
                try
                {
                    XElement call = XDocument.Load(context.Request.InputStream).Descendants(Tempuri + "SendErrorMessage").Single();
                    string subject = (string)call.Element(Tempuri + "subject");
                    string message = (string)call.Element(Tempuri + "message");
                    string name = string.Format("{0:yyyyMMdd-HHmmss}-{1:N}.txt", DateTime.UtcNow, Guid.NewGuid());
                    File.WriteAllText(Path.Combine(mailFolder, name), "Subject: " + subject + Environment.NewLine + Environment.NewLine + message);
                    Reply(response, 200, Response);
                }
                catch (Exception ex)
                {
                    Reply(response, 500, "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
                        + System.Security.SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>");
                }
            }
        }

        private static void Reply(HttpListenerResponse response, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
