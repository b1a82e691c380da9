/*
 * Decides whether a build dated buildDate falls within the key's update rights and returns the
 * cutoff through expirationDate. A ProductMain feature, or an EwiSystemMain feature when there is
 * no SoftwareUpdate feature, accepts at once. Otherwise the SoftwareUpdate expiration date, capped
 * at ApplicationInfo.ObvoRaMaxUpdateDate, is compared with the build date.
 */
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.License.Interfaces;
using System;
using System.Linq;

namespace ObvoRa.DataModel.License
{
    public class BuildDateLicenseVerifier : IBuildDateLicenseVerifier
    {
        private readonly IProductLicenseManager _productLicenseManager;

        public BuildDateLicenseVerifier(IProductLicenseManager productLicenseManager)
        {
            _productLicenseManager = productLicenseManager;
        }

        public bool Validate(DateTime buildDate, out DateTime expirationDate)
        {
            // A ProductMain key always passes, whatever the build date, and reports the maximum
            // update date as its cutoff.
            var isProduct = _productLicenseManager
                .GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.ProductMain) != null;

            if (isProduct)
            {
                expirationDate = ApplicationInfo.ObvoRaMaxUpdateDate;
                return true;
            }

            var softwareUpdate =
                _productLicenseManager.GetAvailableFeatures()
                    .FirstOrDefault(f => f.ProductFeature == ProductFeature.SoftwareUpdate);

            if (softwareUpdate == null)
            {
                var isEwiSystem = _productLicenseManager.GetAvailableFeatures().Any(f => f.ProductFeature == ProductFeature.EwiSystemMain);

                // Reached only without a SoftwareUpdate feature; in that case an EwiSystemMain key
                // reports no cutoff at all.
                if (isEwiSystem)
                {
                    expirationDate = DateTime.MaxValue;
                    return true;
                }
            }

            // A SoftwareUpdate feature whose license is not date-based, or a key with neither
            // feature, gives DateTime.MaxValue, which the cap below lowers to the maximum update
            // date.
            var expDate =
                (softwareUpdate?.FeatureLicense as FeatureLicenseExpirationDate)?.ExpirationDate ?? DateTime.MaxValue;

            expirationDate = expDate;
            if (expirationDate > ApplicationInfo.ObvoRaMaxUpdateDate)
            {
                expirationDate = ApplicationInfo.ObvoRaMaxUpdateDate;
            }

            // The comparison is inclusive, so a build dated at the same instant as the cutoff
            // still passes.
            return buildDate <= expirationDate;
        }
    }
}
