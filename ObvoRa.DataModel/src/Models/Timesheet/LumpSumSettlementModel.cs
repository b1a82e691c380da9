/*
 * Builds lump-sum settlement summary rows for a timesheet part and computes a driver's expected
 * net pay for a part from the active contract. LumpSumSettlementModel groups settlement tables
 * into per-contract summaries, either for one part or across a whole timesheet, and keeps those
 * whose period ends in the wanted month. It can be seeded with already loaded timesheets, indexed
 * by driver id and month, so previous-month lookups skip storage; a timesheet it loads is added to
 * that index. InitModelForTimesheet must run before SummaryTable is read.
 * TimesheetExpectedNettoModel adds up netto per amounts period by the contract's netto type, and
 * two small records compare lump-sum values with calculated ones.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Models.Timesheet
{
    /// <summary>
    /// Settlement summary holder; each InitModelForTimesheet call rebuilds SummaryTable from
    /// scratch for one timesheet part and display option.
    /// </summary>
    public class LumpSumSettlementModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;


        // this can be populated from timesheet tab application for faster model creation for prepared timesheets
        private Dictionary<Int32, Dictionary<DateTime,TimesheetModel>> _loadedTimesheetsForDriver;
        /// <summary>
        /// Null until InitModelForTimesheet has run; each call swaps in a new list, so a list taken
        /// earlier from SummaryTable is not updated.
        /// </summary>
        private List<LumpSumSettlementSummaryTableModel> _summaryTable;
        public List<LumpSumSettlementSummaryTableModel> SummaryTable => _summaryTable;

        public LumpSumSettlementModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, List<TimesheetModel> loadedTimesheets = null)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            // Each timesheet is stored once for every month its parts cover, so a multi-month
            // timesheet can be found from any of those months; a later timesheet that covers the
            // same month overwrites the earlier entry.
            if (loadedTimesheets != null) {
                _loadedTimesheetsForDriver = new Dictionary<Int32, Dictionary<DateTime, TimesheetModel>>();
                foreach (TimesheetModel timesheet in loadedTimesheets) {
                    if (!_loadedTimesheetsForDriver.ContainsKey(timesheet.Driver.DriverId.Value)) {
                        _loadedTimesheetsForDriver[timesheet.Driver.DriverId.Value] = new Dictionary<DateTime, TimesheetModel>();
                    }
                    foreach (var historyTimesheetPart in timesheet.TimesheetParts) {
                        _loadedTimesheetsForDriver[timesheet.Driver.DriverId.Value][historyTimesheetPart.MonthFirstDay] = timesheet;
                    }
                }
            }
        }

       
        public void InitModelForTimesheet(
            Containers.Driver.Driver driver,
            TimesheetPartModel timesheetPart,
            LumpSumAmountsCoveredOptions coveredOption)
        {
            _summaryTable = new List<LumpSumSettlementSummaryTableModel>();

            // Hide and ShowCovered leave the table empty, as does any option not matched below.
            if (coveredOption == LumpSumAmountsCoveredOptions.Hide || coveredOption == LumpSumAmountsCoveredOptions.ShowCovered) {
                return;
            }
            else if (coveredOption == LumpSumAmountsCoveredOptions.ShowSettlementOnEveryMonth) {
                // Uses only this part's own tables, so a contract span that crosses months is
                // split per month here.
                _summaryTable.AddRange(CreateLumpSumToPayModelForTimesheetPart(timesheetPart, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDay()));
            }
            else if (coveredOption == LumpSumAmountsCoveredOptions.ShowSettlementOnLastMonth) {
                // Builds summaries over the whole timesheet, then keeps only those ending in this
                // part's month, so a contract span over several parts appears once, in the month
                // where it ends.
                _summaryTable.AddRange(CreateLumpSumToPayModelForTimesheet(timesheetPart.Timesheet, timesheetPart.MonthFirstDay, timesheetPart.MonthFirstDay.ToMonthLastDay()));
            }
            else if (coveredOption == LumpSumAmountsCoveredOptions.ShowSettlementOnNextPeriod) {
                // get timesheet parts for previous edit month 
                TimesheetModel previousTimesheet = LoadTimesheetForPreviousPeriod(driver, timesheetPart);
		        // The filter window is the month before this part, so summaries ending then are
		        // shown now; a null previous timesheet gives an empty table.
		        _summaryTable.AddRange(CreateLumpSumToPayModelForTimesheet(previousTimesheet, timesheetPart.MonthFirstDay.AddMonths(-1), timesheetPart.MonthFirstDay.AddMonths(-1).ToMonthLastDay()));                    
            }
        }

        /// <summary>
        /// Walks the parts in order and merges their settlement tables into running summaries,
        /// which may span several parts until a contract break starts a new one, then filters by
        /// end date.
        /// </summary>
        private List<LumpSumSettlementSummaryTableModel> CreateLumpSumToPayModelForTimesheet(TimesheetModel timesheet, DateTime periodStartDate, DateTime periodEndDate) {
            if (timesheet == null) return new List<LumpSumSettlementSummaryTableModel>();

            List<LumpSumSettlementSummaryTableModel> localSummaryTable = new List<LumpSumSettlementSummaryTableModel>();
            foreach (var timesheetPart in timesheet.TimesheetParts) {
                List<LumpSumSettlementTable> settlementTables =
                    LumpSumSettlementTable.CreateForTimesheetPart(
                        timesheetPart,
                        timesheetPart.MonthFirstDay,
                        timesheetPart.MonthFirstDay.ToMonthLastDay());
                foreach (var settlementTable in settlementTables) {
                    // create new summaryTable for new contract within this timesheet part
                    if (!localSummaryTable.Any() || settlementTable.IsNewContractBreak) {
                        localSummaryTable.Add(new LumpSumSettlementSummaryTableModel());
                    }

                    // check title last month if it is the last prepared timesheet part
                    if (timesheetPart == timesheet.TimesheetParts.LastOrDefault(x => x.IsPrepared)) {
                        // change title lust month for this table if does not end with prepared timesheet part
                        if (timesheet.TimesheetParts.Last(x => x.IsPrepared) != timesheet.TimesheetParts.Last() &&
                            settlementTable == settlementTables.Last() && !settlementTable.IsCutByContractEnds) {
                            settlementTable.PeriodEndDate = timesheet.TimesheetParts.Last().MonthFirstDay.ToMonthLastDay();
                        }
                    }
                    // The operator's result is written back into the last slot, so the sum is kept
                    // even when the operator returns a new object.
                    localSummaryTable[localSummaryTable.Count - 1] += settlementTable;
                }
            }

            if (localSummaryTable.Any() == false) return new List<LumpSumSettlementSummaryTableModel>();

            // Both bounds are inclusive and compare only the summary's end date, so a summary that
            // started before periodStartDate is still kept.
            return localSummaryTable.Where(x => x.PeriodEndDate <= periodEndDate && x.PeriodEndDate >= periodStartDate).ToList();
        }

        /// <summary>
        /// Same grouping as the whole-timesheet variant, but limited to one part, so no summary
        /// spans months and no end dates are moved.
        /// </summary>
        private List<LumpSumSettlementSummaryTableModel> CreateLumpSumToPayModelForTimesheetPart(TimesheetPartModel timesheetPart, DateTime periodStartDate, DateTime periodEndDate) {
            if (timesheetPart == null) return new List<LumpSumSettlementSummaryTableModel>();

            List<LumpSumSettlementSummaryTableModel> localSummaryTable = new List<LumpSumSettlementSummaryTableModel>();

            List<LumpSumSettlementTable> settlementTables =
                LumpSumSettlementTable.CreateForTimesheetPart(
                    timesheetPart,
                    timesheetPart.MonthFirstDay,
                    timesheetPart.MonthFirstDay.ToMonthLastDay());
            
            foreach (var settlementTable in settlementTables) {
                // create new summaryTable for new contract within this timesheet part
                if (!localSummaryTable.Any() || settlementTable.IsNewContractBreak) {
                    localSummaryTable.Add(new LumpSumSettlementSummaryTableModel());
                }

                localSummaryTable[localSummaryTable.Count - 1] += settlementTable;
            }

            if (localSummaryTable.Any() == false) return new List<LumpSumSettlementSummaryTableModel>();

            return localSummaryTable.Where(x => x.PeriodEndDate <= periodEndDate && x.PeriodEndDate >= periodStartDate).ToList();
        }

        /// <summary>
        /// The lookup key is the month before firstPart; a cached entry is used first, else storage
        /// is read.
        /// </summary>
        private TimesheetModel LoadTimesheetForPreviousPeriod(Containers.Driver.Driver driver, TimesheetPartModel firstPart) {
            // Creates the driver's inner map when the cache exists, so the indexing below does not
            // fail for a driver not seen in the constructor.
            if (_loadedTimesheetsForDriver != null) {
                if (_loadedTimesheetsForDriver?.ContainsKey(driver.DriverId.Value) == false) {
                    _loadedTimesheetsForDriver[driver.DriverId.Value] = new Dictionary<DateTime, TimesheetModel>();
                }
            }

            if (_loadedTimesheetsForDriver != null) {
                // A cached null counts as found, so a month already known to have no timesheet
                // returns null without another load.
                if (_loadedTimesheetsForDriver[driver.DriverId.Value].ContainsKey(firstPart.MonthFirstDay.AddMonths(-1))) {
                    return _loadedTimesheetsForDriver[driver.DriverId.Value][firstPart.MonthFirstDay.AddMonths(-1)];
                }
            }

            // Without a cache (no timesheets passed to the constructor) nothing is stored, and
            // every call reads from storage again.
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(Persist: true))
            {
                // load timesheet for previous month
                TimesheetStorage timesheetStorage = new TimesheetStorage(unitOfWork, _unitOfWorkFactory, _modelCreator, firstPart.Timesheet.Driver);
                TimesheetModel previousTimesheet = timesheetStorage.LoadTimesheet(firstPart.MonthFirstDay.AddMonths(-1));
                if (_loadedTimesheetsForDriver != null) {
                    if (previousTimesheet == null) {
                        // Remembers that the previous month has no timesheet, so later calls for
                        // this driver and month skip the load.
                        _loadedTimesheetsForDriver[driver.DriverId.Value][firstPart.MonthFirstDay.AddMonths(-1)] = null;
                        return null;
                    }
                    
                    // Stores the loaded timesheet under every month it covers, the same way the
                    // constructor does.
                    foreach (var historyTimesheetPart in previousTimesheet.TimesheetParts) {
                        _loadedTimesheetsForDriver[driver.DriverId.Value][historyTimesheetPart.MonthFirstDay] = previousTimesheet;
                    }
                }

                return previousTimesheet;
            }
        }                
    }

    /// <summary>
    /// Works out expected net pay for a timesheet part by adding one amount per PartAmounts period,
    /// priced by the contract active at that period's start.
    /// </summary>
    public class TimesheetExpectedNettoModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly Models.Drivers.Interfaces.IDriverContractReaderModel _contractReaderModel;
        private readonly DataModel.Activities.IActivitiesLoader _activitiesLoader;

        public TimesheetExpectedNettoModel(
            IUnitOfWorkFactory unitOfWorkFactory,
            Models.Drivers.Interfaces.IDriverContractReaderModel contractReaderModel,
            DataModel.Activities.IActivitiesLoader activitiesLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _contractReaderModel = contractReaderModel;
            _activitiesLoader = activitiesLoader;
        }

        public decimal GetExpectedNettoForPart(Containers.Driver.Driver driver, TimesheetPartModel timesheetPart)
        {
            decimal expectedNetto = 0.0m;

            foreach (var timesheetAmounts in timesheetPart.PartAmounts)
            {
                // Periods with no active contract, or a contract without a netto rate, add
                // nothing.
                Containers.Driver.DriverContract activeContract = _contractReaderModel.FindActiveContract(timesheetAmounts.PeriodStartDate);
                if (activeContract != null)
                {
                    if (activeContract.ContractNettoRate.HasValue)
                    {
                        // calculate as daily rate
                        if (activeContract.NettoType == NettoRateType.DayRate)
                        {
                            DriverDayDetailsModel driverDayDetailsModel = new DriverDayDetailsModel(
                                timesheetAmounts.PeriodStartDate,
                                timesheetAmounts.PeriodEndDate,
                                new List<Containers.Driver.Driver>
                                {
                                    driver
                                },
                                false,
                                _unitOfWorkFactory,
                                _activitiesLoader);

                            // DayRate: the rate is multiplied by the first print row's
                            // DistanceSummary for this driver and period, or by 0 if there is no
                            // row.
                            expectedNetto += (Decimal)(driverDayDetailsModel.GetPrintModel(
                                new List<Containers.Driver.Driver>() { driver }).FirstOrDefault()?.DistanceSummary ?? 0) * activeContract.ContractNettoRate.Value;
                        }
                        else if (activeContract.NettoType == NettoRateType.WorkDayRate || activeContract.NettoType == NettoRateType.DayRateSepareted)
                        {
                            // Counts days with real work time and pays each at the day rate chosen
                            // by GetDayRate.
                            expectedNetto += GetNettoRateForDayRate(activeContract, timesheetPart, timesheetAmounts.PeriodStartDate, timesheetAmounts.PeriodEndDate);
                        }
                        // calculate as daily rate indexed by calendar
                        else if (activeContract.NettoType == NettoRateType.DayRateFromCalendar)
                        {
                            // Counts calendar days that have driving or work activity and pays
                            // each at the contract rate.
                            expectedNetto += GetNettoRateForDayRateFromCalendar(activeContract, timesheetPart, timesheetAmounts.PeriodStartDate, timesheetAmounts.PeriodEndDate);
                        }
                        // calculate as monthly rate
                        else
                        {
                            // Any other netto type is a monthly rate, prorated by
                            // TimesheetMonthPaymentRate from month and period working days and the
                            // contract's settlement setting.
                            TimesheetMonthPaymentRate monthPaymentRateTuple = new TimesheetMonthPaymentRate(
                                    activeContract.ContractNettoRate.Value,
                                    timesheetAmounts.PeriodRate.MonthWorkingDays,
                                    timesheetAmounts.PeriodRate.PeriodWorkingDays,
                                    activeContract.Settlement);

                            expectedNetto += monthPaymentRateTuple.PeriodRate;
                        }
                    }
                }
            }
            return expectedNetto;
        }

        /// <summary>
        /// Adds one day rate per day, both ends inclusive, whose work time is above zero and above
        /// the additional-time child value. Example: work 8h, additional 2h counts; work 2h,
        /// additional 2h does not.
        /// </summary>
        private decimal GetNettoRateForDayRate(
            Containers.Driver.DriverContract activeContract,
            TimesheetPartModel timesheetPart,
            DateTime periodStartDate,
            DateTime periodEndDate)
        {
            decimal result = 0.0m;

            WorkTimeTimesheetEvent workTimeTimesheetEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            AdditionalTimeToWorkTimeChildEvent additionalTimeToWorkTimeChildEvent = timesheetPart.GetEvent<AdditionalTimeToWorkTimeChildEvent>();

            for (DateTime day = periodStartDate; day <= periodEndDate; day = day.AddDays(1))
            {
                if (workTimeTimesheetEvent.TimesheetDateToValue[day].CellValue.Value > TimeSpan.Zero &&
                    workTimeTimesheetEvent.TimesheetDateToValue[day].CellValue.Value > additionalTimeToWorkTimeChildEvent.TimesheetDateToValue[day].CellValue.Value)
                {
                    result += GetDayRate(day, activeContract, timesheetPart);
                }
            }

            return result;
        }

        private decimal GetNettoRateForDayRateFromCalendar(
            Containers.Driver.DriverContract activeContract,
            TimesheetPartModel timesheetPart,
            DateTime periodStartDate,
            DateTime periodEndDate)
        {
            decimal result = 0.0m;

            // Loads the driver's activities up to the last moment of the end day so that the final
            // day is fully covered.
            List<Containers.DriverActivity.DriverActivity> activities = _activitiesLoader.LoadActivities(
                timesheetPart.Timesheet.Driver, 
                periodStartDate, 
                periodEndDate.ToDayLastTime(), 
                true);
            for (DateTime day = periodStartDate; day <= periodEndDate; day = day.AddDays(1))
            {
                // finding driving or work activity of day
                if(activities.Any(
                    x => 
                    x.StartTime.ConvertToLocalTime() < day.AddDays(1) &&
                    x.EndTime.ConvertToLocalTime() >= day &&
                    (x.Type == Containers.DriverActivity.DriverActivity.ActivityTypes.Driving ||
                    x.Type == Containers.DriverActivity.DriverActivity.ActivityTypes.Work)))
                {
                    result += GetDayRate(day, activeContract, timesheetPart);
                }
            }

            return result;
        }

        /// <summary>
        /// Picks the rate for one day; a missing rate gives 0.
        /// </summary>
        private decimal GetDayRate(DateTime day, Containers.Driver.DriverContract activeContract, TimesheetPartModel timesheetPart)
        {
            // These two types always pay the flat contract rate.
            if (activeContract.NettoType == NettoRateType.WorkDayRate
                || activeContract.NettoType == NettoRateType.DayRateFromCalendar)
            {
                return activeContract.ContractNettoRate ?? 0.0m;
            }

            // Otherwise a day with a value in any foreign-country item pays the additional rate,
            // and all other days pay the contract rate.
            foreach (var item in timesheetPart
                .GetEvent<ForeignCountryContainerTimesheetEvent>()
                .Items)
            {
                if (!item.IsEmptyValueForDay(day))
                {
                    return activeContract.AdditionalNettoRate ?? 0.0m;
                }
            }

            return activeContract.ContractNettoRate ?? 0.0m;
        }
    }

    /// <summary>
    /// Compares lump-sum hours with calculated hours; a null LumpSumHours means no lump sum.
    /// </summary>
    public class LumpSumHoursRecord
    {
        public TimeSpan? LumpSumHours { get; set; }
        public TimeSpan CalculatedHours { get; set; }
        /// <summary>
        /// Null without a lump sum, else the calculated hours above it, never negative. Example:
        /// 170h calculated against 160h gives 10h; 150h gives 0.
        /// </summary>
        public TimeSpan? DifferenceHours => LumpSumHours == null ? (TimeSpan?) null : ((CalculatedHours - LumpSumHours.Value) < TimeSpan.Zero ? TimeSpan.Zero : CalculatedHours - LumpSumHours.Value);

        /// <summary>
        /// Lifted nullable addition gives null if either side is null; the two checks below then
        /// keep the non-null side, so only two nulls stay null. Example: 40h plus null gives 40h.
        /// </summary>
        public static LumpSumHoursRecord operator +(LumpSumHoursRecord record1, LumpSumHoursRecord record2) {
            LumpSumHoursRecord record = new LumpSumHoursRecord() {
                LumpSumHours = record1.LumpSumHours + record2.LumpSumHours,
                CalculatedHours = record1.CalculatedHours + record2.CalculatedHours
            };
            if (record1.LumpSumHours != null && record2.LumpSumHours == null) {
                record.LumpSumHours = record1.LumpSumHours.Value;
            }

            if (record1.LumpSumHours == null && record2.LumpSumHours != null) {
                record.LumpSumHours = record2.LumpSumHours.Value;

            }

            return record;
        }
    }

    /// <summary>
    /// Compares a lump-sum amount with a calculated amount; a null LumpSumAmount means no lump sum.
    /// </summary>
    public class LmpSumSettlementRecord
    {
        public decimal? LumpSumAmount { get; set; }
        public decimal CalculatedAmount { get; set; }
        /// <summary>
        /// Signed calculated minus lump sum, or null with no lump sum; the NotNull form treats a
        /// missing lump sum as 0.
        /// </summary>
        public decimal? CalculatedDifferenceAmount => LumpSumAmount == null ? (decimal?) null : CalculatedAmount - (LumpSumAmount ?? 0.0m);
        public decimal CalculatedDifferenceAmountNotNull => CalculatedAmount - (LumpSumAmount ?? 0.0m);
        /// <summary>
        /// Same difference clamped at zero, so only the part still owed above the lump sum shows.
        /// Example: 1100 calculated against 1000 gives 100; 900 gives 0.
        /// </summary>
        public decimal? DifferenceAmount => LumpSumAmount == null ? (decimal?)null : GetPositiveValue(CalculatedAmount - (LumpSumAmount ?? 0.0m));
        public decimal DifferenceAmountNotNull => GetPositiveValue(CalculatedAmount - (LumpSumAmount ?? 0.0m));

        /// <summary>
        /// The opposite side: the negative difference when the lump sum is more than the calculated
        /// amount, else 0. Example: 900 against 1000 gives -100.
        /// </summary>
        public decimal? OverpaidLumpSum {
            get {
                if (LumpSumAmount == null)
                    return null;
                decimal val = CalculatedAmount -
                              (LumpSumAmount ?? 0.0m);
                return val > 0.0m ? 0.0m : val;
            }
        }

        /// <summary>
        /// Turns negative values into zero and returns other values unchanged.
        /// </summary>
        private decimal GetPositiveValue(decimal value) {
            if (value < 0.0m) return 0.0m;
            return value;
        }
    }






}
