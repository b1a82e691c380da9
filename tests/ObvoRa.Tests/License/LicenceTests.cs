/*
 * Checks that a ProductLicenseManager built with no license key refuses every query with
 * InvalidOperationException instead of returning a default. The lock-date and build-date verifiers
 * built on it throw the same way instead of reporting a failed validation.
 */
using System;
using ObvoRa.DataModel.License;
using Xunit;

namespace ObvoRa.Tests.License
{
    public class LicenceTests
    {
        [Fact]
        public void WithoutAKeyEveryLicenceQueryRefuses()
        {
            var manager = new ProductLicenseManager();
            Assert.Throws<InvalidOperationException>(() => manager.GetLicenseIdentification());
            Assert.Throws<InvalidOperationException>(() => manager.GetAvailableFeatures());
            Assert.Throws<InvalidOperationException>(() => manager.GetDriverLimit());
            Assert.Throws<InvalidOperationException>(() => manager.IsValidLicenseForFeature(ProductFeature.TimesheetBonusMode));
            Assert.Throws<InvalidOperationException>(() => new LockDateVerifier(manager).Validate(DateTime.Today, out _));
            Assert.Throws<InvalidOperationException>(() => new BuildDateLicenseVerifier(manager).Validate(DateTime.Today, out _));
        }
    }
}
