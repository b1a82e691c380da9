/*
 * Plain data for license features read from key data. A Feature pairs its numeric id, name and
 * ProductFeature value with one of four IFeatureLicense classes, chosen from the license type.
 */
using ObvoRa.DataModel.License.Interfaces;
using System;

namespace ObvoRa.DataModel.License
{
    public class Feature
    {
        public ProductFeature ProductFeature { get; set; }

        public string Name { get; set; }

        public int Id { get; set; }

        public IFeatureLicense FeatureLicense { get; set; }
    }

    public class FeatureLicenseDaysToExpiration : IFeatureLicense
    {
    }

    /// <summary>
    /// Both counts come from the counter_fix and counter_var elements in FeatureParser, with
    /// defaults when those are absent.
    /// </summary>
    public class FeatureLicenseExecutionCount : IFeatureLicense
    {
        public int TotalPoolOfExecutions { get; set; }

        public int NumberOfUsedExecutions { get; set; }
    }

    public class FeatureLicenseExpirationDate : IFeatureLicense
    {
        public DateTime ExpirationDate { get; set; }
    }

    public class FeatureLicensePerpetual : IFeatureLicense
    {
    }
}
