/*
 * Exposes the current license: its identification, key id, available features and driver limit,
 * plus a validity check for each feature.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.License.Interfaces
{
    public interface IProductLicenseManager
    {
        ProductLicenseId GetLicenseIdentification();
        int GetKeyId();
        List<Feature> GetAvailableFeatures();
        int GetDriverLimit();

        bool IsValidLicenseForFeature(ProductFeature feature);
    }
}
