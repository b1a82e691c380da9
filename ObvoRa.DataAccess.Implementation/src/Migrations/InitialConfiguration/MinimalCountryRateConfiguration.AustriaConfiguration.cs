/*
 * Builds one MinimalCountryRateConfigurationEntity for the given country id, holding hourly
 * minimum rates, one allowance entry and one accommodation entry. GetAustriaConfiguration first
 * creates 83 rate rows inline. Each row is keyed by DateFrom and DriverQualifications, and most
 * rows also carry DriverWorkYears. It then appends the rows returned by the GetAustriaRates helper
 * methods, in a fixed order. The finished list becomes Values of the returned entity, next to a
 * fixed set of include and compensate flags. Every inline row uses the Hour rate type and currency
 * id 2, and most numeric literals go through Convert.ToDecimal with the shared invariant culture
 * field.
 */
using ObvoRa.DataAccess.Entities;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
    public partial class MinimalCountryRateConfiguration
    {
        /// <summary>
        /// Invariant culture passed to most Convert.ToDecimal calls below. Those calls receive
        /// double literals, and turning a double into a decimal involves no text parsing, so the
        /// culture does not change the result. Rows written without it, such as the 10.68 and 12.65
        /// rates, therefore end up with the same kind of value as the rest. The field is static and
        /// readonly, so one instance is shared by every call of the method.
        /// </summary>
        private static readonly System.Globalization.CultureInfo sqlCultureInfo = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Copies the country id unchanged into CountryId of the result, with no check, so 0 or a
        /// negative id passes through as is. Each call creates a new list and new objects for the
        /// inline rows, the allowance and the accommodation, so two calls never share those
        /// instances. The steps must stay in this order: fill the inline list, append the helper
        /// rows, then build the entity around the finished list. An exception from any helper ends
        /// the method without a result, and the partly filled list is dropped.
        /// </summary>
        public static MinimalCountryRateConfigurationEntity GetAustriaConfiguration(int countryId)
        {
            // The 83 inline rows fall into three DateFrom groups. The earliest group has three
            // rows, for qualifications 9, 10 and 11, and sets no DriverWorkYears. The middle group
            // has qualifications 30, 31 and 32 at work years 1, 2, 11 and 21, plus 33, 34 and 35
            // at -1, for 15 rows. The latest group repeats that shape for 30 to 35 and adds
            // qualifications 9, 10, 11 and 23 to 29 at work years 0, 5, 10, 15 and 20, for 65
            // rows. Nothing in this method sorts the rows or checks them for duplicates.
            List<MinimalCountryRateConfigurationValuesEntity> configurations = new List<MinimalCountryRateConfigurationValuesEntity>() { 
            new MinimalCountryRateConfigurationValuesEntity()
            {
                // In every inline group, the rate for one qualification rises as the work-year
                // value rises. For example, qualification 9 in the latest group goes 8.98, 9.19,
                // 9.42, 9.65 and 9.89 at 0, 5, 10, 15 and 20 years. Qualification 30 in that group
                // goes 12.65, 12.69, 12.78 and 12.89 at 1, 2, 11 and 21 years. Converting a double
                // such as 8.49 to decimal rounds it to at most 15 significant digits, so the row
                // stores exactly 8.49 rather than the binary approximation held by the double.
                RateValue = Convert.ToDecimal(8.49,sqlCultureInfo),
                DateFrom = new DateTime(2017,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 9
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(8.69,sqlCultureInfo),
                DateFrom = new DateTime(2017,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 10
            },new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(8.81,sqlCultureInfo),
                DateFrom = new DateTime(2017,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 11
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.98,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 30
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.02,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 30
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.11,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 11,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 30
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.21,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 21,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 30
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.02,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 31
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.11,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 31
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.21,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 11,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 31
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.34,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 21,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 31
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.21,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 32
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.28,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 32
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.38,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 11,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 32
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.44,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 21,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 32
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.68),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = -1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 33
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.21,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = -1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 34
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.44,sqlCultureInfo),
                DateFrom = new DateTime(2018,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = -1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 35
            },

            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(8.98,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 9,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.19,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 9,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.42,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 9,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.65,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 9,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.89,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 9,
                DriverWorkYears = 20
            },
                        new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.19,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 10,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.42,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 10,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.65,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 10,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.94,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 10,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.17,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 10,
                DriverWorkYears = 20
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.32,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 11,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.53,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 11,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.8,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 11,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.07,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 11,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.3,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 11,
                DriverWorkYears = 20
            },
                        new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.42,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 23,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.65,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 23,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.94,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 23,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.17,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 23,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.4,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 23,
                DriverWorkYears = 20
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.65,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 24,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.94,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 24,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.17,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 24,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.4,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 24,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.63,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 24,
                DriverWorkYears = 20
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.65,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 25,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.94,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 25,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.17,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 25,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.4,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 25,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.63,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 25,
                DriverWorkYears = 20
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.42,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 26,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.65,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 26,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.94,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 26,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.17,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 26,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.4,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 26,
                DriverWorkYears = 20
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.70,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 27,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.89,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 27,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.17,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 27,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.42,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 27,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.63,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 27,
                DriverWorkYears = 20
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.94,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 28,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.17,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 28,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.4,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 28,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.65,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 28,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.89,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 28,
                DriverWorkYears = 20
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.17,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 29,
                DriverWorkYears = 0
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.40,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 29,
                DriverWorkYears = 5
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.65,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 29,
                DriverWorkYears = 10
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(10.89,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 29,
                DriverWorkYears = 15
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.10,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 29,
                DriverWorkYears = 20
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(12.65),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 30
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(12.69,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 30
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(12.78,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 11,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 30
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(12.89,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 21,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 30
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(12.69,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 31
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(12.78,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 31
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(12.89,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 11,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 31
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(13.02,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 21,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 31
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.55,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 32
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.62,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 2,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 32
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.72,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 11,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 32
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.78,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = 21,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 32
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.00,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = -1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 33
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(11.55,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = -1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 34
            },
            new MinimalCountryRateConfigurationValuesEntity()
            {
                RateValue = Convert.ToDecimal(9.72,sqlCultureInfo),
                DateFrom = new DateTime(2019,1,1),
                RateCurrencyId = 2,
                DriverWorkYears = -1,
                RateType = global::ObvoRa.DataAccess.Entities.MinimalCountryRateType.Hour,
                DriverQualifications = 35
            }};

            // Appends the helper rows after the 83 inline rows. List AddRange keeps the order of
            // its source, so the list order follows these calls from top to bottom. AddRange does
            // not compare new rows with those already present, so a helper row with the same
            // DateFrom, qualification and work years as an inline row results in two such rows. A
            // null return from a helper makes AddRange throw ArgumentNullException.
            configurations.AddRange(GetAustriaRatesForJanuary2018AndVehiclesTo3Comma5Standard());
            // The helpers take no arguments, so the rows they return cannot depend on countryId or
            // on the inline rows. The country id reaches only the parent entity at the end.
            configurations.AddRange(GetAustriaRatesForJanuary2018AndVehiclesAbove3Comma5Below3Axis());
            // This method keeps no cache. Every call of GetAustriaConfiguration calls each helper
            // again and appends whatever that helper returns at that moment.
            configurations.AddRange(GetAustriaRatesForJanuary2018AndVehiclesAbove3Comma5Abov3Axis());
            // AddRange reads the sequence it is given to its end before the next line runs. A
            // helper that yields its rows lazily is therefore fully evaluated here, once per call.
            configurations.AddRange(GetAustriaRatesForJanuary2018AndVehicleCombination());
            // Each helper's rows go in as one contiguous block at the end of the list, in the
            // order the helper yields them, so rows from different helpers never interleave.
            configurations.AddRange(GetAustriaRatesForJanuary2018AndDangerousGoods());
            // If a helper returns an empty sequence, AddRange adds nothing and the following calls
            // run as normal. An empty group is not reported anywhere.
            configurations.AddRange(GetAustriaRatesForJanuary2018AndEmployeesWithSpecialistQualifications());
            // The three calls with ProfessionalDriver in their names use the same name stems as
            // the three calls that follow the Standard call, in the same order.
            configurations.AddRange(GetAustriaRatesForJanuary2018AndProfessionalDriverVehiclesAbove3Comma5Below3Axis());
            configurations.AddRange(GetAustriaRatesForJanuary2018AndProfessionalDriverVehiclesAbove3Comma5Abov3Axis());
            configurations.AddRange(GetAustriaRatesForJanuary2018AndProfessionalDriverVehicleCombination());
            // Closes the group of ten calls whose names start with GetAustriaRatesForJanuary2018.
            // The blank line after it only groups the calls for reading and has no effect on
            // order.
            configurations.AddRange(GetAustriaRatesForJanuary2018AndTankDriver());

            // Second block of calls, appended after all ten results from the January2018 group.
            // Within the block, the calls follow the year in their names. The TransportOfPeople
            // call sits between the January2021 and January2022 calls, so its rows land between
            // theirs in the list.
            configurations.AddRange(GetAustriaRatesForJanuary2020());
            // Nothing here checks that the DateFrom values of appended rows are later than those
            // already in the list. The order of the rows is set by the call order alone.
            configurations.AddRange(GetAustriaRatesForJanuary2021());
            // The only call here with TransportOfPeople in its name. Its rows join the same list
            // as every other row, so only the field values on each row tell them apart, not a
            // separate collection.
            configurations.AddRange(GetAustriaRatesTransportOfPeopleForJanuary2021());
            configurations.AddRange(GetAustriaRatesForJanuary2022());
            configurations.AddRange(GetAustriaRatesForJanuary2023());

            // Set apart by blank lines from the block above and from the next call. The grouping
            // has no effect, because the list only records the order in which the calls run.
            configurations.AddRange(GetAustriaRatesForJanuary2024());

            // Final append. After it the list is complete and goes to the entity below, so a new
            // rate group is only included if its AddRange is placed before the return statement.
            configurations.AddRange(GetAustriaRatesForJanuary2024AdditionalRates());
       // Builds the parent entity around the finished list, with CountryId taken from the
       // parameter as given. Of the eleven boolean settings here,
       // CompensateMinimumSubsistenceLevelForFood and IncreaseRateAccordingToWorkYears are false
       // and the other nine are true. The rate rows still carry DriverWorkYears values while
       // IncreaseRateAccordingToWorkYears is false. Both are stored side by side, and this method
       // derives neither from the other. The allowance and accommodation lists are new objects
       // created inside the initializer, so every call gets its own.
       return new DataAccess.Entities.MinimalCountryRateConfigurationEntity()
            {
                  IncludeAccomodationToPayment = true, IncludeAllowanceToPayment = true, CompensateMinimumSubsistenceLevelForFood = false, IncreaseRateAccordingToWorkYears = false, CountryId = countryId, IncludeAdditionForWorkOnHolidaysFromContract = true, IncludeAdditionForOvertimeFromContract = true, IncludeAdditionForDutyFromContract = true, IncludeAdditionForNightTimeWorkFromContract = true,

                    IncludeEuWorkAddition = true,
                    IncludeCrossTrade = true,
                    IncludeCabotage = true,
                Values = configurations,
                MinimalAllowances = new List<MinimalCountryRateConfigurationAllowanceEntity>()
                {
                    new MinimalCountryRateConfigurationAllowanceEntity()
                    {
                        // The single allowance entry uses currency id 2, like every inline rate
                        // row, and the Allowance type. Its value is 0 from the same DateFrom as
                        // the earliest inline rate group. Convert.ToDecimal(0.0) gives decimal
                        // zero, and this entry is the only allowance amount the configuration
                        // lists, even though IncludeAllowanceToPayment above is true.
                        AllowanceCurrencyId = 2,
                        AllowanceType = global::ObvoRa.DataAccess.Entities.MinimalCountryAllowanceType.Allowance,
                        AllowanceValue = Convert.ToDecimal(0.0),
                        DateFrom = new DateTime(2017,1,1)
                    }
                },
                MinimalAccomodations = new List<MinimalCountryRateConfigurationAccomodationEntity>() {
                    new MinimalCountryRateConfigurationAccomodationEntity()
                    {
                       // The single accommodation entry is 15 per Day in currency id 2, starting
                       // from the same DateFrom as the latest inline rate group. The list holds no
                       // accommodation entry with an earlier DateFrom. For the two earlier inline
                       // rate groups, this configuration therefore carries no accommodation amount
                       // of its own.
                       AccomodationCurrencyId = 2,
                       AccomodationType = global::ObvoRa.DataAccess.Entities.MinimalCountryAccomodationType.Day,
                       AccomodationValue = Convert.ToDecimal(15.0),
                       DateFrom = new DateTime(2019,1,1)
                    }
                   }
            };
        }
    }
}
