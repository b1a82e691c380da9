/*
 * Uses the same 5.15. symbol and weight bands as
 * AverageWeekWorkTimeExceededViolationAfterFirstChangeCompanyCharge, but a different penalty
 * scale. Here CombinePenalties raises the amount in every band from 2 hours up.
 */
using System;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;
using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    public class AverageWeekWorkTimeExceededViolationAfterFirstChangeCompanyCharge_01_2020 : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }

        public string ChargeSymbol
        {
            get { return "5.15."; }
        }

        public bool CombinePenalties { get; set; }

        public ViolationWeights ViolationWeight
        {
            get
            {
                if (Violation.ViolationSize < new TimeSpan(8, 0, 0))
                {
                    return ViolationWeights.None;
                }
                if (Violation.ViolationSize < new TimeSpan(12, 0, 0))
                {
                    return ViolationWeights.PN;
                }
                return ViolationWeights.BPN;
            }
        }

        public decimal CalculatePenalty()
        {
            // Any excess under 2 hours, including a zero excess, costs a flat 50.
            if (Violation.ViolationSize < new TimeSpan(2, 0, 0))
            {
                return 50.00M;
            }

            if (Violation.ViolationSize >= new TimeSpan(2, 0, 0) && Violation.ViolationSize < new TimeSpan(8, 0, 0))
            {
                // From 2 hours to under 8 hours the charge is 100, or 150 when penalties are
                // combined.
                return CombinePenalties ? 150.00M : 100.0M;
            }

            if (Violation.ViolationSize >= new TimeSpan(8, 0, 0) && Violation.ViolationSize < new TimeSpan(12, 0, 0))
            {
                return CombinePenalties ? 400.00M : 250.0M;
            }

            // From 12 hours, only the hourly part is charged unless penalties are combined. For
            // example, 12.5 hours gives (12 - 11) * 350 = 350, or 750 with CombinePenalties.
            return
                ((((int)Violation.ViolationSize.TotalHours - 11) * 350)
                + (CombinePenalties ? 400.0M : 0.0M));
        }
    }
}
