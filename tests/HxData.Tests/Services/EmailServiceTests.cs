using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace HxData.Tests.Services
{
    [Collection("services")]
    public class EmailServiceTests
    {
        private readonly ServersFixture servers;

        public EmailServiceTests(ServersFixture servers)
        {
            this.servers = servers;
        }

        // As ErrorReporter sends a report: the client is disposed right after the asynchronous call.
        [Fact]
        public void SentErrorMessageIsWrittenToTheMailFolder()
        {
            // A unique body picks out this mail among others in the shared mail folder.
            string body = "report " + Guid.NewGuid();
            using (Common.EmailService.EmailService service = new Common.EmailService.EmailService())
            {
                // The service's own default address points at the loopback host.
                Assert.StartsWith("http://127.0.0.1:", service.Url);
                service.Url = ServersFixture.BaseAddress + "/EmailService.asmx";
                // The service is disposed right after this asynchronous call, and the mail must
                // still arrive.
                service.SendErrorMessageAsync("subject line", body, Guid.NewGuid());
            }

            string folder = Path.Combine(servers.DataFolder, "Mail");
            string mail = null;
            // Sending is asynchronous, so the folder is polled every 100 ms for up to 30 s.
            for (Stopwatch watch = Stopwatch.StartNew(); mail == null && watch.Elapsed < TimeSpan.FromSeconds(30); Thread.Sleep(100))
                mail = Directory.GetFiles(folder).Select(File.ReadAllText).SingleOrDefault(text => text.Contains(body));
            Assert.NotNull(mail);
            Assert.StartsWith("Subject: subject line", mail);
        }
    }
}
