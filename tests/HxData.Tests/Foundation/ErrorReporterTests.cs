/*
 * Checks that a reported exception arrives as a mail file. The test points the email service
 * setting at the shared fixture's address and reports an exception under a unique subject. It then
 * polls the fixture's Mail folder for that mail and checks its layout, restoring the shared
 * setting afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using HxData.Tests.Services;
using Xunit;

namespace HxData.Tests.Foundation
{
    /// <summary>
    /// Every test in the "services" collection shares one ServersFixture, and those tests never run
    /// in parallel.
    /// </summary>
    [Collection("services")]
    public class ErrorReporterTests
    {
        private readonly ServersFixture servers;

        public ErrorReporterTests(ServersFixture servers)
        {
            this.servers = servers;
        }

        // The mail goes under the subject given, the system status following it; its body holds
        // the exception's details and then the user's name.
        [Fact]
        public void ReportedExceptionIsMailedUnderItsSubjectWithTheSystemStatusAndItsDetails()
        {
            IxdeTec.Properties.Settings settings = IxdeTec.Properties.Settings.Instance;
            // Kept so the finally block can put it back for other tests.
            object address = settings["Common_EmailService_EmailService"];
            settings["Common_EmailService_EmailService"] = ServersFixture.BaseAddress + "/EmailService.asmx";
            try
            {
                // The Guid keeps the search below from matching mail left by other tests.
                string subject = "failure " + Guid.NewGuid();
                ErrorReporter.ReportExceptionWithSubject(new InvalidOperationException("boom"), subject);

                string folder = Path.Combine(servers.DataFolder, "Mail");
                string mail = null;
                // The mail may arrive after the report call returns, so the folder is rechecked
                // every 100 ms for up to 30 seconds.
                for (Stopwatch watch = Stopwatch.StartNew(); mail == null && watch.Elapsed < TimeSpan.FromSeconds(30); Thread.Sleep(100))
                    mail = Directory.GetFiles(folder).Select(File.ReadAllText).SingleOrDefault(text => text.Contains(subject));
                Assert.NotNull(mail);
                Assert.StartsWith("Subject: " + subject + Environment.NewLine + "System Status", mail);
                Assert.True(mail.IndexOf(StringTable.tne(2367)) > mail.IndexOf("System Status"));
                Assert.EndsWith(CredentialStore.SharedInstance.UserName, mail);
            }
            finally
            {
                settings["Common_EmailService_EmailService"] = address;
            }
        }
    }
}
