/*
 * Pins the penalty amounts, charge symbols and seriousness weights that the driver and company
 * charge factories produce from built violations. Driving builds a daily driving violation with a
 * twelve-hour span, the given excess and the algorithm's permissible limit. Each test hands that
 * violation, or a weekly rest violation, to a factory and reads the charge back. The factory's
 * boolean selects the combined amount, which in both cases here is one and a half times the single
 * one: 100 becomes 150 and 300 becomes 450.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;
using ObvoRa.DataModel.ViolationsCharges;
using ObvoRa.DataModel.ViolationsCharges.Factories;
using Xunit;

namespace ObvoRa.Tests.Violations
{
    public class ViolationChargesTests
    {
        /// <summary>
        /// ViolationSize is the excess over the limit, so hoursOver 1.5 means 1.5 hours above the
        /// permissible daily driving time.
        /// </summary>
        private static DailyDrivingTimeViolation Driving(DateTime start, double hoursOver) => new DailyDrivingTimeViolation
        {
            ViolationStartTime = start, ViolationEndTime = start.AddHours(12), ViolationSize = TimeSpan.FromHours(hoursOver),
            PermissibleDailyDrivingTime = DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTime
        };

        [Fact]
        public void DriverTariffIsTheOneInForceWhenTheViolationStarted()
        {
            // The same 1.5-hour excess on two start days: the tariff follows ViolationStartTime,
            // so the earlier start expects symbol 4.1. and 200, while two days later expects 5.1.
            // and 100.
            var before = new ViolationDriverChargeFactory(false).CreateCharge(Driving(new DateTime(2018, 9, 1), 1.5));
            var after = new ViolationDriverChargeFactory(false).CreateCharge(Driving(new DateTime(2018, 9, 3), 1.5));
            var combined = new ViolationDriverChargeFactory(true).CreateCharge(Driving(new DateTime(2018, 9, 3), 1.5));

            Assert.Equal(("4.1.", 200m), (before.ChargeSymbol, before.CalculatePenalty()));
            Assert.Equal(("5.1.", 100m, 150m), (after.ChargeSymbol, after.CalculatePenalty(), combined.CalculatePenalty()));
        }

        [Fact]
        public void CompanySeriousnessGrowsWithTheExcessOverNineHours()
        {
            var factory = new ViolationCompanyChargeFactory(false);

            // An excess of 1.5 hours yields PN and an excess of 2.5 hours yields BPN, so the step
            // to the heavier weight lies between these two excesses.
            Assert.Equal(ViolationWeights.PN, factory.CreateCharge(Driving(new DateTime(2024, 3, 4), 1.5)).ViolationWeight);
            Assert.Equal(ViolationWeights.BPN, factory.CreateCharge(Driving(new DateTime(2024, 3, 4), 2.5)).ViolationWeight);
        }

        [Fact]
        public void BusServiceWeeklyRestShortByThreeHoursCostsTheSingleAmountUnlessCombined()
        {
            // The bus-service determinants supply MaxDistanceBetweenWeekRests; with a three-hour
            // shortfall the expected symbol is 5.13.
            var violation = new WeekRestTimeViolation
            {
                ViolationStartTime = new DateTime(2024, 3, 4), ViolationEndTime = new DateTime(2024, 3, 5), ViolationSize = TimeSpan.FromHours(3),
                MaxDistanceBetweenWeekRests = new WeekRestViolationBusServiceDeviationDeterminants().MaxDistanceBetweenWeekRests
            };

            var single = new ViolationCompanyChargeFactory(false).CreateCharge(violation);
            var combined = new ViolationCompanyChargeFactory(true).CreateCharge(violation);

            Assert.Equal(("5.13", 300m, 450m), (single.ChargeSymbol, single.CalculatePenalty(), combined.CalculatePenalty()));
        }
    }
}
