using System;
using System.ComponentModel;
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

        [Fact]
        public void SendErrorMessageIsWrittenToTheMailFolder()
        {
            string body = "report " + Guid.NewGuid();
            AsyncCompletedEventArgs answer = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            using (Common.EmailService.EmailService service = new Common.EmailService.EmailService())
            {
                Assert.StartsWith("http://127.0.0.1:", service.Url);
                service.Url = ServersFixture.BaseAddress + "/EmailService.asmx";
                service.SendErrorMessageCompleted += (sender, e) => { answer = e; done.Set(); };
                service.SendErrorMessageAsync("subject line", body, Guid.NewGuid());
                Assert.True(done.WaitOne(30000));
            }
            Assert.Null(answer.Error);
            string mail = Directory.GetFiles(Path.Combine(servers.DataFolder, "Mail")).Select(File.ReadAllText).Single(text => text.Contains(body));
            Assert.StartsWith("Subject: subject line", mail);
        }
    }
}
