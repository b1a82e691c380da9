/*
 * Classifies a build date against the ProductMain expiration date as Valid, Expiring within five
 * days, or Locked. A key without a ProductMain feature, or with an EwiSystemMain feature, is
 * always Valid. days is non-zero only in the Expiring case.
 */
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.License.Interfaces;
using System;
using System.Linq;

namespace ObvoRa.DataModel.License
{
    public class LockDateVerifier : ILockDateVerifier
    {
        private readonly IProductLicenseManager _productLicenseManager;

        public LockDateVerifier(IProductLicenseManager productLicenseManager)
        {
            _productLicenseManager = productLicenseManager;
        }

        public LockDateStatus Validate(DateTime buildDate, out int days)
        {
            days = 0;

            var isProduct = _productLicenseManager
                .GetAvailableFeatures().FirstOrDefault(f => f.ProductFeature == ProductFeature.ProductMain);

            if (isProduct == null || _productLicenseManager.GetAvailableFeatures().Any(f => f.ProductFeature == ProductFeature.EwiSystemMain))
            {
                return LockDateStatus.Valid;
            }

            // A ProductMain license that is not date-based gives DateTime.MaxValue and therefore
            // Valid.
            var expirationDate = (isProduct?.FeatureLicense as FeatureLicenseExpirationDate)?.ExpirationDate ?? DateTime.MaxValue;

            // Equality counts as Locked, so an expiration date equal to the build date locks.
            if (expirationDate <= buildDate)
            {
                return LockDateStatus.Locked;
            }

            // Example: an expiration 3.5 days after the build gives Expiring with days 3, since
            // the cast truncates; exactly 5.0 days is still Expiring.
            if ((expirationDate - buildDate).TotalDays <= 5)
            {
                days = (int)(expirationDate - buildDate).TotalDays;
                return LockDateStatus.Expiring;
            }

            return LockDateStatus.Valid;
        }
    }
}
