/*
 * Checks the licence checker singleton when no licence source is present. With two features
 * registered, it must report itself invalid and not hardware-licensed. Both features and both
 * licence types must read false, and the brand of a feature must be "n/a".
 */
using Taltezo.Services.Security;
using Xunit;

namespace Taltezo.Tests
{
    /// <summary>No dongle and no licence server on this machine: every check answers unlicensed.</summary>
    public class ServicesSecurityTests
    {
        [Fact]
        public void LicenceCheckerAnswersUnlicensed()
        {
            CaldeviaLicenseChecker checker = CaldeviaLicenseChecker.Instance;
            checker.AddFeature(LicensedFeature.KeyOnly);
            checker.AddFeature(LicensedFeature.AisMonitor);
            Assert.False(checker.Valid);
            Assert.False(checker.HWLicense);
            Assert.False(checker[LicensedFeature.KeyOnly]);
            Assert.False(checker[LicensedFeature.AisMonitor]);
            Assert.False(checker[LicenseType.Superpro]);
            Assert.False(checker[LicenseType.Rockey]);
            Assert.Equal("n/a", checker.LicenseBrandOf(LicensedFeature.AisMonitor));
        }
    }
}
