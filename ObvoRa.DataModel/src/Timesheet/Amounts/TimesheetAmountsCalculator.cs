/*
 * Builds the pay amounts for each month part of one driver's timesheet by splitting every month
 * into periods at contract, annex and contract-end boundaries. Each period is given its rates,
 * minimal amounts, lump sums, bonus, reward and EU work components, and then the planned-schedule
 * day cells are fed through day-rate calculators and a separate overtime pass. CalculateAmounts
 * runs this twice around the leave and sick-leave calculation, then refreshes reward-dependent
 * components and the leave totals, and passes the result to the net amounts calculator. Trip
 * invoice costs are loaded once into an instance field and read later when the additional amounts
 * are added. All contract lookups go through a reader bound to the driver given to the
 * constructor.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Calculators;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.License;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Configuration;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Violation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// One instance is built per driver, because the contract reader is created in the constructor.
    /// It also keeps the loaded invoice costs between calls, so each CalculateAmounts call
    /// overwrites the state left by the previous one.
    /// </summary>
    public class TimesheetAmountsCalculator : ITimesheetAmountsCalculator
    {
        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Not used for any calculation here. It is only passed on to the foreign-country work
        /// calculator and the net amounts calculator.
        /// </summary>
        private readonly IViolationRetriever violationRetriever;
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly ICountriesDictionary _countriesDictionary;
        private readonly IQuarterExchangeRateModel _quarterExchangeRateModel;
        /// <summary>
        /// Supplies the configured monthly and hourly minimal rates by date. These are used both
        /// for contracts marked as minimal-rate and for the minimal amount fields of every period.
        /// </summary>
        private readonly MinimalPolishRateConfigurationModel _minimalRateConfiguration;
        private readonly TimesheetDriverConfigurationModel _timesheetConfiguration;
        private readonly ILicenseVerifierService _licenseVerifierService;
        /// <summary>
        /// Only forwarded to the net amounts calculator at the end of CalculateAmounts.
        /// </summary>
        private readonly bool _isAmountOptimalizationEnabled;
        /// <summary>
        /// Read once from configuration at construction, so a later change in configuration is not
        /// seen by an existing instance. When false, the leave calculation strips the automatic
        /// merged leave additions, and RefreshLeavesAmounts does nothing.
        /// </summary>
        private readonly bool _calculateLeavesAndSickLeavesValue;

        /// <summary>
        /// Null when no timesheet part is prepared. Otherwise it holds every invoice cost of the
        /// driver across the prepared months. AddAdditionalAmountsForPart treats null as zero
        /// costs.
        /// </summary>
        private List<TripInvoices> _loadedCostsForTimesheet;

        public TimesheetAmountsCalculator(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory, IViolationRetriever violationRetriever,
            IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader, ICountriesDictionary countriesDictionary, IQuarterExchangeRateModel quarterExchangeRateModel,
            ILicenseVerifierService licenseVerifierService, Driver driver, bool isAmountOptimalizationEnabled)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            this.violationRetriever = violationRetriever;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;
            _countriesDictionary = countriesDictionary;
            _quarterExchangeRateModel = quarterExchangeRateModel;
            _licenseVerifierService = licenseVerifierService;

            _modelCreator = modelCreator;

            // Contract lookups for every period and cell use this reader. The timesheet passed to
            // CalculateAmounts is therefore expected to belong to the same driver.
            _contractReader = modelCreator.Create<DriverContractReaderModel, Driver>(driver);

            _minimalRateConfiguration = new MinimalPolishRateConfigurationModel(_unitOfWorkFactory);
            _timesheetConfiguration = modelCreator.Create<TimesheetDriverConfigurationModel>();

            // The leaves-and-sick-leaves switch is fixed here for the lifetime of the instance.
            _calculateLeavesAndSickLeavesValue = _modelCreator.Create<CalculateLeavesAndSickLeavesConfiguration, ConfigurationName>().Value;
            _isAmountOptimalizationEnabled = isAmountOptimalizationEnabled;
        }

        public void CalculateAmounts(TimesheetModel timesheet, TimesheetConfiguration configuration,
            IMonthPayrollModel monthPayrollModel, List<DriverActivity> activitiesInPeriod, List<TimesheetPartModel> calculatedParts)
        {
            // Must run first, because AddAdditionalAmountsForPart reads the cached invoice costs
            // during both calculation passes.
            InitInvoices(timesheet);

            // The first pass builds the periods and base amounts that the leave calculators work
            // from.
            CalculateAmountsForTimesheet(timesheet, configuration, activitiesInPeriod);
            
            // The leave calculators receive this instance as a collaborator. The returned
            // dictionary is keyed by each part's first month day and holds the newly calculated
            // leave and sick-leave additions.
            Dictionary<DateTime, List<TimesheetAdditionForLeaveComponent>> newLeaves = CalculateLeaves(timesheet, _timesheetConfiguration, calculatedParts, _contractReader, activitiesInPeriod);

            // The second pass clears and rebuilds every period. Any addition-for-leave components
            // present on the amounts at this point are snapshotted and copied into the rebuilt
            // periods by AddAdditionForLeavesForPart.
            CalculateAmountsForTimesheet(timesheet, configuration, activitiesInPeriod); 

            // Runs after both passes, so the EU work, rate reload and lump-sum clearing act on the
            // final period list.
            RefreshRewardDependingComponents(timesheet, _timesheetConfiguration.Configuration);

            // Folds the leave additions into the part-level gross and net leave totals before the
            // net amounts are computed.
            RefreshLeavesAmounts(timesheet, _timesheetConfiguration, newLeaves);

            // A new net calculator is created for each call and runs last, so it sees the fully
            // rebuilt amounts and the refreshed leave totals.
            TimesheetNettoAmountsCalculator calculator = new TimesheetNettoAmountsCalculator(_licenseVerifierService, _unitOfWorkFactory,
                _modelCreator, _activitiesLoader, _driverPlacesLoader, violationRetriever, _isAmountOptimalizationEnabled);
            calculator.Calculate(timesheet, calculatedParts, _timesheetConfiguration, monthPayrollModel);
        }

        private void InitInvoices(TimesheetModel timesheet)
        {
            // With no prepared part there is no range to load, and the cache is reset so costs
            // from an earlier call are not reused.
            if (!timesheet.TimesheetParts.Any(x => x.IsPrepared))
            {
                _loadedCostsForTimesheet = null;
                return;
            }

            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                TripInvoicesStorage invoicesStorage = new TripInvoicesStorage(connection);
                // The range runs from the first prepared month's first day to the last prepared
                // month's last day including its hours. For example, with January and March
                // prepared, the range covers January through the end of March, so February
                // invoices are loaded too. They are later split by each period's own dates.
                _loadedCostsForTimesheet =
                    invoicesStorage.LoadAllCostsForDriverInRange(timesheet.Driver.DriverId.Value,
                        timesheet.TimesheetParts.First(x => x.IsPrepared).MonthFirstDay,
                        timesheet.TimesheetParts.Last(x => x.IsPrepared).MonthFirstDay.ToMonthLastDayWithHours()).ToList();
            }
        }

        private void RefreshRewardDependingComponents(TimesheetModel timesheet,
            TimesheetConfiguration configuration)
        {
            // A single lump-sum model is reused for all parts. InitModelForTimesheet
            // re-initialises it for each part before the three part methods use it.
            LumpSumSettlementModel lumpSumModel = new LumpSumSettlementModel(_unitOfWorkFactory, _modelCreator, null);

            IEnumerable<TimesheetPartModel> partsToRefresh = GetPartsToCalculate(timesheet, configuration);

            foreach (TimesheetPartModel timesheetPart in partsToRefresh)
            {
                // Must come before the three calls below, which read the lump-sum model prepared
                // for this specific part.
                lumpSumModel.InitModelForTimesheet(timesheet.Driver, timesheetPart, configuration.ShowAmountsCoveredByLumpsum);
                timesheetPart.RefreshEuWorkToPayAmountComponent(timesheet.Driver, lumpSumModel, configuration);
                timesheetPart.ReloadRates(timesheet.Driver, lumpSumModel, configuration);
                timesheetPart.ClearLumpSumSettlement(timesheet.Driver, lumpSumModel, configuration);
            }
        }

        /// <summary>
        /// Also public and called twice by CalculateAmounts. It first rebuilds each selected part's
        /// periods. Then it applies fixes across the whole timesheet: the sick-leave fix, the
        /// timesheet-wide additional amounts, foreign-country work and the minimal amount. Those
        /// fixes iterate over all parts, not only the selected ones.
        /// </summary>
        public void CalculateAmountsForTimesheet(TimesheetModel timesheet, TimesheetConfiguration configuration, List<DriverActivity> activitiesInPeriod)
        {
            IEnumerable<TimesheetPartModel> partsToCalculate = GetPartsToCalculate(timesheet, configuration);

            foreach (TimesheetPartModel timesheetPart in partsToCalculate)
            {
                // Snapshots the existing leave additions by period start and day type before the
                // Clear below destroys them. ToDictionary throws if two amounts share a period
                // start, or if one amount holds two additions of the same day type.
                Dictionary<DateTime, Dictionary<DriverDayType, TimesheetAdditionForLeaveComponent>> leavesFromPreviousCalculation =
                    timesheetPart.PartAmounts.ToDictionary(x => x.PeriodStartDate, y => y.AdditionForLeaves.ToDictionary(z => z.DayType, i => i));
                timesheetPart.PartAmounts.Clear();
                // Cells are sorted by date so the day-rate calculators see the days in calendar
                // order, whatever the order of the underlying value collection.
                List<ITimesheetCell<TimeSpan>> allTimesheetWorkDays = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue
                    .Values.OrderBy(x => x.DaySettings.DayDate).ToList();

                // Periods must exist before the cell passes, because GetAmountsForActiveContract
                // uses First and throws when no period has the expected start date.
                InitAmountsForTimesheetPart(timesheetPart, configuration);

                foreach (ITimesheetCell<TimeSpan> currentCell in allTimesheetWorkDays)
                {
                    AddAmountsForCell(timesheetPart, currentCell, configuration);
                }

                // Bonus and reward components are created after the base day amounts and before
                // the overtime pass.
                PrepareBonus(timesheetPart);

                // Overtime is a second, separate pass over the same sorted cells, so every base
                // amount is already in place when overtime is calculated.
                foreach (ITimesheetCell<TimeSpan> currentCell in allTimesheetWorkDays)
                {
                    AddAmountsForCellForOvertime(timesheetPart, currentCell, configuration);
                }

                // Runs after the overtime pass so the over-plan durations are final when they are
                // tested.
                RemoveEmptyWorkOverPlan(timesheetPart);

                // Uses the snapshot taken before Clear to restore the previously calculated leave
                // components onto the rebuilt periods.
                AddAdditionForLeavesForPart(timesheetPart, leavesFromPreviousCalculation);
                AddAdditionalAmountsForPart(timesheetPart);
            }
            // Runs after every selected part is rebuilt and looks at all parts of the timesheet.
            FixSickLeaveAmount(timesheet);
            CalculateAdditionalAmountsForTimesheet(timesheet, configuration);

            CalculateForeignCountryWorkAmounts(timesheet, activitiesInPeriod);

            // Last step, run over every part so each period's minimal rate is refreshed after all
            // other components exist.
            ForceMinimalAmount(timesheet);
        }

        private Dictionary<DateTime, List<TimesheetAdditionForLeaveComponent>> CalculateLeaves(TimesheetModel timesheet, ITimesheetDriverConfigurationModel timesheetConfigurationModel, List<TimesheetPartModel> calculatedParts, IDriverContractReaderModel contractReader, List<DriverActivity> activitiesInPeriod)
        {
            Dictionary<DateTime, List<TimesheetAdditionForLeaveComponent>> results = new Dictionary<DateTime, List<TimesheetAdditionForLeaveComponent>>();

            // Without the bonus-mode licence feature, nothing is calculated and an empty
            // dictionary is returned, so RefreshLeavesAmounts finds no new leaves for any month.
            if (!_licenseVerifierService.CheckLicense(ProductFeature.TimesheetBonusMode))
            {
                return results;
            }

            if (!_calculateLeavesAndSickLeavesValue)
            {
                // Remove only if it's disabled.
                foreach (TimesheetPartModel timesheetPart in GetPartsToCalculate(timesheet, timesheetConfigurationModel.Configuration))
                {
                    // Remove only if user had not entered any value. Otherwise we have user modified values.
                    // And we will not loose them.
                    foreach (TimesheetAmounts amount in timesheetPart.PartAmounts)
                    {
                        // The test is on the part's gross amount but is repeated for every period.
                        // When the user has entered a leave or sick amount, the merged component
                        // on all periods of that part is kept.
                        if (timesheetPart.LeaveGrossAmount == null)
                        {
                            amount.AdditionForLeaves.RemoveAdditionForLeave(DriverDayType.MergedU);
                        }
                        if (timesheetPart.SickLeaveGrossAmount == null)
                        {
                            amount.AdditionForLeaves.RemoveAdditionForLeave(DriverDayType.MergedC);
                        }
                    }
                }
                return results;
            }

            // Stays empty when the selected parts contain no leave or sick day, which skips the
            // database load of earlier timesheets.
            List<TimesheetPartModel> previousParts = new List<TimesheetPartModel>();
            
            if (GetPartsToCalculate(timesheet, timesheetConfigurationModel.Configuration).SelectMany(x => x.TimesheetPartDays)
                .Any(x => x.DayType.IsLeaveDayType() || x.DayType.IsSickDayType()))
            {
                previousParts = LoadPreviousTimesheets(timesheet.Driver, timesheet, calculatedParts);
            }

            TimesheetLeavesConfiguration leavesConfiguration = new TimesheetLeavesConfiguration(_unitOfWorkFactory);

            foreach (TimesheetPartModel timesheetPart in GetPartsToCalculate(timesheet, timesheetConfigurationModel.Configuration))
            {
                // New calculators are built for each part and share one leaves configuration. The
                // leave calculator is given this instance.
                TimesheetAmountsLeavesCalculator leavesCalculator = new TimesheetAmountsLeavesCalculator(_modelCreator, contractReader,
                    _unitOfWorkFactory, this, leavesConfiguration);
                TimesheetAmountsSickLeavesCalculator sickLeavesCalculator = new TimesheetAmountsSickLeavesCalculator(_unitOfWorkFactory, _modelCreator, leavesConfiguration);

                List<TimesheetAdditionForLeaveComponent> leaves = leavesCalculator.Calculate(timesheetPart, previousParts, timesheetConfigurationModel, activitiesInPeriod);
                List<TimesheetAdditionForLeaveComponent> sickLeaves = sickLeavesCalculator.Calculate(timesheet.Driver, timesheetPart, previousParts,
                    timesheetConfigurationModel.Configuration);

                // Leave and sick results for a month are stored together in one list. A later part
                // with the same first month day would replace the earlier entry.
                results[timesheetPart.MonthFirstDay] = new List<TimesheetAdditionForLeaveComponent>();
                results[timesheetPart.MonthFirstDay].AddRange(leaves);
                results[timesheetPart.MonthFirstDay].AddRange(sickLeaves);
            }

            return results;
        }

        /// <summary>
        /// The window runs from twelve months before the first part to one month before the last
        /// part. For example, with parts March to May, it runs from March of the previous year to
        /// April. The timesheet's own earlier months therefore fall inside it and are taken from
        /// the in-memory calculated parts when available.
        /// </summary>
        private List<TimesheetPartModel> LoadPreviousTimesheets(Driver driver, TimesheetModel timesheet, List<TimesheetPartModel> previousCalculatedParts)
        {
            DateTime startDate = timesheet.TimesheetParts.First().MonthFirstDay.AddMonths(-12);
            DateTime endDate = timesheet.TimesheetParts.Last().MonthFirstDay.AddMonths(-1);

            List<TimesheetPartModel> previousParts = new List<TimesheetPartModel>();

            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                TimesheetStorage previousTimesheetsLoader = new TimesheetStorage(connection, _unitOfWorkFactory, _modelCreator, driver);
                foreach (TimesheetPartModel loadedPart in previousTimesheetsLoader.GetTimesheetsForPeriod(startDate, endDate, true).SelectMany(x => x.TimesheetParts).OrderBy(x => x.MonthFirstDay).ToList())
                {
                    // The loaded timesheets can contain months outside the window, so each part is
                    // filtered by its own month.
                    if (loadedPart.MonthFirstDay < startDate || loadedPart.MonthFirstDay > endDate)
                        continue;

                    // A part already calculated in this run replaces the stored one for the same
                    // month, so the leave basis uses fresh amounts.
                    TimesheetPartModel calculatedPart = previousCalculatedParts != null ? previousCalculatedParts.FirstOrDefault(x => x.MonthFirstDay == loadedPart.MonthFirstDay) : null;
                    if (calculatedPart != null)
                    {
                        previousParts.Add(calculatedPart);
                    }
                    else
                    {
                        previousParts.Add(loadedPart);
                    }
                }
            }

            return FilterCivilLawContracts(previousParts);
        }

        /// <summary>
        /// A part is dropped when any one of its periods uses a civil-law or self-employment
        /// contract, so a month with mixed contract types is excluded entirely. A part with no
        /// periods is kept, because Any is false.
        /// </summary>
        private List<TimesheetPartModel> FilterCivilLawContracts(List<TimesheetPartModel> previousParts)
        {
            List<TimesheetPartModel> finalList = new List<TimesheetPartModel>();

            foreach (TimesheetPartModel part in previousParts)
            {
                if (!part.PartAmounts.Any(x => x.Contract.Type.IsCivilLawAgreementOrSelfEmployment()))
                {
                    finalList.Add(part);
                }
            }

            return finalList;
        }

        private void RefreshLeavesAmounts(TimesheetModel timesheet, ITimesheetDriverConfigurationModel timesheetConfigurationModel,
            Dictionary<DateTime, List<TimesheetAdditionForLeaveComponent>> calculatedLeaves)
        {
            // Checked before the licence, so with calculation disabled, any user-entered leave
            // amounts and flags are left untouched.
            if (!_calculateLeavesAndSickLeavesValue)
                return;

            if (!_licenseVerifierService.CheckLicense(ProductFeature.TimesheetBonusMode))
            {
                // Without the licence, every selected part loses its gross and net leave and sick
                // amounts and its user-modified flags.
                foreach (TimesheetPartModel timesheetPart in GetPartsToCalculate(timesheet, timesheetConfigurationModel.Configuration))
                {
                    timesheetPart.SickLeaveGrossAmount = null;
                    timesheetPart.LeaveGrossAmount = null;

                    timesheetPart.SickLeaveNettoAmount = null;
                    timesheetPart.LeaveNettoAmount = null;

                    timesheetPart.IsSickLeaveAmountModifiedByUser = false;
                    timesheetPart.IsLeaveAmountModifiedByUser = false;
                }
                return;
            }

            // A fresh contract reader for the timesheet's driver is used here instead of the one
            // created in the constructor.
            DriverContractReaderModel contractReader = _modelCreator.Create<DriverContractReaderModel, Driver>(timesheet.Driver);
            NetSalaryForLeavesCalculator nettoCalculator = new NetSalaryForLeavesCalculator(contractReader);

            // When true, only the components already on the amounts are summed. When false, the
            // newly calculated additions are added on top.
            bool autoCalculateLeaves = _modelCreator.Create<AutoCalculateLeavesConfiguration, ConfigurationName>().Value;

            foreach (TimesheetPartModel timesheetPart in GetPartsToCalculate(timesheet, timesheetConfigurationModel.Configuration))
            {
                // Only components of type AdditionForLeaveComponent are picked up here.
                List<TimesheetAdditionForLeaveComponent> tempAdditionalLeaves = GetLeavesFromTimesheetPart(timesheetPart);

                // A month missing from the dictionary gives an empty list, so the additions below
                // add zero.
                List<TimesheetAdditionForLeaveComponent> newCalculatedLeaves = calculatedLeaves.ContainsKey(timesheetPart.MonthFirstDay) ?
                    calculatedLeaves[timesheetPart.MonthFirstDay].Where(x => x.DayType.IsLeaveDayType()).ToList() : new List<TimesheetAdditionForLeaveComponent>();
                List<TimesheetAdditionForLeaveComponent> newCalculatedSickLeaves = calculatedLeaves.ContainsKey(timesheetPart.MonthFirstDay) ?
                    calculatedLeaves[timesheetPart.MonthFirstDay].Where(x => x.DayType.IsSickDayType()).ToList() : new List<TimesheetAdditionForLeaveComponent>();

                // Overwrite only if user had not entered any value. Otherwise we have user modified values.
                // And we will not loose them.
                if (!timesheetPart.IsLeaveAmountModifiedByUser)
                {
                    // Gross is rebuilt from the current components and is not accumulated. For
                    // example, an existing leave component of 300 and a new leave result of 100
                    // gives 400 with auto-calculate off and 300 with it on.
                    timesheetPart.LeaveGrossAmount = tempAdditionalLeaves
                        .Where(x => x.DayType.IsLeaveDayType()).Sum(x => x.Amount);
                    // Net amounts are computed per component for the part's month and summed. This
                    // mirrors the gross sum.
                    timesheetPart.LeaveNettoAmount = tempAdditionalLeaves
                        .Where(x => x.DayType.IsLeaveDayType()).Sum(x => nettoCalculator.Calculate(timesheetPart.MonthFirstDay, x));

                    if (!autoCalculateLeaves)
                    {
                        timesheetPart.LeaveGrossAmount += newCalculatedLeaves.Sum(x => x.Amount);
                        timesheetPart.LeaveNettoAmount += newCalculatedLeaves.Sum(x => nettoCalculator.Calculate(timesheetPart.MonthFirstDay, x));
                    }
                }
                if (!timesheetPart.IsSickLeaveAmountModifiedByUser)
                {
                    // The sick-leave totals follow the same rules as the leave totals, using the
                    // sick day types and their own user-modified flag.
                    timesheetPart.SickLeaveGrossAmount = tempAdditionalLeaves
                        .Where(x => x.DayType.IsSickDayType()).Sum(x => x.Amount);
                    timesheetPart.SickLeaveNettoAmount = tempAdditionalLeaves
                        .Where(x => x.DayType.IsSickDayType()).Sum(x => nettoCalculator.Calculate(timesheetPart.MonthFirstDay, x));

                    if (!autoCalculateLeaves)
                    {
                        timesheetPart.SickLeaveGrossAmount += newCalculatedSickLeaves.Sum(x => x.Amount);
                        timesheetPart.SickLeaveNettoAmount += newCalculatedSickLeaves.Sum(x => nettoCalculator.Calculate(timesheetPart.MonthFirstDay, x));
                    }
                }
            }
        }

        private List<TimesheetAdditionForLeaveComponent> GetLeavesFromTimesheetPart(TimesheetPartModel timesheetPart)
        {
            List<TimesheetAdditionForLeaveComponent> results = new List<TimesheetAdditionForLeaveComponent>();
            // Only the AdditionalAmounts of each period are searched. Components are selected by
            // their component-type tag and then cast to the leave addition type.
            foreach (TimesheetAmountComponentBase component in timesheetPart.PartAmounts.SelectMany(x => x.AdditionalAmounts))
            {
                if (component.AmountComponentType == ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.AdditionForLeaveComponent)
                {
                    results.Add(component as TimesheetAdditionForLeaveComponent);
                }
            }
            return results;
        }

        private void RemoveEmptyWorkOverPlan(TimesheetPartModel timesheetPart)
        {
            foreach (TimesheetAmounts amount in timesheetPart.PartAmounts)
            {
                TimesheetOverPlanAmountComponent component = amount.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOverPlanAmountComponent>();
                if (component == null)
                    continue;

                // Zero or negative over-plan durations are removed after the overtime pass, so
                // only periods with real over-plan time keep the component.
                if (component.Duration <= TimeSpan.Zero)
                {
                    amount.AllAdditionalAmounts.RemoveAmountsForEvent<TimesheetOverPlanAmountComponent>();
                }
            }
        }

        private void CalculateAdditionalAmountsForTimesheet(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            // Works on the whole timesheet, after every selected part has its periods rebuilt.
            TimesheetAdditionalAmountsForTimesheetCalculator timesheetAdditionalAmountsForTimesheetCalculator = new TimesheetAdditionalAmountsForTimesheetCalculator(timesheet, configuration,
                _contractReader, _unitOfWorkFactory);

            timesheetAdditionalAmountsForTimesheetCalculator.Calculate();
        }

        private void CalculateForeignCountryWorkAmounts(TimesheetModel timesheet, List<DriverActivity> activitiesInPeriod)
        {
            // Uses the configuration loaded in the constructor rather than the configuration
            // passed to CalculateAmountsForTimesheet.
            TimesheetForeignCountriesWorkAmountsCalculator calculator = new TimesheetForeignCountriesWorkAmountsCalculator(_unitOfWorkFactory, _modelCreator, _contractReader,
                violationRetriever, _activitiesLoader, _driverPlacesLoader, _countriesDictionary, _quarterExchangeRateModel, _timesheetConfiguration.Configuration);

            calculator.CalculateForTimesheet(timesheet, activitiesInPeriod);
        }

        private void FixSickLeaveAmount(TimesheetModel timesheet)
        {
            // Fixes situation when in 31-days month driver has sick continued to next month, got 30 sick amounts and also got 1 sick leave amount from next month.
            
            foreach (TimesheetPartModel partModel in timesheet.TimesheetParts)
            {
                // Only 31-day months are checked. Shorter months are skipped.
                if (DateTime.DaysInMonth(partModel.MonthFirstDay.Year, partModel.MonthFirstDay.Month) < 31)
                    continue;

                int sickDayAmounts = 0;

                foreach (TimesheetAmounts amounts in partModel.PartAmounts)
                {
                    // Civil-law, self-employment and hourly-settled periods are excluded from the
                    // sick-day count.
                    if (amounts.Contract.Type.IsCivilLawAgreementOrSelfEmployment() || amounts.Contract.Settlement == DataAccess.Entities.DriverContractEntity.SettlementType.Hour)
                        continue;

                    sickDayAmounts += amounts.Deductions.Where(deduction => TimesheetSickLeaveDayRateCalculator.IsSickDayType(deduction.DayType))
                        .Sum(deduction => deduction.Days);
                }

                // The fix applies only when exactly 30 sick days are deducted. For example,
                // deductions of 20 and 10 sick days trigger it, while 31 or 29 do not.
                if (sickDayAmounts != 30)
                    continue;

                // Takes the first value, in the collection's own order, whose day type is a
                // working day. The values are not sorted here.
                ITimesheetCell<TimeSpan> lastWorkingDayCell = partModel.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue.Values.FirstOrDefault(x => x.DaySettings.DayType.IsWorkingDayType());

                // No fix is added when no working-day cell exists or when its planned time is not
                // positive.
                if (lastWorkingDayCell == null || lastWorkingDayCell.CellValue.Value <= TimeSpan.Zero)
                    continue;

                TimesheetAmounts lastWorkingDayAmounts = partModel.GetPartAmountForDate(lastWorkingDayCell.DaySettings.DayDate);

                List<ITimesheetRate> rates = new List<ITimesheetRate>
                {
                    new TimesheetFixedRate(lastWorkingDayAmounts.PeriodHourRate.HourRate, true, 2)
                };
                // The fix pays that day's planned time at the period hour rate. For example, an
                // 8-hour cell gives a component of 8 hours at that rate.
                lastWorkingDayAmounts.SickLeaveFix = new TimesheetAmountSickLeaveFixComponent(rates, DataAccess.Entities.TimesheetAmountCalculationUnitType.Hours, lastWorkingDayCell.CellValue.Value);
            }
        }

        private void AddAdditionalAmountsForPart(TimesheetPartModel timesheetPart)
        {
            // Null when the part has no periods. In that case, manual trip costs and bonuses are
            // not attached.
            TimesheetAmounts partLastAmount = timesheetPart.PartAmounts.LastOrDefault();

            if (!timesheetPart.IsTripCostsModified)
            {
                foreach (TimesheetAmounts amount in timesheetPart.PartAmounts)
                {
                    // Invoices are assigned to a period when their date falls between the period's
                    // start and end, inclusive. A null cache gives zero. For example, invoices of
                    // 100 on the period start and 50 after its end give 100.
                    decimal costsForAmount = _loadedCostsForTimesheet?
                        .Where(x => x.InvoiceDate >= amount.PeriodStartDate && x.InvoiceDate <= amount.PeriodEndDate)
                        .Sum(x => x.AmountPLN) ?? 0.0M;

                    if (costsForAmount > 0.0M)
                    {
                        amount.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() =>
                            new TimesheetTripCostsAmountComponent(costsForAmount));
                    }
                }
            }
            else
            {
                // Manually entered trip costs are put only on the last period of the part. They
                // are not split across periods.
                if (timesheetPart.TripCosts > 0.0M)
                {
                    partLastAmount?.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() =>
                        new TimesheetTripCostsAmountComponent(timesheetPart.TripCosts));
                }
            }

            if (partLastAmount == null || timesheetPart.AdditionalBounses == null || !timesheetPart.AdditionalBounses.Any())
                return;

            // Bonuses with zero or negative quantity are skipped. All remaining bonuses go on the
            // last period.
            foreach (TimesheetAdditionalBonus bonus in timesheetPart.AdditionalBounses.Where(x => x.Quantity > 0))
            {
                partLastAmount.AdditionalBonuses.GetOrCreateAdditionalBonus(bonus);
            }
        }

        private void AddAdditionForLeavesForPart(TimesheetPartModel timesheetPart,
            Dictionary<DateTime, Dictionary<DriverDayType, TimesheetAdditionForLeaveComponent>> previousAdditionForLeaves)
        {
            // The user-entered gross leave is placed as a merged leave addition on the first
            // period. This needs the part to have at least one period, because First throws
            // otherwise.
            if (timesheetPart.IsLeaveAmountModifiedByUser)
            {
                if (timesheetPart.LeaveGrossAmount.HasValue)
                {
                    timesheetPart.PartAmounts.First().AdditionForLeaves.GetOrCreateAdditionForLeave(new TimesheetAdditionForLeave()
                    {
                        DayType = DriverDayType.MergedU,
                        Amount = timesheetPart.LeaveGrossAmount.Value
                    });
                }
            }

            if (timesheetPart.IsSickLeaveAmountModifiedByUser)
            {
                if (timesheetPart.SickLeaveGrossAmount.HasValue)
                {
                    timesheetPart.PartAmounts.First().AdditionForLeaves.GetOrCreateAdditionForLeave(new TimesheetAdditionForLeave()
                    {
                        DayType = DriverDayType.MergedC,
                        Amount = timesheetPart.SickLeaveGrossAmount.Value
                    });
                }
            }

            foreach (TimesheetAmounts amount in timesheetPart.PartAmounts)
            {
                // Day types covered by a user-entered amount are skipped, so they are not
                // recreated per deduction.
                foreach (TimesheetAmountsDeduction deduction in amount.DeductionsForAbsenceDays)
                {
                    if (timesheetPart.IsLeaveAmountModifiedByUser && deduction.DayType.IsLeaveDayType())
                        continue;
                    if (timesheetPart.IsSickLeaveAmountModifiedByUser && deduction.DayType.IsSickDayType())
                        continue;

                    // Matching is by period start and day type. If the period boundaries change
                    // between calculations, no match is found and a zero-amount addition is
                    // created instead.
                    TimesheetAdditionForLeaveComponent preCalculatedAdditionForLeave = previousAdditionForLeaves.ContainsKey(amount.PeriodStartDate) ?
                        (previousAdditionForLeaves[amount.PeriodStartDate].ContainsKey(deduction.DayType) ? previousAdditionForLeaves[amount.PeriodStartDate][deduction.DayType] : null) : null;

                    if (preCalculatedAdditionForLeave == null)
                    {
                        amount.AdditionForLeaves.GetOrCreateAdditionForLeave(new TimesheetAdditionForLeave()
                        {
                            DayType = deduction.DayType,
                            Amount = 0.0M
                        });
                    }
                    else
                    {
                        // The old component is removed and a clone of the snapshot is added, so
                        // the rebuilt period gets its own instance and not the object from the
                        // cleared period.
                        amount.AdditionForLeaves.RemoveAdditionForLeave(deduction.DayType);
                        amount.AdditionForLeaves.AddAdditionForLeave((TimesheetAdditionForLeaveComponent)preCalculatedAdditionForLeave.Clone());
                    }
                }
                // A zero-duration U addition from the previous calculation has no U deduction to
                // recreate it through the loop above. It is copied back unless a U or merged U
                // addition already exists.
                if (previousAdditionForLeaves.ContainsKey(amount.PeriodStartDate) && previousAdditionForLeaves[amount.PeriodStartDate].ContainsKey(DriverDayType.U) && previousAdditionForLeaves[amount.PeriodStartDate][DriverDayType.U].Duration == TimeSpan.Zero)
                {
                    if (!amount.AdditionForLeaves.ContainsAdditionForDayType(DriverDayType.U) && !amount.AdditionForLeaves.ContainsAdditionForDayType(DriverDayType.MergedU))
                    {
                        amount.AdditionForLeaves.AddAdditionForLeave((TimesheetAdditionForLeaveComponent)previousAdditionForLeaves[amount.PeriodStartDate][DriverDayType.U].Clone());
                    }
                }
            }
        }

        private void ForceMinimalAmount(TimesheetModel timesheet)
        {
            // Covers all parts, not only those chosen by GetPartsToCalculate.
            foreach (TimesheetPartModel timesheetPart in timesheet.TimesheetParts)
            {
                foreach (TimesheetAmounts amount in timesheetPart.PartAmounts)
                {
                    amount.RefreshMinimalRate();
                }
            }
        }

        private void InitAmountsForTimesheetPart(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            DateTime currentDay = timesheetPart.MonthFirstDay;

            // Walks the month day by day, but jumps to the day after each period's end. For
            // example, an annex starting on the 16th gives a period ending on the 15th, and the
            // next iteration starts on the 16th.
            while (currentDay <= timesheetPart.MonthFirstDay.ToMonthLastDay())
            {
                DriverContract activeContract = _contractReader.FindActiveContract(currentDay);

                // Days without an active contract get no period and are stepped over one at a
                // time.
                if (activeContract == null)
                {
                    currentDay = currentDay.AddDays(1);
                    continue;
                }

                TimesheetAmounts amounts = GetOrCreateAmountsForActiveContract(timesheetPart, activeContract, configuration);

                // The get-or-create call already appends new periods, so this check only adds a
                // period when the last listed one ends before it starts. This avoids listing the
                // same period twice.
                if (!timesheetPart.PartAmounts.Any() || timesheetPart.PartAmounts.Last().PeriodEndDate < amounts.PeriodStartDate)
                {
                    timesheetPart.PartAmounts.Add(amounts);
                }

                currentDay = amounts.PeriodEndDate.AddDays(1);
            }
        }

        private void AddAmountsForCell(TimesheetPartModel timesheetPart, ITimesheetCell<TimeSpan> currentCell, TimesheetConfiguration configuration)
        {
            DriverContract activeContract = _contractReader.FindActiveContract(currentCell.DaySettings.DayDate);

            if (activeContract == null)
                return;

            // Relies on a period that starts at the later of the month start and the contract
            // start. InitAmountsForTimesheetPart must have created that period.
            TimesheetAmounts amounts = GetAmountsForActiveContract(timesheetPart, activeContract);

            // The calculator is chosen by the cell's day type, and it adds that day's amounts to
            // the period.
            ITimesheetDayRateCalculator rateCalculator = TimesheetDayRateCalculatorsFactory.GetCalculator(currentCell.DaySettings.DayType,
                timesheetPart, configuration, _contractReader);

            rateCalculator.Calculate(amounts, currentCell);
        }

        private void AddAmountsForCellForOvertime(TimesheetPartModel timesheetPart, ITimesheetCell<TimeSpan> currentCell, TimesheetConfiguration configuration)
        {
            DriverContract activeContract = _contractReader.FindActiveContract(currentCell.DaySettings.DayDate);

            if (activeContract == null)
                return;

            TimesheetAmounts amounts = GetAmountsForActiveContract(timesheetPart, activeContract);

            // A new overtime calculator is built for each cell. It is used regardless of the day
            // type.
            TimesheetOvertimeDayRateCalculator calculator = new TimesheetOvertimeDayRateCalculator(timesheetPart, configuration, _contractReader);
            calculator.Calculate(amounts, currentCell);
        }

        private TimesheetAmounts GetAmountsForActiveContract(TimesheetPartModel timesheetPart, DriverContract activeContract)
        {
            // The period key is the later of the month start and the contract start. For example,
            // a contract from the 10th gives the 10th, and a contract begun before the month gives
            // the first day.
            DateTime periodStartDate = timesheetPart.MonthFirstDay > activeContract.StartDate ? timesheetPart.MonthFirstDay : activeContract.StartDate;

            return timesheetPart.PartAmounts.First(x => x.PeriodStartDate == periodStartDate);
        }

        private TimesheetAmounts GetOrCreateAmountsForActiveContract(TimesheetPartModel timesheetPart, DriverContract activeContract, TimesheetConfiguration configuration)
        {
            DateTime periodStartDate = timesheetPart.MonthFirstDay > activeContract.StartDate ? timesheetPart.MonthFirstDay : activeContract.StartDate;

            // The last period is reused when it already starts on the computed date, so
            // consecutive days of one contract share a period.
            if (timesheetPart.PartAmounts.Count > 0 && timesheetPart.PartAmounts.Last().PeriodStartDate == periodStartDate)
            {
                return timesheetPart.PartAmounts.Last();
            }

            // A start date that is not after the last period's start is moved to the day after
            // that start. For example, a last period starting on the 5th and a computed 1st give
            // the 6th.
            if (timesheetPart.PartAmounts.Count > 0 && periodStartDate <= timesheetPart.PartAmounts.Last().PeriodStartDate)
                periodStartDate = timesheetPart.PartAmounts.Last().PeriodStartDate.AddDays(1);

            DateTime monthLastDayDay = new DateTime(timesheetPart.MonthFirstDay.Year, timesheetPart.MonthFirstDay.Month, DateTime.DaysInMonth(timesheetPart.MonthFirstDay.Year, timesheetPart.MonthFirstDay.Month));

            DateTime periodEndDate = GetPeriodEndDate(activeContract, periodStartDate, monthLastDayDay);

            TimesheetWorkingHours workingHoursCalculator = new TimesheetWorkingHours(_contractReader, _unitOfWorkFactory, _timesheetConfiguration.Configuration);

            // The working-day counts for the month and for the period are clamped to zero below,
            // so negative results never reach the rate objects.
            int monthWorkingDays = workingHoursCalculator.GetWorkingDays(timesheetPart.MonthFirstDay, monthLastDayDay, timesheetPart.TimesheetPartDays);
            int periodWorkingDays = workingHoursCalculator.GetWorkingDays(periodStartDate, periodEndDate, timesheetPart.TimesheetPartDays);

            if (monthWorkingDays < 0)
                monthWorkingDays = 0;
            if (periodWorkingDays < 0)
                periodWorkingDays = 0;

            // These are the contract working hours for the period, excluding days whose type
            // reduces the schedule within the period.
            TimeSpan periodHours = workingHoursCalculator.GetWorkingHours(periodStartDate, periodEndDate, new HashSet<DateTime>(timesheetPart.TimesheetPartDays.Where(x => x.DayType.IsFreeDayReducingScheduleDayType() && x.DayDate >= periodStartDate && x.DayDate <= periodEndDate).Select(x => x.DayDate)));

            // Civil-law and self-employment contracts sum the actual schedule. Other contracts sum
            // the planned schedule.
            TimeSpan workingHours = GetPeriodPlannedWorkingHours(activeContract, periodStartDate, periodEndDate, timesheetPart);

            // Counts only the planned hours of days with type P.
            TimeSpan periodWorkingDaysFromWd = GetPeriodHoursFromWorkingDays(periodStartDate, periodEndDate, timesheetPart);
            // Sums the planned schedule and the civil actual schedule for each day that is not
            // unpaid leave or unpaid sickness.
            TimeSpan workingHoursFromActualSchedule = GetWorkingHoursFromPlannedSchedule(periodStartDate, periodEndDate, timesheetPart);

            // The period start and end are both inclusive. The contract is stored as a snapshot,
            // and the period is marked as the contract's end part when it ends exactly on the main
            // contract end date.
            TimesheetAmounts periodAmounts = new TimesheetAmounts(periodStartDate, periodEndDate)
            {
                PeriodWorkingHoursFromContract = periodHours,
                PlannedPeriodHoursFromWorkingDays = periodWorkingDaysFromWd,
                Contract = activeContract.CreateSnapshot(),
                DriverWorkYears = GetWorkYears(timesheetPart),
                IsEndContractPart = periodEndDate == activeContract.MainContractEndDate
            };

            SetMinimalAmount(periodAmounts, monthWorkingDays, periodWorkingDays, workingHours, workingHoursFromActualSchedule,
                GetSickDaysInPeriod(periodStartDate, periodEndDate, timesheetPart.TimesheetPartDays));

            if (activeContract.Settlement == DataAccess.Entities.DriverContractEntity.SettlementType.Hour)
            {
                periodAmounts.PeriodRate = new TimesheetMonthPaymentRate(0.0M, monthWorkingDays, periodWorkingDays, activeContract.Settlement);

                // For a minimal-rate civil-law or self-employment contract, the configured minimal
                // hour rate for the period start is used, rounded to two places away from zero. It
                // falls back to the contract rate when there is no configured value for that date.
                decimal hourRate = activeContract.IsMinimalContractRate && activeContract.Type.IsCivilLawAgreementOrSelfEmployment() ?
                    Math.Round(_minimalRateConfiguration.GetMinimalPolishHourRateConfiguration().TryGetValueForDate(periodStartDate)?.RateValue ?? activeContract.ContractRate, 2, MidpointRounding.AwayFromZero) :
                    activeContract.ContractRate;

                periodAmounts.PeriodHourRate = new TimesheetHourRate(hourRate, workingHours, activeContract.Settlement);
                periodAmounts.MonthWorkingDaysHourRate = new TimesheetHourRate(hourRate, workingHours, activeContract.Settlement);
            }
            else
            {
                // For a minimal-rate employment contract, the monthly minimal is scaled by the
                // work-time fraction and rounded. For example, 4000 at half time gives 2000.00.
                // When there is no configured value, the null product falls back to the contract
                // rate.
                decimal periodRate = activeContract.IsMinimalContractRate && !activeContract.Type.IsCivilLawAgreementOrSelfEmployment() ?
                    Math.Round(_minimalRateConfiguration.GetMinimalPolishRateConfiguration().TryGetValueForDate(periodStartDate)?.RateValue * (decimal)activeContract.WorkTime.ToDouble() ?? activeContract.ContractRate, 2, MidpointRounding.AwayFromZero) :
                    activeContract.ContractRate;

                DriverRatesReductionOptions reductionOptions = new DriverRatesReductionOptions()
                {
                    ReduceRatesForLeave = activeContract.ReduceContractDataForLeave && configuration.ReduceBasePaymentOnLeaves,
                    ReduceRatesForSickLeave = activeContract.ReduceContractDataForSickLeave,
                    ReduceRatesForNotPaidLeave = activeContract.ReduceContractDataForNotPaidLeave
                };

                decimal reducedPeriodRate = periodRate;

                // The zero shortcut applies when every working day in the period is leave or
                // sickness under these options. When DontReduceComponentsOnAbsence is set, only
                // this shortcut is skipped and the reducer below still runs.
                if (!configuration.DontReduceComponentsOnAbsence && workingHoursCalculator.IsAllWorkingDaysWithLeavesOrSickLeaves(periodStartDate, periodEndDate, timesheetPart, true, reductionOptions))
                {
                    reducedPeriodRate = 0.0M;
                }
                else
                {
                    TimesheetContractDataReducer contractDataReducer = new TimesheetContractDataReducer(configuration);

                    reducedPeriodRate = contractDataReducer.GetReducedContractDataForContract(reducedPeriodRate, periodStartDate, periodEndDate, timesheetPart, activeContract);
                }

                periodAmounts.PeriodRate = new TimesheetMonthPaymentRate(reducedPeriodRate, monthWorkingDays, periodWorkingDays, activeContract.Settlement);
                // The period hour rate spreads the reduced period rate over the planned hours of
                // the period.
                periodAmounts.PeriodHourRate = new TimesheetHourRate(periodAmounts.PeriodRate.PeriodRate, workingHours, DataAccess.Entities.DriverContractEntity.SettlementType.Month);

                if (!activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
                {
                    // Month hours are working days times the work-time fraction times 8. For
                    // example, 21 days at full time give 168 hours and at half time give 84 hours.
                    // This rate uses the unreduced period rate.
                    TimeSpan monthHours = TimeSpan.FromHours(monthWorkingDays * periodAmounts.Contract.WorkTime.ToDouble() * 8);
                    periodAmounts.MonthWorkingDaysHourRate = new TimesheetHourRate(periodRate, monthHours, DataAccess.Entities.DriverContractEntity.SettlementType.Month);
                }
            }

            // Built after all rates are set, and before settlements and additional amounts are
            // attached.
            periodAmounts.AmountBasis = new TimesheetAmountBasis(periodAmounts);

            PrepareSettlements(periodAmounts, timesheetPart, activeContract);
            PrepareAdditionalAmounts(periodAmounts, timesheetPart, activeContract);

            // The new period is appended here. InitAmountsForTimesheetPart relies on this when it
            // checks the list.
            timesheetPart.PartAmounts.Add(periodAmounts);
            return periodAmounts;
        }

        private void SetMinimalAmount(TimesheetAmounts amounts, int monthWorkingDays, int periodWorkingDays, TimeSpan periodPlannedWorkingHours, TimeSpan workingHoursFromActualSchedule, int sickDays)
        {
            if (!amounts.Contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                MinimalPolishRateConfigurationValue minimalRate = _minimalRateConfiguration.GetMinimalPolishRateConfiguration().TryGetValueForDate(amounts.PeriodStartDate);
                // Without a configured minimal rate for the period start, all four minimal fields
                // are cleared rather than left from a previous value.
                if (minimalRate == null)
                {
                    amounts.MinimalPeriodRate = null;
                    amounts.MinimalAmountForWorkingHours = null;

                    amounts.PlannedHoursMinimalHourRate = null;
                    amounts.WorkingHoursMinimalHourRate = null;
                    return;
                }

                // The minimal is computed in double and then cast to decimal. For example, a
                // minimal of 4000 at 0.75 work time gives 3000.00.
                double minimalRateValue = Math.Round((double)minimalRate.RateValue * amounts.Contract.WorkTime.ToDouble(), 2, MidpointRounding.AwayFromZero);
                amounts.MinimalPeriodRate = new TimesheetMinimalAmount((decimal)minimalRateValue, monthWorkingDays, periodWorkingDays, sickDays);
                amounts.MinimalAmountForWorkingHours = new TimesheetMinimalAmountForWorkingHours(amounts.MinimalPeriodRate.Amount, periodPlannedWorkingHours, workingHoursFromActualSchedule);

                amounts.PlannedHoursMinimalHourRate = new TimesheetHourRate(amounts.MinimalPeriodRate.Rate.RateValue, periodPlannedWorkingHours, DataAccess.Entities.DriverContractEntity.SettlementType.Month);

                // Month hours use the same formula as the period's month hour rate: working days
                // times the work-time fraction times 8.
                TimeSpan monthHours = TimeSpan.FromHours(monthWorkingDays * amounts.Contract.WorkTime.ToDouble() * 8);
                amounts.WorkingHoursMinimalHourRate = new TimesheetHourRate((decimal)minimalRateValue, monthHours, DataAccess.Entities.DriverContractEntity.SettlementType.Month);
            }
            else
            {
                MinimalPolishRateConfigurationValue minimalRate = _minimalRateConfiguration.GetMinimalPolishHourRateConfiguration().TryGetValueForDate(amounts.PeriodStartDate);
                if (minimalRate == null)
                {
                    amounts.MinimalPeriodRate = null;
                    amounts.MinimalAmountForWorkingHours = null;

                    amounts.PlannedHoursMinimalHourRate = null;
                    amounts.WorkingHoursMinimalHourRate = null;
                    return;
                }

                // Civil-law and self-employment periods use the configured hourly minimal
                // directly, without any work-time scaling.
                amounts.MinimalPeriodRate = new TimesheetMinimalAmount(minimalRate.RateValue);
                amounts.MinimalAmountForWorkingHours = new TimesheetMinimalAmountForWorkingHours(minimalRate.RateValue, workingHoursFromActualSchedule);
                amounts.PlannedHoursMinimalHourRate = new TimesheetHourRate(minimalRate.RateValue);
                amounts.WorkingHoursMinimalHourRate = new TimesheetHourRate(minimalRate.RateValue);
            }
        }

        private int GetWorkYears(TimesheetPartModel timesheetPart)
        {
            return _contractReader.GetDriverYears(timesheetPart.MonthFirstDay);
        }

        private void PrepareAdditionalAmounts(TimesheetAmounts amounts, TimesheetPartModel timesheetPart, DriverContract activeContract)
        {
            // The reducer works on a clone so the contract held by the reader is not passed in
            // directly.
            DriverContract cleanContract = activeContract.Clone();

            if (cleanContract.Type.IsCivilLawAgreementOrSelfEmployment())
                return;

            TimesheetAdditionalRatesReducer additionalRatesReducer = new TimesheetAdditionalRatesReducer(_contractReader, _timesheetConfiguration, _unitOfWorkFactory);
            DriverAdditionalRates additionalRates = additionalRatesReducer.GetReducedAdditionalRatesForContract(amounts.PeriodStartDate, amounts.PeriodEndDate, timesheetPart, cleanContract);

            // The EU component is added only when the clone's EU work rate has a value, and it is
            // built from the reduced rates.
            if (cleanContract.AdditionalRates.EuWorkRate.Value.HasValue)
            {
                amounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetEuWorkAmountComponent(additionalRates); });
            }
        }

        private void PrepareBonus(TimesheetPartModel timesheetPart)
        {
            foreach (TimesheetAmounts amounts in timesheetPart.PartAmounts)
            {
                DriverContract activeContract = _contractReader.FindActiveContract(amounts.PeriodStartDate);

                if (activeContract == null)
                    continue;

                DriverContract cleanContract = activeContract.Clone();

                // This variable refers to the clone's own rates object, so the user modifications
                // assigned below are visible through it.
                DriverAdditionalRates additionalRates = cleanContract.AdditionalRates;

                UserModifiedAdditionalRates userRates = timesheetPart.UserModifiedRates.FirstOrDefault(x => x.ModificationValidFrom == amounts.PeriodStartDate);

                // User modifications apply only when their valid-from date equals the period
                // start. In that case, the reducer is not called.
                if (userRates != null)
                {
                    cleanContract.AdditionalRates.BonusRate = userRates.BonusRateModification?.Clone() as DriverBonusAdditionalRate;
                    cleanContract.AdditionalRates.RewardRate = userRates.RewardRateModification?.Clone() as DriverRewardAdditionalRate;
                }
                else
                {
                    TimesheetAdditionalRatesReducer reducer = new TimesheetAdditionalRatesReducer(_contractReader, _timesheetConfiguration, _unitOfWorkFactory);
                    additionalRates = reducer.GetReducedAdditionalRatesForContract(amounts.PeriodStartDate, amounts.PeriodEndDate, timesheetPart, cleanContract);
                }

                // Employment contracts always get a bonus component. Civil-law and self-employment
                // contracts get one only when the bonus value is above zero, and a null bonus
                // value compares as false.
                if (!activeContract.Type.IsCivilLawAgreementOrSelfEmployment() || (activeContract.Type.IsCivilLawAgreementOrSelfEmployment() && cleanContract.AdditionalRates.BonusRate?.Value > 0.0M))
                {
                    amounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() =>
                    {
                        return new TimesheetBonusAmountComponent(amounts, additionalRates.BonusRate);
                    });
                }

                // The reward check reads the clone's rates, while the component is built from the
                // possibly reduced rates.
                if (cleanContract.AdditionalRates.RewardRate.Value != null)
                {
                    amounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() =>
                    {
                        return new TimesheetRewardAmountComponent(amounts, additionalRates.RewardRate);
                    });
                }
            }
        }

        private void PrepareSettlements(TimesheetAmounts amounts, TimesheetPartModel timesheetPart, DriverContract activeContract)
        {
            // Civil-law and self-employment periods get no lump-sum components.
            if (activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
                return;

            TimesheetLumpSumReducer settlementReducer = new TimesheetLumpSumReducer(_contractReader, _timesheetConfiguration, _unitOfWorkFactory);
            DriverLumpSumRates lumpSum = settlementReducer.GetReducedLumpSumForContract(amounts.PeriodStartDate, amounts.PeriodEndDate, timesheetPart,
                activeContract);

            if (lumpSum.AllRates.Value.HasValue)
            {
                amounts.LumpSumAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetLumpSumAllRatesAmountComponent(lumpSum); });
            }
            if (lumpSum.OvertimeRate.Value.HasValue)
            {
                amounts.LumpSumAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetLumpSumOvertimeRateAmountComponent(lumpSum); });
            }
            if (lumpSum.OvertimeFiftyPercentRate.Value.HasValue)
            {
                // The duration is set on the returned component, so an already existing component
                // also gets the current lump-sum value.
                amounts.LumpSumAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetLumpSumOvertime50AmountComponent(amounts, _timesheetConfiguration.Configuration); })
                        .Duration = lumpSum.OvertimeFiftyPercentRate.Value.Value;
            }
            if (lumpSum.OvertimeOneHundredPercentRate.Value.HasValue)
            {
                amounts.LumpSumAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetLumpSumOvertime100AmountComponent(amounts, _timesheetConfiguration.Configuration); })
                        .Duration = lumpSum.OvertimeOneHundredPercentRate.Value.Value;
            }
            if (lumpSum.NightRate.Value.HasValue)
            {
                amounts.LumpSumAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetLumpSumNightWorkAmountComponent(lumpSum); });
            }
            if (lumpSum.NightHourRate.Value.HasValue)
            {
                // The night hour rate uses the same night component type as the night rate above,
                // built from the period and contract instead, and its duration is set from the
                // rate.
                amounts.LumpSumAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetLumpSumNightWorkAmountComponent(amounts, activeContract); })
                        .Duration = lumpSum.NightHourRate.Value.Value;
            }
            if (lumpSum.DutyRate.Value.HasValue)
            {
                amounts.LumpSumAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetLumpSumDutyAmountComponent(lumpSum); });
            }
            if (lumpSum.DutyFiftyPercentRate.Value.HasValue)
            {
                amounts.LumpSumAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetLumpSumDuty50AmountComponent(amounts, activeContract); })
                        .Duration = lumpSum.DutyFiftyPercentRate.Value.Value;
            }
            if (lumpSum.DutyOneHundredRate.Value.HasValue)
            {
                amounts.LumpSumAmounts.GetOrCreateAmountsForEvent(() =>
                { return new TimesheetLumpSumDuty100AmountComponent(amounts, activeContract); })
                        .Duration = lumpSum.DutyOneHundredRate.Value.Value;
            }
        }

        private DateTime GetPeriodEndDate(DriverContract activeContract, DateTime periodStartDate, DateTime monthEndDate)
        {
            // Defaults to the month's last day. An annex or an earlier contract end can shorten
            // the period.
            DateTime otherContractsEndDate = monthEndDate;

            foreach (DriverContract annex in activeContract.Annexes)
            {
                // The first annex in list order that starts after the period start and within the
                // month ends the period on the day before it. For example, an annex on the 16th
                // gives the 15th. When an annex matches, the contract end date is not consulted.
                if (annex.StartDate > periodStartDate && annex.StartDate <= otherContractsEndDate)
                {
                    otherContractsEndDate = annex.StartDate.AddDays(-1.0);
                    return otherContractsEndDate;
                }
            }

            if (activeContract.EndDate.HasValue)
            {
                // A contract ending before the month end closes the period on its end date.
                if (activeContract.EndDate.Value < otherContractsEndDate)
                    return activeContract.EndDate.Value;
            }
            return otherContractsEndDate;
        }

        private int GetSickDaysInPeriod(DateTime periodStartDay, DateTime periodEndDay, List<TimesheetExtendedDaySettings> daysSettings)
        {
            // Counts sick day types between the two dates, inclusive of both ends.
            return daysSettings.Where(x => x.DayDate >= periodStartDay && x.DayDate <= periodEndDay).ToList().Count(x => x.DayType.IsSickDayType());
        }

        private TimeSpan GetPeriodPlannedWorkingHours(DriverContract contract, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart)
        {
            TimeSpan result = TimeSpan.Zero;

            if (contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                CivilLawActualScheduleWorkTimeTimesheetEvent actualWtModel = timesheetPart.GetEvent<CivilLawActualScheduleWorkTimeTimesheetEvent>();
                // Sums one cell per day, so the schedule event is expected to have a cell for
                // every day of the period.
                for (DateTime currentDate = periodStartDate; currentDate <= periodEndDate; currentDate = currentDate.AddDays(1.0))
                {
                    result += actualWtModel.TimesheetDateToValue[currentDate].CellValue.Value;
                }
                return result;
            }

            PlannedScheduledWorkTimeTimesheetEvent wtModel = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            for (DateTime currentDate = periodStartDate; currentDate <= periodEndDate; currentDate = currentDate.AddDays(1.0))
            {
                result += wtModel.TimesheetDateToValue[currentDate].CellValue.Value;
            }

            return result;
        }

        private TimeSpan GetPeriodHoursFromWorkingDays(DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart)
        {
            TimeSpan result = TimeSpan.Zero;

            PlannedScheduledWorkTimeTimesheetEvent wtModel = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            for (DateTime currentDate = periodStartDate; currentDate <= periodEndDate; currentDate = currentDate.AddDays(1.0))
            {
                // Only days of type P contribute hours. Every other day type adds nothing.
                if (wtModel.TimesheetDateToValue[currentDate].DaySettings.DayType == DriverDayType.P)
                {
                    result += wtModel.TimesheetDateToValue[currentDate].CellValue.Value;
                }
            }

            return result;
        }

        private TimeSpan GetWorkingHoursFromPlannedSchedule(DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart)
        {
            TimeSpan result = TimeSpan.Zero;

            PlannedScheduledWorkTimeTimesheetEvent wtModel = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            CivilLawActualScheduleWorkTimeTimesheetEvent wtCivilModel = timesheetPart.GetEvent<CivilLawActualScheduleWorkTimeTimesheetEvent>();
            for (DateTime currentDate = periodStartDate; currentDate <= periodEndDate; currentDate = currentDate.AddDays(1.0))
            {
                // Unpaid leave and unpaid sick days are excluded. On every other day, the planned
                // and the civil actual schedule values are both added.
                if (!wtModel.TimesheetDateToValue[currentDate].DaySettings.DayType.IsNotPaidLeaveDayType() &&
                    !wtModel.TimesheetDateToValue[currentDate].DaySettings.DayType.IsNotPaidSickDayType())
                {
                    result += wtModel.TimesheetDateToValue[currentDate].CellValue.Value;
                    result += wtCivilModel.TimesheetDateToValue[currentDate].CellValue.Value;
                }
            }

            return result;
        }

        private List<TimesheetPartModel> GetPartsToCalculate(TimesheetModel timesheetModel, TimesheetConfiguration configuration)
        {
            // Either every month of the timesheet or only its active part is calculated. A new
            // list is returned on each call, holding the same part objects.
            if (configuration.CalculateAllMonthsForPeriod)
            {
                return timesheetModel.TimesheetParts.ToList();
            }

            return new List<TimesheetPartModel>() { timesheetModel.ActiveTimesheetPart };
        }

    }
}
