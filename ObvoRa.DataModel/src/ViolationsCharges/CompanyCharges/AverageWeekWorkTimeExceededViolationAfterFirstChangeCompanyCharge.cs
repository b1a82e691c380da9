/*
 * Prices a company's average-week work-time excess by its size. ViolationWeight and
 * CalculatePenalty both read Violation.ViolationSize, so Violation must be set before either is
 * used. CombinePenalties changes the amount only for excesses of 8 hours or more.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    public class AverageWeekWorkTimeExceededViolationAfterFirstChangeCompanyCharge : IViolationCharge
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
                // Weight bands are under 8 hours None, 8 to under 12 hours PN, and 12 hours or
                // more BPN. CalculatePenalty uses the same 8 and 12 hour edges.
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
            if (Violation.ViolationSize < new TimeSpan(1, 0, 0))
            {
                return 0.00M;
            }

            if (Violation.ViolationSize >= new TimeSpan(1, 0, 0) && Violation.ViolationSize < new TimeSpan(8, 0, 0))
            {
                return 100.00M;
            }

            if (Violation.ViolationSize >= new TimeSpan(8, 0, 0) && Violation.ViolationSize < new TimeSpan(12, 0, 0))
            {
                return CombinePenalties ? 350.00M : 250.0M;
            }

            // From 12 hours, each whole hour past 11 adds 350 on top of the 8–12 hour base. For
            // example, 12.5 hours gives (12 - 11) * 350 + 250 = 600, or 700 when combined.
            return
                (((int) Violation.ViolationSize.TotalHours - 11)*350)
                + (CombinePenalties ? 350.0M : 250.0M);
        }
    }
}
