/*
 * Prices a company's daily driving-time excess under one of two scales, chosen by the violation's
 * PermissibleDailyDrivingTime. The standard limit and its Covid-19 extension use the standard
 * scale, and PermissibleDailyDrivingTimeExtension uses the extended scale with higher amounts. Any
 * other value gives weight None and a zero penalty. ChargeSymbol, ViolationWeight and
 * CalculatePenalty each test the scale first and then walk size bands in ascending order, so each
 * check relies on the earlier ones having failed. Past 4.5 hours (standard) or 5 hours (extended),
 * a steeper hourly rate applies only when MaxDayBreakTime is under MinimalDayBreakTime.
 */
using System;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    public class DailyDrivingTimeViolationAfterFirstChangeCompanyCharge : IViolationCharge
    {
        /// <summary>
        /// These are the standard-scale amounts: a flat charge under 1 hour, the 1–2 hour band, the
        /// per-hour rate from 2 hours, and the steeper per-hour rate counted past 4 hours.
        /// </summary>
        private static readonly decimal BasicPenaltyAmount = 50.00M;
        private static readonly decimal FirstHourPenaltyAmount = 150.00M;
        private static readonly decimal NextHourPenaltyAmount = 200.00M;
        private static readonly decimal NextHourAfter4PenaltyAmount = 550.00M;
        /// <summary>
        /// These are the extended-scale counterparts of the four amounts above, used when
        /// PermissibleDailyDrivingTime equals PermissibleDailyDrivingTimeExtension. Here the steep
        /// rate counts hours past 5.
        /// </summary>
        private static readonly decimal BasicPenaltyAmountExceeded = 100.00M;
        private static readonly decimal FirstHourPenaltyAmountExceeded = 200.00M;
        private static readonly decimal NextHourPenaltyAmountExceeded = 250.00M;
        private static readonly decimal NextHourAfter5PenaltyAmountExceeded = 550.00M;

        /// <summary>
        /// A longest daily break at or above 4 h 30 min keeps long excesses on the ordinary
        /// per-hour rate instead of the steep one.
        /// </summary>
        private readonly TimeSpan MinimalDayBreakTime = new TimeSpan(4, 30, 0);
        private DailyDrivingTimeViolation _violation;

        public bool CombinePenalties { get; set; }

        public IDriverViolation Violation
        {
            get
            {
                return _violation;
            }
            set
            {
                // The explicit cast throws InvalidCastException if a different IDriverViolation
                // type is assigned. Every member reads the violation through _violation, so it
                // must be a DailyDrivingTimeViolation.
                _violation = (DailyDrivingTimeViolation) value;
            }
        }

        public string ChargeSymbol
        {
            get
            {
                // Any value other than the standard limit or its Covid-19 extension gets "5.2",
                // and that includes the extended limit.
                if (IsStandardPermissibleTime())
                {
                    return "5.1.";
                }

                return "5.2";
            }
        }

        public ViolationWeights ViolationWeight
        {
            // Standard bands are 1 to under 2 hours PN, 2 to under 3.5 hours BPN, and 3.5 hours or
            // more NN. Extended bands widen BPN to under 5 hours and start NN at 5 hours. Excesses
            // under 1 hour on either scale fall through to the final None.
            get
            {
                // Standard algorithm
                if (IsStandardPermissibleTime() &&
                    Violation.ViolationSize >= TimeSpan.FromHours(1) && Violation.ViolationSize < TimeSpan.FromHours(2))
                {
                    return ViolationWeights.PN;
                }

                if (IsStandardPermissibleTime() &&
                    Violation.ViolationSize >= TimeSpan.FromHours(2) && Violation.ViolationSize < TimeSpan.FromHours(3.5))
                {
                    return ViolationWeights.BPN;
                }

                if (IsStandardPermissibleTime() && Violation.ViolationSize >= TimeSpan.FromHours(3.5))
                {
                    return ViolationWeights.NN;
                }

                // Extended algorithm
                if (_violation.PermissibleDailyDrivingTime == DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtension 
                    && Violation.ViolationSize >= TimeSpan.FromHours(1) &&  Violation.ViolationSize < TimeSpan.FromHours(2))
                {
                    return ViolationWeights.PN;
                }

                if (_violation.PermissibleDailyDrivingTime == DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtension 
                    && Violation.ViolationSize >= TimeSpan.FromHours(2) && Violation.ViolationSize < TimeSpan.FromHours(5))
                {
                    return ViolationWeights.BPN;
                }

                if (_violation.PermissibleDailyDrivingTime == DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtension 
                    && Violation.ViolationSize >= TimeSpan.FromHours(5))
                {
                    return ViolationWeights.NN;
                }

                // Reached for excesses under 1 hour and for any PermissibleDailyDrivingTime
                // outside both scales.
                return ViolationWeights.None;
            }
        }

        public decimal CalculatePenalty()
        {
            // On the standard scale, an excess under 15 minutes is free and 15 minutes to under 1
            // hour costs the flat 50. CombinePenalties matters only from 1 hour.
            if (IsStandardPermissibleTime() && Violation.ViolationSize < TimeSpan.FromMinutes(15))
            {
                return 0.00M;
            }

            if (IsStandardPermissibleTime() && Violation.ViolationSize < TimeSpan.FromHours(1))
            {
                return BasicPenaltyAmount;
            }

            if (IsStandardPermissibleTime() && Violation.ViolationSize < TimeSpan.FromHours(2))
            {
                // From 1 to under 2 hours the charge is 150, and combining adds the basic 50 for
                // 200.
                return FirstHourPenaltyAmount + (CombinePenalties ? BasicPenaltyAmount : 0.0M);
            }

            // The per-hour rate applies from 2 hours to under 4.5 hours, or beyond that when the
            // longest day break reaches 4 h 30 min. The + 0.001 pushes whole hours into the next
            // step: 2.5 hours gives ceil(0.501) = 1 → 200, and exactly 3 hours gives ceil(1.001) =
            // 2 → 400. Combining adds 200.
            if (IsStandardPermissibleTime() && (Violation.ViolationSize < TimeSpan.FromHours(4.50) || _violation.MaxDayBreakTime >= MinimalDayBreakTime))
            {
                return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalHours + 0.001 - 2) * NextHourPenaltyAmount
                                                                            + (CombinePenalties ? NextHourPenaltyAmount : 0.0M);   
            }

            // Only excesses of 4.5 hours or more with a longest break under 4 h 30 min land here,
            // and hours past 4 are charged at 550. For example, 5 hours gives ceil(1.001) = 2 →
            // 1100, plus 1000 when combined.
            if (IsStandardPermissibleTime())
            {
                return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalHours + 0.001 - 4) * NextHourAfter4PenaltyAmount
                                                                            + (CombinePenalties ? 1000.00M : 0.0M);
            }

            // Extended algorithm
            if (_violation.PermissibleDailyDrivingTime == DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtension 
                && Violation.ViolationSize < TimeSpan.FromHours(1))
            {
                // The extended scale has no free margin, so any excess under 1 hour, however
                // small, costs 100.
                return BasicPenaltyAmountExceeded;
            }

            if (_violation.PermissibleDailyDrivingTime == DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtension 
                && Violation.ViolationSize < TimeSpan.FromHours(2))
            {
                // From 1 to under 2 hours the extended charge is 200, plus 100 when combined.
                return FirstHourPenaltyAmountExceeded + (CombinePenalties ? BasicPenaltyAmountExceeded : 0.0M);
            }

            if (_violation.PermissibleDailyDrivingTime == DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtension 
                && (Violation.ViolationSize < TimeSpan.FromHours(5) || _violation.MaxDayBreakTime >= MinimalDayBreakTime))
            {
                // This uses the same ceiling formula as the standard per-hour band, at 250 per
                // hour counted past 2 hours. It applies up to 5 hours, or longer with a 4 h 30 min
                // break. For example, 3 hours gives 2 * 250 = 500, plus 300 when combined.
                return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalHours + 0.001 - 2) * NextHourPenaltyAmountExceeded
                                                                            + (CombinePenalties ? 300.00M : 0.0M);   
            }

            if (_violation.PermissibleDailyDrivingTime == DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeExtension)
            {
                // Hours past 5 cost 550 each. For example, 6 hours gives ceil(1.001) = 2 → 1100,
                // plus 1050 when combined.
                return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalHours + 0.001 - 5) * NextHourAfter5PenaltyAmountExceeded
                                                                            + (CombinePenalties ? 1050.00M : 0.0M);
            }

            // Reached only when PermissibleDailyDrivingTime matches neither scale.
            return 0.0M;
        }

        /// <summary>
        /// Counts the Covid-19 extension as part of the standard scale, so it shares the standard
        /// symbol, weights and amounts.
        /// </summary>
        private bool IsStandardPermissibleTime()
        {
            return _violation.PermissibleDailyDrivingTime == DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTime
                   || _violation.PermissibleDailyDrivingTime == DailyDrivingTimeViolationAlgo.PermissibleDailyDrivingTimeCovid19Extension;
        }
    }
}
