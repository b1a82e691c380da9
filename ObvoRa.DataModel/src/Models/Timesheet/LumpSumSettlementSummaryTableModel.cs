/*
 * Accumulates a running total over a sequence of per-period lump-sum settlement tables. A caller
 * starts from a newly constructed summary, whose hour records are empty and whose nullable amounts
 * are null, and applies the + operator once per LumpSumSettlementTable. Each application returns a
 * new summary rather than changing either operand. The signed per-category difference sums are
 * stored as given. Read-only properties clamp those sums to their positive or negative parts, and
 * the amount to pay is built from the positive parts.
 */
using System;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Models.Timesheet
{
    public class LumpSumSettlementSummaryTableModel
    {
        /// <summary>
        /// Creates empty hour records so that the + operator can add the first table's hours
        /// without null checks.
        /// </summary>
        public LumpSumSettlementSummaryTableModel()
        {
            Overtime50Hours = new LumpSumHoursRecord();
            Overtime100Hours = new LumpSumHoursRecord();
            Duty50Hours = new LumpSumHoursRecord();
            Duty100Hours = new LumpSumHoursRecord();
            NightWorkHours = new LumpSumHoursRecord();
        }

        public DateTime PeriodStartDate { get; set; }
        public DateTime PeriodEndDate { get; set; }
        public LumpSumHoursRecord Overtime50Hours { get; set; }
        public LumpSumHoursRecord Overtime100Hours { get; set; }
        public LumpSumHoursRecord Duty50Hours { get; set; }
        public LumpSumHoursRecord Duty100Hours { get; set; }
        public LumpSumHoursRecord NightWorkHours { get; set; }

        public decimal DifferenceAmountNotNull { get; set; }
        public decimal DifferenceAmount { get; set; }
        public decimal OverpaidLumpSum { get; set; }

        /// <summary>
        /// Null means that no all-rates lump sum has appeared in any table folded in so far.
        /// </summary>
        public decimal? LumpSumAllRates { get; set; }     
        public decimal LumpSumAllRatesDifferenceAmount { get; set; }     

        public decimal PositiveLumpSumAllRatesDifferenceAmount {
            get
            {
                return GetPositiveValue(LumpSumAllRatesDifferenceAmount);
            }
        }

        /// <summary>
        /// Only positive parts are added. For example, duty 90, overtime -40, night work null and
        /// an all-rates difference of 25 give 90 + 0 + 0 + 25 = 115.
        /// </summary>
        public decimal DifferenceAmountToPay
        {
            get { return AllDifferenceAmountsSummary + GetPositiveValue(LumpSumAllRatesDifferenceAmount); }
        }
        /// <summary>
        /// Signed running sum of the duty difference amounts taken from each table; it stays null
        /// until a table contributes one.
        /// </summary>
        public decimal? DutyDifferenceAmountSummary { get; set; }

        public decimal? PositiveDutyDifferenceAmountSummary
        {
            get
            {
                // Null passes through unchanged, which keeps no duty data apart from a zero sum.
                if (DutyDifferenceAmountSummary == null) return null;
                return GetPositiveValue(DutyDifferenceAmountSummary.Value);
            }
        }
        public decimal? NegativeDutyDifferenceAmountSummary
        {
            get
            {
                if (DutyDifferenceAmountSummary == null) return null;
                // Keeps only the overpaid side: -30 stays -30, while 90 becomes 0.
                return GetNegativeValue(DutyDifferenceAmountSummary.Value);
            }
        }
        public decimal? OvertimeDifferenceAmountSummary { get; set; }
        public decimal? PositiveOvertimeDifferenceAmountSummary
        {
            get
            {
                if (OvertimeDifferenceAmountSummary == null) return null;
                return GetPositiveValue(OvertimeDifferenceAmountSummary.Value);
            }
        } 
        public decimal? NightWorkDifferenceAmountSummary { get; set; }
        public decimal? PositiveNightWorkDifferenceAmountSummary
        {
            get
            {
                if (NightWorkDifferenceAmountSummary == null) return null;
                return GetPositiveValue(NightWorkDifferenceAmountSummary.Value);
            }
        }

        /// <summary>
        /// A missing category counts as zero, and a negative category cannot offset a positive one.
        /// </summary>
        public decimal AllDifferenceAmountsSummary => 
            (PositiveDutyDifferenceAmountSummary ?? 0.0M) + 
            (PositiveOvertimeDifferenceAmountSummary ?? 0.0M) +
            (PositiveNightWorkDifferenceAmountSummary ?? 0.0M);

        /// <summary>
        /// The start date stays the first non-default one seen, because a new summary starts at
        /// DateTime.MinValue. The end date always moves to the added table's end, so adding tables
        /// in date order yields the whole range.
        /// </summary>
        public static LumpSumSettlementSummaryTableModel operator +(LumpSumSettlementSummaryTableModel table1, LumpSumSettlementTable table2)
        {
            // For each category, a null summary takes the table's CalculatedDifferenceAmount as it
            // is. Otherwise the table is skipped when its DifferenceAmount is null, and its
            // CalculatedDifferenceAmount is added when it is not. Example: a null summary plus a
            // calculated 120 gives 120; a following table with a non-null DifferenceAmount and a
            // calculated -30 then gives 90.
            var resultTable = new LumpSumSettlementSummaryTableModel
            {
                PeriodStartDate = table1.PeriodStartDate == DateTime.MinValue ? table2.PeriodStartDate : table1.PeriodStartDate,
                PeriodEndDate = table2.PeriodEndDate,
                LumpSumAllRates = table1.LumpSumAllRates == null ? table2.LumpSumAllRates : (table2.LumpSumAllRates == null ? table1.LumpSumAllRates : table1.LumpSumAllRates + table2.LumpSumAllRates),
                LumpSumAllRatesDifferenceAmount = table1.LumpSumAllRatesDifferenceAmount + table2.LumpSumAllRatesDifferenceAmount,
                DutyDifferenceAmountSummary = table1.DutyDifferenceAmountSummary == null ? table2.Duty.CalculatedDifferenceAmount : (table2.Duty.DifferenceAmount == null ? table1.DutyDifferenceAmountSummary : table1.DutyDifferenceAmountSummary + table2.Duty.CalculatedDifferenceAmount),
                OvertimeDifferenceAmountSummary = table1.OvertimeDifferenceAmountSummary == null ? table2.Overtime.CalculatedDifferenceAmount : (table2.Overtime.DifferenceAmount == null ? table1.OvertimeDifferenceAmountSummary : table1.OvertimeDifferenceAmountSummary + table2.Overtime.CalculatedDifferenceAmount),
                NightWorkDifferenceAmountSummary = table1.NightWorkDifferenceAmountSummary == null ? table2.NightWork.CalculatedDifferenceAmount : (table2.NightWork.DifferenceAmount == null ? table1.NightWorkDifferenceAmountSummary : table1.NightWorkDifferenceAmountSummary + table2.NightWork.CalculatedDifferenceAmount),
                Overtime50Hours = table1.Overtime50Hours + table2.Overtime50Hours,
                Overtime100Hours = table1.Overtime100Hours + table2.Overtime100Hours,
                Duty50Hours = table1.Duty50Hours + table2.Duty50Hours,
                Duty100Hours = table1.Duty100Hours + table2.Duty100Hours,
                NightWorkHours = table1.NightWorkHours + table2.NightWorkHours,
                DifferenceAmount = table1.DifferenceAmount + table2.DifferenceAmount,
                DifferenceAmountNotNull = table1.DifferenceAmountNotNull + table2.DifferenceAmountNotNull,
                OverpaidLumpSum = table1.OverpaidLumpSum + table2.OverpaidLumpSum,
            };
            return resultTable;
        }

        /// <summary>
        /// Clamps at zero from below: -15 gives 0 and 40 gives 40.
        /// </summary>
        private decimal GetPositiveValue(decimal value)
        {
            if (value < 0.0M) return 0.0M;
            return value;
        }
        /// <summary>
        /// Clamps at zero from above: 25 gives 0 and -10 gives -10.
        /// </summary>
        private decimal GetNegativeValue(decimal value)
        {
            if (value > 0.0M) return 0.0M;
            return value;
        }
    }
}
