/*
 * Supplies fixed lists of hourly minimum-rate rows as entity objects, one list per static method.
 * The methods take no input and share no state, so they can be called in any order and any number
 * of times. Each call builds new entity objects from literals, so a caller that edits or keeps the
 * returned rows does not change what the next call returns. The 2021 method gives 15 rows dated 1
 * January 2021, and the two 2024 methods together give 50 rows dated 1 January 2024. No
 * DriverQualifications code appears in more than one method, and every row sets RateType to Hour
 * and RateCurrencyId to 2.
 */
using ObvoRa.DataAccess.Entities;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration
{
	/// <summary>
	/// Class for the initial Austria minimum wage - transport of people configuration
	/// </summary>
	public partial class MinimalCountryRateConfiguration
	{
		/// <summary>
		/// Minimum rates for transport of people in Austria
		/// </summary>
		public static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesTransportOfPeopleForJanuary2021()
		{
			// Builds 15 rows. Codes 30, 31 and 32 each get four rows whose DriverWorkYears are 1,
			// 2, 11 and 21, and within each of those codes the rate rises with that value: code 30
			// runs 13.13, 13.17, 13.27, 13.39, and code 32 runs 12.00, 12.07, 12.17, 12.23. Codes
			// 33, 34 and 35 each get a single row, with DriverWorkYears set to -1 rather than a
			// positive count. These steps of 1, 2, 11, 21 and -1 share no value with the 0, 5, 10,
			// 15, 20 used in both 2024 lists, so no row here has the same DriverWorkYears as any
			// 2024 row.
			return new List<MinimalCountryRateConfigurationValuesEntity>()
			{
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 1.WBD - 1-10 WBD
				{
                    // The literal is a double and reaches the decimal property through an explicit
                    // cast. C# rounds a double-to-decimal conversion to at most 15 significant
                    // digits, so a two-place value such as 13.13 arrives as exactly 13.13 and does
                    // not carry the binary error of the double. Trailing zeros written in the
                    // source, as in 12.00 further down, are not carried over as decimal scale,
                    // because the double holds only the number. In this method DriverWorkYears is
                    // assigned before RateType, while the 2024 rows assign it last.
                    RateValue = (decimal)13.13,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 30
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 2.WBD - 1-10 WBD
				{
                    RateValue = (decimal)13.17,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 30
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 3.-12.WBD - 1-10 WBD
				{
                    RateValue = (decimal)13.27,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 11,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 30
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 13.WBD - 1-10 WBD
				{
                    RateValue = (decimal)13.39,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 21,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 30
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 1.WBD - 11-15 WBD
				{
                    RateValue = (decimal)13.17,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 31
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 2.WBD - 11-15 WBD
				{
                    RateValue = (decimal)13.27,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 31
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 3.-12.WBD - 11-15 WBD
				{
                    RateValue = (decimal)13.39,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 11,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 31
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 13.WBD - 11-15 WBD
				{
                    RateValue = (decimal)13.52,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 21,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 31
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 1.WBD - 16-23 WBD
				{
                    RateValue = (decimal)12.00,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 32
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 2.WBD - 16-23 WBD
				{
                    RateValue = (decimal)12.07,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 32
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 3.-12.WBD - 16-23 WBD
				{
                    RateValue = (decimal)12.17,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 11,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 32
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - 13.WBD - 16-23 WBD
				{
                    RateValue = (decimal)12.23,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = 21,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 32
                },
				new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2021 - FahrerIn Kollektivverkehr - Überstunden - DienstnehmerIn - 16-23 WBD
				{
                    RateValue = (decimal)11.42,
					DateFrom = new DateTime(2021, 01, 01),
					RateCurrencyId = 2,
					DriverWorkYears = -1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 33
                },
				new MinimalCountryRateConfigurationValuesEntity()   //Für From 01.01.2021 - FahrerIn Kollektivverkehr - 1.WBD - Praktikant
                {
                    RateValue = (decimal)12.00,
                    DateFrom = new DateTime(2021, 01, 01),
                    RateCurrencyId = 2,
                    DriverWorkYears = -1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 34
                },
                new MinimalCountryRateConfigurationValuesEntity()   //Für From 01.01.2021 - KFZ-Lehrling - 1.-6. WBD
                {
                    RateValue = (decimal)10.09,
                    DateFrom = new DateTime(2021, 01, 01),
                    RateCurrencyId = 2,
                    DriverWorkYears = -1,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 35
                }
            };
		}

        /// <summary>
        /// Minimum wage rates for transport of people in Austria for year 2024
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2024()
        {
            // Builds 30 rows for codes 9, 10, 11, 23, 24 and 25, five rows per code with
            // DriverWorkYears 0, 5, 10, 15 and 20, in that order. Within every code the rate rises
            // with DriverWorkYears: code 9 runs 11.54, 11.81, 12.12, 12.41, 12.72, and code 11
            // runs 11.98, 12.26, 12.61, 12.94, 13.25. Codes 24 and 25 carry the same rate
            // sequence, from 12.41 up to 13.68. Rows with equal RateValue and DateFrom here are
            // therefore told apart only by DriverQualifications and DriverWorkYears. Codes between
            // 11 and 23 are skipped.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 1.WBD - <5 WBD
                {
                    // Unlike the 2021 rows, the lowest step here starts at DriverWorkYears 0
                    // rather than 1. The inline labels pair 0 with fewer than five years, 5 with
                    // 5-9, 10 with 10-14, 15 with 15-19 and 20 with more than nineteen. Each
                    // stored value is therefore the lower end of its labelled band, and the row
                    // itself keeps only that single number, not the upper end. A row labelled
                    // 10-14, for example, holds 10.
                    RateValue = (decimal)11.54,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 1.WBD - 5-9 WBD
                {
                    RateValue = (decimal)11.81,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 1.WBD - 10-14 WBD
                {
                    RateValue = (decimal)12.12,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 1.WBD - 15-19 WBD
                {
                    RateValue = (decimal)12.41,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 1.WBD - >19 WBD
                {
                    RateValue = (decimal)12.72,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 9,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 2.WBD - <5 WBD
                {
                    RateValue = (decimal)11.81,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 2.WBD - 5-9 WBD
                {
                    RateValue = (decimal)12.12,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 2.WBD - 10-14 WBD
                {
                    RateValue = (decimal)12.41,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 2.WBD - 15-19 WBD
                {
                    RateValue = (decimal)12.78,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 2.WBD - >19 WBD
                {
                    RateValue = (decimal)13.07,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 10,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 3.WBD - <5 WBD
                {
                    RateValue = (decimal)11.98,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 3.WBD - 5-9 WBD
                {
                    RateValue = (decimal)12.26,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 3.WBD - 10-14 WBD
                {
                    RateValue = (decimal)12.61,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 3.WBD - 15-19 WBD
                {
                    RateValue = (decimal)12.94,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - FahrerIn Kollektivverkehr - 3.WBD - >19 WBD
                {
                    RateValue = (decimal)13.25,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 11,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 4.WBD - <5 WBD
                {
                    RateValue = (decimal)12.12,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 4.WBD - 5-9 WBD
                {
                    RateValue = (decimal)12.41,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 4.WBD - 10-14 WBD
                {
                    RateValue = (decimal)12.78,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 4.WBD - 15-19 WBD
                {
                    RateValue = (decimal)13.07,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 4.WBD - >19 WBD
                {
                    RateValue = (decimal)13.38,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 23,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 5.WBD - <5 WBD
                {
                    RateValue = (decimal)12.41,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 5.WBD - 5-9 WBD
                {
                    RateValue = (decimal)12.78,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 5.WBD - 10-14 WBD
                {
                    RateValue = (decimal)13.07,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 5.WBD - 15-19 WBD
                {
                    RateValue = (decimal)13.38,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - FahrerIn - 5.WBD - >19 WBD
                {
                    RateValue = (decimal)13.68,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 24,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 4.WBD - <5 WBD
                {
                    RateValue = (decimal)12.41,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 4.WBD - 5-9 WBD
                {
                    RateValue = (decimal)12.78,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 4.WBD - 10-14 WBD
                {
                    RateValue = (decimal)13.07,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 4.WBD - 15-19 WBD
                {
                    RateValue = (decimal)13.38,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 4.WBD - >19 WBD
                {
                    RateValue = (decimal)13.68,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 25,
                    DriverWorkYears = 20
                }
            };
        }

        /// <summary>
        /// Additional minimum wage rates for transport of people in Austria for year 2024
        /// </summary>
        public static List<MinimalCountryRateConfigurationValuesEntity> GetAustriaRatesForJanuary2024AdditionalRates()
        {
            // Builds 20 more rows, dated the same day as the list above, for codes 26, 27, 28 and
            // 29. Each code again has five rows with DriverWorkYears 0, 5, 10, 15 and 20, and its
            // rate rises in that order. Together with GetAustriaRatesForJanuary2024, this list
            // gives the 50 rows for 2024. Neither list contains the other's codes, so joining them
            // produces no repeated pair of code and step. Code 26 repeats the rates of code 23
            // step for step, from 12.12 up to 13.38, and code 27 runs 12.47, 12.72, 13.07, 13.40,
            // 13.68.
            return new List<MinimalCountryRateConfigurationValuesEntity>()
            {
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 5.WBD - <5 WBD
                {
                    // For codes 28 and 29 the inline labels count 1.WBD to 5.WBD instead of year
                    // bands. Even so, the stored DriverWorkYears still steps 0, 5, 10, 15, 20, so
                    // every 2024 code uses the same five numbers. Code 29 has the highest rates in
                    // this list, reaching 14.28 at step 20, while code 28 tops out at 14.00. As
                    // with the other rows, the cast from a double turns 14.00 into the number 14,
                    // without the written trailing zeros.
                    RateValue = (decimal)12.12,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 5.WBD - 5-9 WBD
                {
                    RateValue = (decimal)12.41,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 5.WBD - 10-14 WBD
                {
                    RateValue = (decimal)12.78,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 5.WBD - 15-19 WBD
                {
                    RateValue = (decimal)13.07,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Zusatzkraft - Hilfskraft - 5.WBD - >19 WBD
                {
                    RateValue = (decimal)13.38,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 26,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Praktikant - Hilfskraft - 1.WBD - <5 WBD
                {
                    RateValue = (decimal)12.47,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Praktikant - Hilfskraft - 1.WBD - 5-9 WBD
                {
                    RateValue = (decimal)12.72,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Praktikant - Hilfskraft - 1.WBD - 10-14 WBD
                {
                    RateValue = (decimal)13.07,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Praktikant - Hilfskraft - 1.WBD - 15-19 WBD
                {
                    RateValue = (decimal)13.40,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Praktikant - Hilfskraft - 1.WBD - >19 WBD
                {
                    RateValue = (decimal)13.68,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 27,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Lehrling - 1.WBD
                {
                    RateValue = (decimal)12.78,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Lehrling - 2.WBD
                {
                    RateValue = (decimal)13.07,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Lehrling - 3.WBD
                {
                    RateValue = (decimal)13.38,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Lehrling - 4.WBD
                {
                    RateValue = (decimal)13.69,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Lehrling - 5.WBD
                {
                    RateValue = (decimal)14.00,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 28,
                    DriverWorkYears = 20
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Teillehrling - 1.WBD - 25 WBD
                {
                    RateValue = (decimal)13.07,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 0
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Teillehrling - 2.WBD - 25 WBD
                {
                    RateValue = (decimal)13.38,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 5
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Teillehrling - 3.WBD - 25 WBD
                {
                    RateValue = (decimal)13.70,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 10
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Teillehrling - 4.WBD - 25 WBD
                {
                    RateValue = (decimal)14.00,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 15
                },
                new MinimalCountryRateConfigurationValuesEntity()	//Für From 01.01.2024 - Teillehrling - 5.WBD - 25 WBD
                {
                    RateValue = (decimal)14.28,
                    DateFrom = new DateTime(2024, 01, 01),
                    RateCurrencyId = 2,
                    RateType = MinimalCountryRateType.Hour,
                    DriverQualifications = 29,
                    DriverWorkYears = 20
                }
            };
        }
    }
}
