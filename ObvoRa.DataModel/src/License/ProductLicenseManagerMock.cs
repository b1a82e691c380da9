/*
 * Returns fixed license data without reading any key: a constant identification and key id, an
 * unlimited driver count, every feature reported valid, and two date-limited features.
 */
using ObvoRa.DataModel.License.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;

namespace ObvoRa.DataModel.License
{
    public class ProductLicenseManagerMock : IProductLicenseManager
    {
        public ProductLicenseId GetLicenseIdentification()
        {
            return new ProductLicenseId(Encoding.UTF8.GetBytes("00000000".ToCharArray()));
        }

        public int GetKeyId()
        {
            return 0;
        }

        /// <summary>
        /// A new list is built on each call, so both expiration dates sit one month after the
        /// moment of the call. With no ProductMain feature, LockDateVerifier returns Valid, and
        /// BuildDateLicenseVerifier judges builds by the SoftwareUpdate date.
        /// </summary>
        public List<Feature> GetAvailableFeatures()
        {
            return new List<Feature>()
            {
                new Feature()
                {
                    ProductFeature = ProductFeature.SoftwareUpdate,
                    FeatureLicense = new FeatureLicenseExpirationDate()
                    {
                        ExpirationDate = DateTime.Now.AddMonths(1)
                    }
                },
                new Feature()
                {
                    ProductFeature = ProductFeature.Service,
                    FeatureLicense = new FeatureLicenseExpirationDate()
                    {
                        ExpirationDate = DateTime.Now.AddMonths(1)
                    }
                }
            };
        }

        /// <summary>
        /// Int32.MaxValue means callers comparing a driver count against this limit never reach it.
        /// </summary>
        public int GetDriverLimit()
        {
            return Int32.MaxValue;
        }

        /// <summary>
        /// The feature argument is ignored.
        /// </summary>
        public bool IsValidLicenseForFeature(ProductFeature feature)
        {
            return true;
        }
    }
}
