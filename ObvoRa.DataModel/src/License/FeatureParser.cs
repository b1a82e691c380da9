/*
 * Turns a feature-info XML string into a list of Feature objects, one for each feature element
 * anywhere in the document. Each id is cast straight to ProductFeature, and the license child is
 * mapped by license_type to a perpetual, expiration-date or execution-count license. Null or empty
 * input gives an empty list. Malformed XML or non-numeric values throw from XDocument.Parse or
 * Convert.ToInt32.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ObvoRa.DataModel.License.Interfaces;

namespace ObvoRa.DataModel.License
{
    public static class FeatureParser
    {
        public static List<Feature> ToFeatures(this string featureInfo)
        {
            if(string.IsNullOrEmpty(featureInfo))
                return new List<Feature>();

            List<XElement> feature = XDocument.Parse(featureInfo).Descendants("feature").ToList();

            List<Feature> result = new List<Feature>();

            foreach (var featureItem in feature)
            {
                var nameElement = featureItem.Element("name");
                var idElement = featureItem.Element("id");

                // A missing id element gives id 0, which the cast below turns into the
                // ProductFeature value 0.
                var featureId = idElement != null ? System.Convert.ToInt32(idElement.Value) : 0;
                var productFeature = GetProductFearute(featureId);

                var featureLicense = GetFeatureLicense(featureItem.Element("license"));

                Feature feat = new Feature
                {
                    Name = nameElement?.Value, Id = featureId, ProductFeature = productFeature, FeatureLicense = featureLicense
                };

                result.Add(feat);
            }

            return result;
        }

        private static ProductFeature GetProductFearute(int featureId)
        {
            // The cast does not check that the value is a defined enum member, so unknown ids pass
            // through as unnamed values.
            return (ProductFeature)featureId;
        }

        private static IFeatureLicense GetFeatureLicense(XElement element)
        {
            var licenseTypeElement = element.Element("license_type");
            // The value is lowercased, so matching ignores case; a missing license_type leaves
            // licenseType null and falls through to the null return.
            var licenseType = licenseTypeElement?.Value.ToLower();

            if (licenseType == "perpetual")
            {
                return new FeatureLicensePerpetual();
            }

            if (licenseType == "expiration")
            {
                var expDateElement = element.Element("exp_date");

                // exp_date counts seconds from this epoch, so 86400 adds exactly one day. Without
                // exp_date, the epoch itself becomes the expiration date. The result has
                // DateTimeKind.Unspecified.
                var expDate = new System.DateTime(1970, 1, 1);

                if (expDateElement != null)
                {
                    // Convert.ToInt32 limits the seconds to Int32 range; larger values throw
                    // OverflowException.
                    var expDateSeconds = System.Convert.ToInt32(expDateElement.Value);
                    expDate = expDate.AddSeconds(expDateSeconds);
                }

                return new FeatureLicenseExpirationDate()
                {
                    ExpirationDate = expDate
                };
            }

            if (licenseType == "executions")
            {
                var fixPoolElement = element.Element("counter_fix");
                var varPoolElement = element.Element("counter_var");

                // A missing counter_fix gives a pool of 0, and a missing counter_var gives
                // Int32.MaxValue used executions.
                return new FeatureLicenseExecutionCount()
                {
                    TotalPoolOfExecutions = fixPoolElement != null ? System.Convert.ToInt32(fixPoolElement.Value) : 0,
                    NumberOfUsedExecutions = varPoolElement != null ? System.Convert.ToInt32(varPoolElement.Value) : System.Int32.MaxValue
                };
            }

            // Any other license_type leaves the Feature with a null FeatureLicense, which callers'
            // "as" casts then treat as not date-based.
            return null;
        }
    }
}
