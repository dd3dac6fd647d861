using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using LicenceStandIn;
using Xunit;
using ZenvoRix.InstallKey.ClientSide.InstallKeyValidator;
using ZenvoRix.InstallKey.Common;

namespace HxData.Tests.Licence
{
    public class InstallKeyLicenceTests
    {
        // The install-key licence of the start (MainForm2.ClientConfiguration): the program's own
        // product key and tokens are rejected, and the licence server refuses every request (install
        // key, surety validation, server time).
        [Fact]
        public void TheLicenceIsRefused()
        {
            // The constructor rejects the program's own product key and tokens outright, before
            // any server is asked.
            Assert.Throws<ArgumentException>(() => new InstallKeyLicense(StringTable.tej(12798), StringTable.tej(12808), StringTable.tej(12814), StringTable.tej(12992)));
            // Both the server and the validator are disposed at the end of the block, even when an
            // assertion fails.
            using (var server = new ValidatorServer(22096))
            using (var validator = new Validator { ServiceUrl = server.Url })
            {
                Assert.ThrowsAny<SoapException>(() => validator.GetInstallKey("keyset", "guid"));
                Assert.ThrowsAny<SoapException>(() => validator.ValidateSurety("<Surety />"));
                Assert.ThrowsAny<SoapException>(() => validator.GetUtcDateTime("keyset"));
            }
        }

        [Fact]
        public void MachineIdentifiersMatchFromTheThresholdOnIgnoringTheNamedTypes()
        {
            var saved = new List<InstallIdentifier> { new InstallIdentifier("a", "1"), new InstallIdentifier("b", "2"), new InstallIdentifier("skip", "3") };
            // Threshold 2, with identifiers of type "skip" left out of the count.
            var policy = new RetryPolicy(2, new[] { "skip" });

            // "a" and "b" match, which makes 2 matches, so the threshold of 2 is met; the saved
            // "skip" entry is ignored.
            Assert.True(policy.AreEquivalent(saved, new List<InstallIdentifier> { new InstallIdentifier("a", "1"), new InstallIdentifier("b", "2") }));
            // Only "a" counts here, because "skip" is ignored; 1 match is below the threshold of
            // 2.
            Assert.False(policy.AreEquivalent(saved, new List<InstallIdentifier> { new InstallIdentifier("a", "1"), new InstallIdentifier("skip", "3") }));
        }
    }
}
