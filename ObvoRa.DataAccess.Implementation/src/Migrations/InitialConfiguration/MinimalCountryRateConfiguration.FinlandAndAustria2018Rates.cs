/*
 * Builds hard-coded lists of MinimalCountryRateConfigurationValuesEntity rows. Each row is an
 * hourly rate in currency id 2, tied to a qualification code, a work-year value and a start date.
 * Every method allocates a new list on each call, so calls share no state and need no order, and a
 * caller can change a returned list without affecting later results. The two public methods return
 * sixteen-row grids for codes 36 to 39 and work years 22 to 25. The six private ones each return a
 * five-row ladder for one qualification code, at work years 0, 5, 10, 15 and 20.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration {
    using System;
    using System.Collections.Generic;
    using ObvoRa.DataAccess.Entities;

    public partial class MinimalCountryRateConfiguration {
        /// <summary>
        /// Returns the grid that starts on 1 February 2022. It has four blocks of four rows: one
        /// block per DriverWorkYears value from 22 to 25, and inside each block one row per
        /// DriverQualifications code from 36 to 39. In this table the rate falls as the code rises
        /// and grows as the years rise. For code 36 it goes 15.28, 15.44, 15.89, 16.22 across years
        /// 22 to 25; for year 22 it goes 15.28, 14.77, 14.48, 14.02 across codes 36 to 39.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFinalndRatesForFebruary2022() 
        {
            // The initializers set only RateValue, DateFrom, RateCurrencyId, RateType,
            // DriverQualifications and DriverWorkYears; any other property keeps the default its
            // type gives it. The m suffix makes each literal a decimal, so a value such as 15.28
            // is held exactly rather than as a binary floating-point approximation.
            return new List<MinimalCountryRateConfigurationValuesEntity>
            {
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.28m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =36, DriverWorkYears = 22},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.77m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =37, DriverWorkYears = 22},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.48m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =38, DriverWorkYears = 22},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.02m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =39, DriverWorkYears = 22},
                
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.44m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =36, DriverWorkYears = 23},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.93m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =37, DriverWorkYears = 23},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.63m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =38, DriverWorkYears = 23},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.34m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =39, DriverWorkYears = 23},
                
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.89m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =36, DriverWorkYears = 24},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.38m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =37, DriverWorkYears = 24},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.05m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =38, DriverWorkYears = 24},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.76m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =39, DriverWorkYears = 24},
                
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 16.22m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =36, DriverWorkYears = 25},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.66m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =37, DriverWorkYears = 25},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.36m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =38, DriverWorkYears = 25},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.00m, DateFrom = new System.DateTime(2022, 2, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =39, DriverWorkYears = 25},
            };
        }

        /// <summary>
        /// Returns a table with the same sixteen-cell shape as the February 2022 method, codes 36
        /// to 39 crossed with work years 22 to 25, but its own values and a DateFrom of 1 October
        /// 2021. The two methods share no data, so a change has to be made in each table that
        /// should carry it. In this table code 37 has the highest rate in every block, for example
        /// 14.94 against 14.55 for code 36 at 22 years.
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetFinalndRatesForOctober2021() 
        {
            // Each row builds its date inline with new System.DateTime(2021, 10, 1), which gives
            // midnight with DateTimeKind.Unspecified. All sixteen rows repeat that call, so moving
            // the start date means editing every line.
            return new List<MinimalCountryRateConfigurationValuesEntity>
            {
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.55m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =36, DriverWorkYears = 22},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.94m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =37, DriverWorkYears = 22},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.43m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =38, DriverWorkYears = 22},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.14m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =39, DriverWorkYears = 22},
                
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.77m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =36, DriverWorkYears = 23},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.10m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =37, DriverWorkYears = 23},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.59m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =38, DriverWorkYears = 23},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.29m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =39, DriverWorkYears = 23},
                
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.23m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =36, DriverWorkYears = 24},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.55m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =37, DriverWorkYears = 24},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.04m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =38, DriverWorkYears = 24},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 14.71m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =39, DriverWorkYears = 24},
                
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.52m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =36, DriverWorkYears = 25},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.88m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =37, DriverWorkYears = 25},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.32m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =38, DriverWorkYears = 25},
                new MinimalCountryRateConfigurationValuesEntity {RateValue = 15.02m, DateFrom = new System.DateTime(2021, 10, 1), RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =39, DriverWorkYears = 25}
            };
        }

        /// <summary>
        /// Returns five rows for DriverQualifications code 9, one per DriverWorkYears step of 5
        /// from 0 to 20, with the rate rising at each step from 8.72 to 9.6. The list holds no row
        /// for work-year values between the steps, such as 7.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2018AndVehiclesTo3Comma5Standard() {
            // One DateTime local, 1 January 2018 at midnight with DateTimeKind.Unspecified, is
            // reused for all five rows, so they cannot disagree on their start date. Because
            // DateTime is a value type, each entity gets its own copy of it.
            var startingPoduction=new DateTime(2018,1,1);
            // The literal 9.6m has one decimal place. Decimal keeps that scale, so the value
            // compares equal to 9.60m but is formatted as 9.6 when turned into a string.
            return new List<MinimalCountryRateConfigurationValuesEntity> {
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 8.72m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =9, DriverWorkYears = 0},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 8.92m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =9, DriverWorkYears = 5},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.15m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =9, DriverWorkYears = 10},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.37m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =9, DriverWorkYears = 15},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.6m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =9, DriverWorkYears = 20} 
            };

        }

        /// <summary>
        /// Builds the ladder for code 10 with the same five work-year steps and start date. At 0, 5
        /// and 10 years each rate equals the code 9 rate one step higher. For example, 8.92 here at
        /// 0 years is the code 9 rate at 5 years.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2018AndVehiclesAbove3Comma5Below3Axis()
        {
            // This local is a separate copy of the start date used by the other ladders, so
            // changing it in one method leaves the others unchanged.
            var startingPoduction=new DateTime(2018,1,1);

            // Rates climb 8.92, 9.15, 9.37, 9.65, 9.87 as DriverWorkYears goes from 0 to 20. Every
            // ladder in this class lists its rows in ascending work-year order, although a List
            // neither enforces nor relies on that order.
            return new List<MinimalCountryRateConfigurationValuesEntity> {
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 8.92m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =10,DriverWorkYears = 0},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.15m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =10,DriverWorkYears = 5},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.37m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =10,DriverWorkYears = 10},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.65m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =10,DriverWorkYears = 15},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.87m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =10,DriverWorkYears = 20}
            };

        }

        /// <summary>
        /// Builds the ladder for code 11, which is above both the code 9 and code 10 ladders at
        /// every step. It runs from 9.05 at 0 years to 10.0 at 20 years.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2018AndVehiclesAbove3Comma5Abov3Axis()
        {
            // The start date matches the other ladders only because each method passes the same
            // constructor arguments.
            var startingPoduction=new DateTime(2018,1,1);

            // The literal 10.0m keeps one decimal place, while 10.10m in other ladders keeps two.
            // Decimal comparison ignores scale, so the difference shows only when the values are
            // formatted as strings.
            return new List<MinimalCountryRateConfigurationValuesEntity> {
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.05m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =11,DriverWorkYears = 0},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.25m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =11,DriverWorkYears = 5},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.51m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =11,DriverWorkYears = 10},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.78m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =11,DriverWorkYears = 15},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 10.0m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =11,DriverWorkYears = 20}
            };

        }

        /// <summary>
        /// Builds the ladder for code 23, running 9.15, 9.37, 9.65, 9.87, 10.10 over the five
        /// work-year steps. The code 26 ladder below has the same values step for step, but the two
        /// are separate literals and must be edited one by one.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2018AndVehicleCombination()
        {
            // startingPoduction is assigned once and read by all five initializers below.
            var startingPoduction=new DateTime(2018,1,1);

            // For the first four steps each rate equals the code 10 rate one work-year step
            // higher. For example, 9.15 here at 0 years is the code 10 rate at 5 years.
            return new List<MinimalCountryRateConfigurationValuesEntity> {
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.15m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =23,DriverWorkYears = 0},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.37m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =23,DriverWorkYears = 5},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.65m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =23,DriverWorkYears = 10},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.87m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =23,DriverWorkYears = 15},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 10.10m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =23,DriverWorkYears = 20}
            };

        }

        /// <summary>
        /// Builds the ladder for code 24, from 9.37 at 0 years to 10.32 at 20 years. For the first
        /// four steps each rate equals the code 23 rate one step higher, so 9.37 here at 0 years is
        /// the code 23 rate at 5 years.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2018AndDangerousGoods()
        {
            var startingPoduction=new DateTime(2018,1,1);

            // The code 25 ladder has the same five values, so the two lists differ only in
            // DriverQualifications.
            return new List<MinimalCountryRateConfigurationValuesEntity> {
                 new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.37m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =24,DriverWorkYears = 0},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.65m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =24,DriverWorkYears = 5},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.87m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =24,DriverWorkYears = 10},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 10.10m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =24,DriverWorkYears = 15},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 10.32m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =24,DriverWorkYears = 20}
            };

        }

        /// <summary>
        /// Builds the ladder for code 25. Its work-year steps and rates repeat those of code 24
        /// exactly, so a change meant for both has to be made in both methods.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2018AndEmployeesWithSpecialistQualifications()
        {
            var startingPoduction=new DateTime(2018,1,1);

            // Every row here, as in every list this class builds, uses RateType.Hour and
            // RateCurrencyId 2, so only RateValue and DriverWorkYears vary from row to row.
            return new List<MinimalCountryRateConfigurationValuesEntity> {
                 new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.37m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =25,DriverWorkYears = 0},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.65m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =25,DriverWorkYears = 5},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.87m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =25,DriverWorkYears = 10},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 10.10m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =25,DriverWorkYears = 15},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 10.32m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =25,DriverWorkYears = 20}
            };

        }

        /// <summary>
        /// Builds the ladder for code 26, whose rates repeat the code 23 ladder, 9.15 rising to
        /// 10.10 over work years 0 to 20. Like the other 2018 builders it is private, so only
        /// members of this partial class can call it.
        /// </summary>
        private static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2018AndProfessionalDriverVehiclesAbove3Comma5Below3Axis()
        {
            // The date is the same midnight value with Unspecified kind used by the other five
            // 2018 ladders.
            var startingPoduction=new DateTime(2018,1,1);
            // The five rows step DriverWorkYears by 5 from 0 to 20, and each step adds between
            // 0.22 and 0.28 to the rate: 9.15 to 9.37 adds 0.22, and 9.37 to 9.65 adds 0.28.
            return new List<MinimalCountryRateConfigurationValuesEntity> {
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.15m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =26,DriverWorkYears = 0},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.37m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =26,DriverWorkYears = 5},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.65m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =26,DriverWorkYears = 10},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 9.87m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =26,DriverWorkYears = 15},
                new MinimalCountryRateConfigurationValuesEntity { RateValue = 10.10m, DateFrom = startingPoduction, RateCurrencyId = 2, RateType = Entities.MinimalCountryRateType.Hour, DriverQualifications =26,DriverWorkYears = 20}
            };

        }
    }
}
