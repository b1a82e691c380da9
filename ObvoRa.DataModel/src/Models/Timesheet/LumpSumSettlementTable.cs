/*
 * Builds settlement tables that set the lump sums paid for duty, overtime and night work against
 * the amounts calculated from the timesheet. CreateForTimesheetPart keeps the part's amounts that
 * overlap a requested period and splits them into consecutive runs at each contract change.
 * CreateForAmounts turns one run into a table: it first sums the lump sums, then the calculated
 * amounts, into per-category records and hour records, and finally derives the differences and
 * overpayments. A run with no lump sum of any kind produces no table. Instances come only from
 * these factory methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Models.Timesheet
{
    public class LumpSumSettlementTable
    {
        /// <summary>
        /// Private, so tables are created only by CreateForAmounts. All records start non-null so
        /// that the converters can add into them directly.
        /// </summary>
        private LumpSumSettlementTable()
        {
            Overtime = new LmpSumSettlementRecord();
            Overtime50Hours = new LumpSumHoursRecord();
            Overtime100Hours = new LumpSumHoursRecord();
            Duty = new LmpSumSettlementRecord();
            Duty50Hours = new LumpSumHoursRecord();
            Duty100Hours = new LumpSumHoursRecord();
            NightWork = new LmpSumSettlementRecord();
            NightWorkHours = new LumpSumHoursRecord();
        }

        public string PeriodHeader { get; set; }
        public DateTime PeriodStartDate { get; set; }
        public DateTime PeriodEndDate { get; set; }
        /// <summary>
        /// False for the first run, and true for every run after a contract change.
        /// </summary>
        public bool IsNewContractBreak { get; set; }
        /// <summary>
        /// True when the run ends exactly on its contract's end date.
        /// </summary>
        public bool IsCutByContractEnds { get; set; }

        /// <summary>
        /// Null until an all-rates lump sum is seen; that null state switches the all-rates
        /// handling below on or off.
        /// </summary>
        public decimal? LumpSumAllRates { get; set; }     

        /// <summary>
        /// Set only when LumpSumAllRates has a value, and never clamped, so it can be negative.
        /// </summary>
        public decimal LumpSumAllRatesDifferenceAmount { get; set; } 
            
        public LmpSumSettlementRecord Overtime { get; set; }
        public LumpSumHoursRecord Overtime50Hours { get; set; }
        public LumpSumHoursRecord Overtime100Hours { get; set; }
        public LmpSumSettlementRecord Duty { get; set; }
        public LumpSumHoursRecord Duty50Hours { get; set; }
        public LumpSumHoursRecord Duty100Hours { get; set; }
        public LmpSumSettlementRecord NightWork { get; set; }
        public LumpSumHoursRecord NightWorkHours { get; set; }
        /// <summary>
        /// After CreateForAmounts this is never below zero, because a negative result is moved into
        /// OverpaidLumpSumNotNull.
        /// </summary>
        public decimal DifferenceAmountNotNull { get; set; }
        /// <summary>
        /// Null when there is no all-rates lump sum; otherwise the clamped combined difference.
        /// </summary>
        public decimal? AllRatesDifferenceAmount
        {
            get
            {
                if (LumpSumAllRates == null) return null;
                return DifferenceAmountNotNull;
            }
        }
        public decimal DifferenceAmount { get; set; }
        /// <summary>
        /// Clamped to zero or below, so it holds only the overpaid side.
        /// </summary>
        public decimal OverpaidLumpSum { get; set; }
        public decimal AllRatesOverpaidLumpSumNotNull {
            get {
                if (LumpSumAllRates == null) return 0.0M;
                return OverpaidLumpSumNotNull;
            } 
        }
        /// <summary>
        /// Zero unless the combined not-null difference came out negative, in which case it holds
        /// that negative value.
        /// </summary>
        public decimal OverpaidLumpSumNotNull { get; set; }

        /// <summary>
        /// Amounts are taken in PartAmounts order, and a run is closed whenever the last kept
        /// amount reports the next one as coming from a new contract. Example: A and B under
        /// contract 1 followed by C under contract 2 give a table for [A, B] with
        /// IsNewContractBreak false and a table for [C] with true.
        /// </summary>
        public static List<LumpSumSettlementTable> CreateForTimesheetPart(TimesheetPartModel timesheetPart, DateTime periodStartTime, DateTime periodEndTime)
        {
            var tables = new List<LumpSumSettlementTable>();
            
            var timesheetAmounts = new List<TimesheetAmounts>();
            // Once set, this stays true, so every later run is marked as following a break.
            var newContractWasStarted = false;
            foreach (var partAmount in timesheetPart.PartAmounts)
            {
                // Overlap test: an amount is skipped only if it ends before the period starts or
                // starts after the period ends; one touching either boundary is kept.
                if (partAmount.PeriodEndDate < periodStartTime || partAmount.PeriodStartDate > periodEndTime) continue;

                // The first kept amount opens the first run, because there is nothing to compare
                // it with yet.
                if (!timesheetAmounts.Any())
                {
                    timesheetAmounts.Add(partAmount);
                    continue;
                }
                
                if (timesheetAmounts.Last().IsAmountFromNewContract(partAmount))
                {
                    var table = CreateForAmounts(timesheetAmounts, newContractWasStarted);
                    tables.Add(table);
                    timesheetAmounts.Clear();
                    newContractWasStarted = true;
                }
                timesheetAmounts.Add(partAmount);
            }
            //last part
            if (timesheetAmounts.Any())
            {
                // Closes the final run, which the loop itself never does.
                var table = CreateForAmounts(timesheetAmounts, newContractWasStarted);
                tables.Add(table);
            }
            // Drops the runs for which CreateForAmounts returned null because they had no lump
            // sums.
            return tables.Where(x=>x != null).ToList();
        }

        /// <summary>
        /// Expects a non-empty run, since First and Last supply the header and the dates.
        /// </summary>
        private static LumpSumSettlementTable CreateForAmounts(List<TimesheetAmounts> timesheetAmounts, bool isNewContractBreak)
        {
            var table = new LumpSumSettlementTable
            {
                PeriodHeader = timesheetAmounts.First().PeriodStartDate.ToString("yyyy-MM-dd") + " - " + 
                               timesheetAmounts.Last().PeriodEndDate.ToString("yyyy-MM-dd"), 
                PeriodStartDate = timesheetAmounts.First().PeriodStartDate,
                PeriodEndDate = timesheetAmounts.Last().PeriodEndDate,
                IsNewContractBreak = isNewContractBreak,
                IsCutByContractEnds = timesheetAmounts.Last().Contract.EndDate != null && timesheetAmounts.Last().Contract.EndDate == timesheetAmounts.Last().PeriodEndDate, 
            };
            // Lump sums must be set before the null test below, which checks whether any were
            // found. The calculated values feed the records' difference properties read
            // afterwards.
            table.SetLumpSumValues(timesheetAmounts);
            table.SetCalculatedValues(timesheetAmounts);
            // A run without any lump sum yields null, even though its calculated amounts were
            // already gathered.
            if ((!table.LumpSumAllRates.HasValue && !table.Duty.LumpSumAmount.HasValue && !table.Overtime.LumpSumAmount.HasValue && !table.NightWork.LumpSumAmount.HasValue))
                return null;
            
            // The all-rates lump sum belongs to no single category, so it is subtracted once from
            // the combined difference. Example: record differences of 100, 150 and 50 with an
            // all-rates lump sum of 500 give -200.
            table.DifferenceAmountNotNull = 
                table.Overtime.DifferenceAmountNotNull + 
                table.Duty.DifferenceAmountNotNull + 
                table.NightWork.DifferenceAmountNotNull - (table.LumpSumAllRates ?? 0.0M);
            
            table.DifferenceAmount = 
                (table.Overtime.DifferenceAmount ?? 0.0M) + 
                (table.Duty.DifferenceAmount ?? 0.0M) + 
                (table.NightWork.DifferenceAmount ?? 0.0M) - (table.LumpSumAllRates ?? 0.0M);

            table.OverpaidLumpSum =
                (table.Overtime.OverpaidLumpSum ?? 0.0M) +
                (table.Duty.OverpaidLumpSum ?? 0.0M) +
                (table.NightWork.OverpaidLumpSum ?? 0.0M) - (table.LumpSumAllRates ?? 0.0M);

            // Continuing the example, -200 moves to OverpaidLumpSumNotNull and the difference
            // becomes 0. A non-negative result leaves OverpaidLumpSumNotNull at 0.
            if (table.DifferenceAmountNotNull < 0.0M)
            {
                table.OverpaidLumpSumNotNull = table.DifferenceAmountNotNull;
                table.DifferenceAmountNotNull = 0.0M;
            }

            if (table.DifferenceAmount < 0.0M)
            {
                table.DifferenceAmount = 0.0M;
            }

            // OverpaidLumpSum keeps only values of zero or below, which is the reverse of the
            // clamp on DifferenceAmount.
            if (table.OverpaidLumpSum > 0.0M)
            {
                table.OverpaidLumpSum = 0.0M;
            }

            // Uses the records' calculated not-null differences rather than the clamped table
            // fields, and leaves the result unclamped. LumpSumSettlementSummaryTableModel takes
            // only its positive part for the amount to pay.
            if (table.LumpSumAllRates != null)
            {
                table.LumpSumAllRatesDifferenceAmount = 
                    (table.Overtime.CalculatedDifferenceAmountNotNull + 
                     table.Duty.CalculatedDifferenceAmountNotNull + 
                     table.NightWork.CalculatedDifferenceAmountNotNull) - (table.LumpSumAllRates ?? 0.0M); 
            }

            return table;
        }

        /// <summary>
        /// Folds every lump-sum component of every amount in the run into this one table.
        /// </summary>
        private void SetLumpSumValues(List<TimesheetAmounts> amounts)
        {
            foreach (var amount in amounts)
            {
                foreach (var lumpSum in amount.LumpSumAmounts)
                {
                    ConvertLumpSumToSettlementTable(lumpSum);
                }   
            }
        }

        /// <summary>
        /// Current additional amounts and amounts left unsettled from previous months go through
        /// the same mapping, so both add into the same categories.
        /// </summary>
        private void SetCalculatedValues(List<TimesheetAmounts> amounts)
        {
            foreach (var amount in amounts)
            {
                foreach (var calculatedAmount in amount.AllAdditionalAmounts)
                {
                    ConvertCalculatedAmountToSettlementTable(calculatedAmount);
                }   
                foreach (var calculatedAmount in amount.AllUnsettledAmountsFromPreviousMonths)
                {
                    ConvertCalculatedAmountToSettlementTable(calculatedAmount);
                }   
            }
        }

        /// <summary>
        /// Hours go to the rate-specific hour records, while money goes to one record per category,
        /// so 50% and 100% amounts share Duty or Overtime.
        /// </summary>
        private void ConvertCalculatedAmountToSettlementTable(TimesheetAmountComponentBase amount)
        {
            switch (amount.AmountComponentType)
            {
                case TimesheetAmountComponentType.Duty100:
                    Duty100Hours.CalculatedHours += amount.Duration;
                    Duty.CalculatedAmount += amount.Amount;
                    break;
                case TimesheetAmountComponentType.Duty50:
                    Duty50Hours.CalculatedHours += amount.Duration;
                    Duty.CalculatedAmount += amount.Amount;
                    break;
                // Travel, moving and minimum-rest hours count as overtime at the matching rate.
                case TimesheetAmountComponentType.Overtime100:
                case TimesheetAmountComponentType.TravelTime100Percent:
                case TimesheetAmountComponentType.MovingTime100Percent:
                case TimesheetAmountComponentType.OvertimeHourMinimumRest100Percent:
                    Overtime100Hours.CalculatedHours += amount.Duration;
                    Overtime.CalculatedAmount += amount.Amount;
                    break;
                case TimesheetAmountComponentType.Overtime50:
                case TimesheetAmountComponentType.TravelTime50Percent:
                case TimesheetAmountComponentType.MovingTime50Percent:
                case TimesheetAmountComponentType.OvertimeHourMinimumRest50Percent:
                    Overtime50Hours.CalculatedHours += amount.Duration;
                    Overtime.CalculatedAmount += amount.Amount;
                    break;
                case TimesheetAmountComponentType.NightWork:
                    NightWorkHours.CalculatedHours += amount.Duration;
                    NightWork.CalculatedAmount += amount.Amount;
                    break;
                // These types add money to overtime but no hours.
                case TimesheetAmountComponentType.LunchBreakUnpaid:
                case TimesheetAmountComponentType.ForeignMainlyTraining:
                case TimesheetAmountComponentType.HigherPayguarantee:
                    Overtime.CalculatedAmount += amount.Amount;
                    break;
                // These listed types, and any type not handled above, leave the table unchanged.
                case TimesheetAmountComponentType.BreakPaid:
                case TimesheetAmountComponentType.UnsettledOvertimeTransferred:
                case TimesheetAmountComponentType.LumpSumAllRates:
                case TimesheetAmountComponentType.BalanceAllowanceTransfer:
                case TimesheetAmountComponentType.UnsettledDifferenceAmount:
                case TimesheetAmountComponentType.AdditionalHoursWithoutSurcharge:
                case TimesheetAmountComponentType.CustomMultipliedHours:
                case TimesheetAmountComponentType.OvertimeHourLapplandSurcharge:
                case TimesheetAmountComponentType.DtoStorage:
                    //nothing
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each field grows from null through ??, so it stays null until a lump sum of its kind
        /// appears. CreateForAmounts relies on this to skip runs without lump sums.
        /// </summary>
        private void ConvertLumpSumToSettlementTable(TimesheetAmountComponentBase lumpSum)
        {
            var lumpSumType = lumpSum.AmountComponentType;
            switch (lumpSumType)
            {
                case TimesheetAmountComponentType.LumpSumAllRates:
                    LumpSumAllRates = (LumpSumAllRates ?? 0.0M) + lumpSum.Amount;
                    break;
                case TimesheetAmountComponentType.LumpSumDuty100:
                    Duty.LumpSumAmount = (Duty.LumpSumAmount ?? 0.0M) + lumpSum.Amount;
                    Duty100Hours.LumpSumHours = (Duty100Hours.LumpSumHours ?? TimeSpan.Zero) + lumpSum.Duration;
                    break;
                case TimesheetAmountComponentType.LumpSumDuty50:
                    Duty.LumpSumAmount = (Duty.LumpSumAmount ?? 0.0M) + lumpSum.Amount;
                    Duty50Hours.LumpSumHours = (Duty50Hours.LumpSumHours ?? TimeSpan.Zero) + lumpSum.Duration;
                    break;
                // Duty and overtime lump sums without a rate add money but no hours.
                case TimesheetAmountComponentType.LumpSumDuty:
                    Duty.LumpSumAmount = (Duty.LumpSumAmount ?? 0.0M) + lumpSum.Amount;
                    break;
                case TimesheetAmountComponentType.LumpSumOvertime100:
                    Overtime.LumpSumAmount = (Overtime.LumpSumAmount ?? 0.0M) + lumpSum.Amount;
                    Overtime100Hours.LumpSumHours = (Overtime100Hours.LumpSumHours ?? TimeSpan.Zero) + lumpSum.Duration;
                    break;
                case TimesheetAmountComponentType.LumpSumOvertime50:
                    Overtime.LumpSumAmount = (Overtime.LumpSumAmount ?? 0.0M) + lumpSum.Amount;
                    Overtime50Hours.LumpSumHours = (Overtime50Hours.LumpSumHours ?? TimeSpan.Zero) + lumpSum.Duration;
                    break;
                case TimesheetAmountComponentType.LumpSumOvertime:
                    Overtime.LumpSumAmount = (Overtime.LumpSumAmount ?? 0.0M) + lumpSum.Amount;
                    break;
                case TimesheetAmountComponentType.LumpSumNightWork:
                    NightWork.LumpSumAmount = (NightWork.LumpSumAmount ?? 0.0M) + lumpSum.Amount;
                    NightWorkHours.LumpSumHours = (NightWorkHours.LumpSumHours ?? TimeSpan.Zero) + lumpSum.Duration;
                    break;
                // Any other component type is ignored.
                default:
                {
                    return;
                }
            }

        }
    }
}
