/*
 * Answers license questions: which features are available, what the driver limit is, whether a
 * product feature, a limit or a UI tab is licensed, and whether this is a service license.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.License.Interfaces
{
    public interface ILicenseVerifierService
    {
        List<Feature> AvailableFeatures { get;}
        int DriverLimit { get; }

        bool CheckLicense(ProductFeature productFeature);
        bool CheckLicense(ProductLimit productLimit);
        bool CheckLicenseForTab(string tab);
        bool IsServiceLicense();
    }
}
