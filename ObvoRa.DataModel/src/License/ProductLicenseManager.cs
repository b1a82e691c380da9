/*
 * Reads license data from the HASP key, creating a new HaspKeyReader on each call. The license id
 * and driver limit are sliced from the key's read-only memory, features come from the key's info
 * string, and the key id comes from session info unless the ForceKeyId app setting parses as an
 * integer. The public constants name key ids and limits; some of them, like DemoVersionId, are
 * compared against by other classes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using Aladdin.HASP.Envelope;
using ObvoRa.DataModel.License.Interfaces;

namespace ObvoRa.DataModel.License
{
    public class ProductLicenseManager : IProductLicenseManager
    {
        public const int IxdetroKeyId = 10001;
        public const int MeltenexKeyId = 239;
        public const int EvteroKeyId = 566;
        public const int DemoVersionId = 444;
        public const int ServiceLicenseIdLimit = 100;
        public const int CzechTripPrintKeyId = 611;
        public const int LicenseByProcessIdLimit = 10000;
        public const int DatabaseLimit = 5;

        private const int LicenceIdOffset = 0;
        private const int LicenceIdLen = 9;

        private const int DriverLimitOffset = 10;
        private const int DriverLimitLen = 9;

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public ProductLicenseId GetLicenseIdentification()
        {
            var keyReader = new HaspKeyReader();

            byte[] memory = keyReader.ReadMemory();
            byte[] licenceId = new byte[LicenceIdLen];
            // Bytes 0 to 8 of the 20-byte buffer form the license id handed to ProductLicenseId.
            Array.Copy(memory, LicenceIdOffset, licenceId, 0, LicenceIdLen);

            return new ProductLicenseId(licenceId);
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public int GetKeyId()
        {
            int keyId;

            // A ForceKeyId setting that parses as an int overrides the key; a missing or
            // non-numeric value falls through to reading the key.
            if (int.TryParse(ConfigurationManager.AppSettings["ForceKeyId"], out keyId))
            {
                return keyId;
            }

            var keyReader = new HaspKeyReader();
            keyId = KeyNumberParser.ToKeyNumber(keyReader.GetKeyInformation());

            return keyId;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public List<Feature> GetAvailableFeatures()
        {
            var keyReader = new HaspKeyReader();
            return FeatureParser.ToFeatures(keyReader.GetFeatureInformation());
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public bool IsValidLicenseForFeature(ProductFeature feature)
        {
            var keyReader = new HaspKeyReader(feature);

            // Logging in for this specific feature succeeds only if the key grants it; on success
            // the session is closed before returning true.
            if (keyReader.Login() != Aladdin.HASP.HaspStatus.StatusOk)
            {
                return false;
            }

            keyReader.Logout();
            return true;
        }

        [EnvelopeMethodProtectionAttributes(Encrypt = true, Protect = false, FeatureId = 0)]
        public int GetDriverLimit()
        {
            var keyReader = new HaspKeyReader();

            byte[] memory = keyReader.ReadMemory();
            byte[] driverLimit = new byte[DriverLimitLen];
            // Bytes 10 to 18 hold the limit as ASCII digits; e.g. the text 000000050 gives 50,
            // while non-numeric content makes Convert.ToInt32 throw a FormatException.
            Array.Copy(memory, DriverLimitOffset, driverLimit, 0, DriverLimitLen);

            return Convert.ToInt32(Encoding.ASCII.GetString(driverLimit));
        }
    }
}
