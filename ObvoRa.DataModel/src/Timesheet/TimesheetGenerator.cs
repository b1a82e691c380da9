/*
 * Builds a driver's timesheet by running an ordered pipeline of calculation actions over the
 * timesheet's active monthly part, then computing amounts for it. Setting TimesheetDriver creates
 * the driver's contract reader and rebuilds the pipeline. That setter must run before
 * PrepareTimesheetData, which otherwise returns without doing anything. The pipeline steps and the
 * amounts generator share the contract reader and the unit-of-work factory, and several steps
 * share one schedule cache built per driver. Earlier months that are not yet prepared can be run
 * first by temporarily switching the active part, and timesheets calculated before are handed to
 * every step as history.
 */
using Aladdin.HASP.Envelope;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Models.Versions;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Timesheet.Schedule;
using ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.License.Interfaces;


namespace ObvoRa.DataModel.Timesheet
{
    /// <summary>
    /// Holds per-driver state (contract reader, pipeline, prior results), so one instance works for
    /// one driver at a time; setting a new driver replaces all of it.
    /// </summary>
    public class TimesheetGenerator
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly IViolationRetriever violationRetriever;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly ICountriesDictionary _countriesDictionary;
        private readonly IDriverActivityForActiveVehicleValidator _activeVehicleValidator;
        private readonly IQuarterExchangeRateModel _quarterExchangeRateModel;
        private readonly IAvailableVersionsModel _availableVersionsModel;
        private readonly ITripCountryChangesFinder _tripCountryChangesFinder;
        private readonly IMonthPayrollModel _monthPayrollModel;
        /// <summary>
        /// The calculation pipeline; list order is execution order, and it is refilled by
        /// InitCalculators on every driver change rather than reassigned.
        /// </summary>
        private readonly List<ITimesheetDataCalculationAction> _dataCalculationActions = new List<ITimesheetDataCalculationAction>();
        private readonly ILicenseVerifierService _licenseVerifierService;

        /// <summary>
        /// Created from the current driver in the TimesheetDriver setter and handed to most
        /// pipeline steps and to the amounts generator; it stays null until a driver is set.
        /// </summary>
        private IDriverContractReaderModel _contractReader;
        private readonly bool _isAmountOptimalizationEnabled;
        private Driver _timesheetDriver;
        /// <summary>
        /// May stay null if never set; GetPreviousParts tolerates that, and RunCalculators passes
        /// the current value, null or not, to every step on each run.
        /// </summary>
        private Dictionary<DateTime, TimesheetModel> _alreadyCalculatedTimesheets;
        /// <summary>
        /// The set passed in is stored as the same instance, not copied, so changes the caller
        /// makes later are seen by InactiveVehiclesToStatusCalculator.
        /// </summary>
        private readonly HashSet<int> _inactiveVehiclesIdentificationIds;

        public Driver TimesheetDriver
        {
            // Write-only; the order matters: the contract reader must exist before
            // InitCalculators, because nearly every step captures it in its constructor.
            set
            {
                _timesheetDriver = value;
                _contractReader = _modelCreator.Create<DriverContractReaderModel, Driver>(_timesheetDriver);
                // Clearing the cache right after creation keeps the new reader from serving
                // contract data left over from an earlier calculation.
                _contractReader.ClearCache();
                // Rebuilding here means the pipeline always holds the current driver, the new
                // contract reader and the configuration flags as they are at this moment.
                InitCalculators();
            }
        }

        public Dictionary<DateTime, TimesheetModel> AlreadyCalculatedTimesheets
        {
            // Read on every RunCalculators call, not captured at InitCalculators, so it can be
            // replaced between timesheets without setting the driver again.
            set { _alreadyCalculatedTimesheets = value; }
        }


        public TimesheetGenerator
            (
                IUnitOfWorkFactory unitOfWorkFactory,
                IModelCreator modelCreator,
                IViolationRetriever violationRetriever,
                IActivitiesLoader activitiesLoader,
                IDriverPlacesLoader driverPlacesLoader,
                ICountriesDictionary countriesDictionary,
                IDriverActivityForActiveVehicleValidator activeVehicleValidator,
                IQuarterExchangeRateModel quarterExchangeRateModel,
                IAvailableVersionsModel availableVersionsModel,
                ITripCountryChangesFinder tripCountryChangesFinder,
                IMonthPayrollModel monthPayrollModel,
                ILicenseVerifierService licenseVerifierService,
                HashSet<int> inactiveVehiclesIdentificationIds,
                bool isAmountOptimalizationEnabled
            )
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;
            _countriesDictionary = countriesDictionary;
            _activeVehicleValidator = activeVehicleValidator;
            _quarterExchangeRateModel = quarterExchangeRateModel;
            _availableVersionsModel = availableVersionsModel;
            _tripCountryChangesFinder = tripCountryChangesFinder;
            _licenseVerifierService = licenseVerifierService;
            this.violationRetriever = violationRetriever;
            // Kept only to be handed to InactiveVehiclesToStatusCalculator when the pipeline is
            // built.
            _inactiveVehiclesIdentificationIds = inactiveVehiclesIdentificationIds;
            _monthPayrollModel = monthPayrollModel;
            // Used only by the amounts generator created in CalculateAmounts; the pipeline steps
            // never receive it.
            _isAmountOptimalizationEnabled = isAmountOptimalizationEnabled;
        }

        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0)]
        public void PrepareTimesheetData(TimesheetModel timesheet, List<DriverActivity> activitiesForPeriod, TimesheetConfiguration configuration)
        {
            // Without a driver there is no contract reader and the pipeline is empty, so the
            // method returns silently and the timesheet is left unchanged.
            if (_timesheetDriver == null) return;
            // When the configuration does not ask for all months, earlier unprepared parts are
            // brought up to date first, so the active part's run can use their results through
            // GetPreviousParts.
            if (!configuration.CalculateAllMonthsForPeriod)
            {
                RunCalculatorsForPreviousMonths(timesheet, activitiesForPeriod, configuration);
            }
            RunCalculators(timesheet, activitiesForPeriod, configuration);
        }

        /// <summary>
        /// A new amounts generator is built on each call from the current driver and contract
        /// reader, so it never keeps state from an earlier timesheet; it is also reached from the
        /// end of every RunCalculators run.
        /// </summary>
        public void CalculateAmounts(TimesheetModel timesheet, List<DriverActivity> activitiesForPeriod, TimesheetConfiguration configuration)
        {
            var timesheetAmountsGenerator = new TimesheetAmountsGenerator(_timesheetDriver, _modelCreator, _contractReader, _unitOfWorkFactory, violationRetriever,
                _activitiesLoader, _driverPlacesLoader, _countriesDictionary, _quarterExchangeRateModel, _monthPayrollModel, _licenseVerifierService, _isAmountOptimalizationEnabled);
            timesheetAmountsGenerator.CalculateAmounts(timesheet, configuration, activitiesForPeriod, GetPreviousParts(timesheet));
        }

        /// <summary>
        /// Collects history for the amounts step: every part of each cached timesheet whose driver
        /// id matches, followed by this timesheet's parts already marked prepared. Example: two
        /// cached timesheets for driver 7 with one part each, and a current timesheet with three
        /// parts of which two are prepared, give a list of four parts.
        /// </summary>
        private List<TimesheetPartModel> GetPreviousParts(TimesheetModel timesheet)
        {
            // Driver ids are compared through .Value, so a cached timesheet without a driver id
            // value throws here instead of being skipped.
            var previousParts = _alreadyCalculatedTimesheets?.Values.Where(x => x.Driver.DriverId.Value == timesheet.Driver.DriverId.Value).SelectMany(x => x.TimesheetParts).ToList();
            // A null result means no history was set; it becomes an empty list so the current
            // timesheet's parts can still be appended.
            if (previousParts == null)
                previousParts = new List<TimesheetPartModel>();

            // do takto rozdelene je potrebne nato, ze posledny period moze mat zmenu potvrdenia dennych obdobi
            previousParts.AddRange(timesheet.TimesheetParts.Where(x => x.IsPrepared));

            return previousParts;
        }

        /// <summary>
        /// One full pass for whichever part is currently active: each step mutates the timesheet in
        /// list order, so every step sees the results of all steps before it.
        /// </summary>
        private void RunCalculators(TimesheetModel timesheet, List<DriverActivity> activitiesForPeriod, TimesheetConfiguration configuration)
        {
            foreach (var dataCalculationAction in _dataCalculationActions)
            {
                // Reassigned before every Process call, so each step gets the history as it stands
                // now even if the property changed since the pipeline was built.
                dataCalculationAction.AlreadyCalculatedTimesheets = _alreadyCalculatedTimesheets;
                dataCalculationAction.Process(timesheet, configuration, activitiesForPeriod);
            }
            // Amounts are computed after every pass, so each earlier month run from
            // RunCalculatorsForPreviousMonths also gets its amounts.
            CalculateAmounts(timesheet, activitiesForPeriod, configuration);
        }

        /// <summary>
        /// The calculators always work on ActiveTimesheetPart, so each earlier month is processed
        /// by making it active in turn, then restoring the caller's part.
        /// </summary>
        private void RunCalculatorsForPreviousMonths(TimesheetModel timesheet, List<DriverActivity> activitiesForPeriod, TimesheetConfiguration configuration)
        {
            var backupPart = timesheet.ActiveTimesheetPart;
            var activePartDate = timesheet.ActiveTimesheetPart.MonthFirstDay;

            // Only parts with a first day before the active part's month are visited, in the
            // collection's order; the active part itself and later months are left to the caller.
            foreach (var part in timesheet.TimesheetParts.Where(x => x.MonthFirstDay < activePartDate))
            {
                // Parts already prepared are skipped, so a month is not recalculated if it is
                // already marked prepared.
                if (!part.IsPrepared)
                {
                    timesheet.ActiveTimesheetPart = part;
                    RunCalculators(timesheet, activitiesForPeriod, configuration);
                }
            }
            
            // Restored so the following RunCalculators in PrepareTimesheetData works on the part
            // the caller had active.
            timesheet.ActiveTimesheetPart = backupPart;
        }

        private void InitCalculators()
        {
            // One schedule cache is shared by the init-days, default-values, free-days finder and
            // user-modified free-days steps, so schedule data is built once per driver.
            var scheduleCache = new TimesheetScheduleCache(_timesheetDriver, _modelCreator, _unitOfWorkFactory);
            // The driver configuration is read once here; the flags it gives fix the pipeline
            // shape until the driver is set again.
            var timesheetDriverConfigurationModel = _modelCreator.Create<TimesheetDriverConfigurationModel>();
            // Clearing first keeps repeated driver changes from stacking old steps that still hold
            // the previous driver and contract reader.
            _dataCalculationActions.Clear();
            _dataCalculationActions.Add(new TimesheetInitDaysCalculator(_modelCreator, _timesheetDriver, _unitOfWorkFactory, violationRetriever, _activeVehicleValidator, scheduleCache));
            _dataCalculationActions.Add(new TimesheetSetDefaultValuesCalculator(_contractReader, _unitOfWorkFactory, _availableVersionsModel, _timesheetDriver, scheduleCache));
            _dataCalculationActions.Add(new TimesheetRevertLeaveDaysWithWorkActivitiesCalculator());
            _dataCalculationActions.Add(new InactiveVehiclesToStatusCalculator(_contractReader, _inactiveVehiclesIdentificationIds));
            _dataCalculationActions.Add(new TimesheetStartTimeCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetEndTimeCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetScheduleCalculator());
            _dataCalculationActions.Add(new TimesheetFreeDaysForHolidayOnSaturdayCalculator(_contractReader, _unitOfWorkFactory)); // nastavi day status pre den normal ak nedostal ho volbou usektora ale ide o sobotu 17.8 pre holiday OnSaturday
            _dataCalculationActions.Add(new TimesheetForceFreeDaysForHolidayOnSaturdayCalculator(_contractReader, _unitOfWorkFactory)); // nastavi vsedny den vo volne pre holiday OnSaturday

            // MapActivitiesForMinimalWork only changes where the two foreign-country steps sit:
            // off, they run before the configured destination events step; on, right after it.
            if (!timesheetDriverConfigurationModel.Configuration.MapActivitiesForMinimalWork)
            {
                _dataCalculationActions.Add(new TimesheetForeignCountryDelegationsCalculator(_unitOfWorkFactory, _contractReader, _countriesDictionary, _tripCountryChangesFinder, _timesheetDriver));
                _dataCalculationActions.Add(new TimesheetForeignCountryWorkTimeCalculator(_countriesDictionary));
            }

            _dataCalculationActions.Add(new TimesheetActivitiesConfiguredDestinationEventsCalculator(_contractReader));

            if (timesheetDriverConfigurationModel.Configuration.MapActivitiesForMinimalWork)
            {
                _dataCalculationActions.Add(new TimesheetForeignCountryDelegationsCalculator(_unitOfWorkFactory, _contractReader, _countriesDictionary, _tripCountryChangesFinder, _timesheetDriver));
                _dataCalculationActions.Add(new TimesheetForeignCountryWorkTimeCalculator(_countriesDictionary));
            }

            _dataCalculationActions.Add(new TimesheetOtherWorkCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetDrivingCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetShortBreaksCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetBreaksCalculator(_contractReader, _modelCreator));
            _dataCalculationActions.Add(new TimesheetRestsCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetPersonalScheduleCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetDuty50Calculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetDuty100Calculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetNightWorkTimeCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetFreeDaysFinder(_contractReader, _unitOfWorkFactory, _timesheetDriver, scheduleCache));
            _dataCalculationActions.Add(new TimesheetHolidayWorkTimeCalculator(_contractReader, _unitOfWorkFactory, _activeVehicleValidator));
            _dataCalculationActions.Add(new TimesheetProcessReduceScheduleFreeDayTypeCalculator());
            _dataCalculationActions.Add(new TimesheetTryClearUserModifiedFreeDays(_contractReader, _unitOfWorkFactory, _timesheetDriver, scheduleCache));
            _dataCalculationActions.Add(new TimesheetAttributeCalculator());
            _dataCalculationActions.Add(new TimesheetSetPreparedCalculator());
            _dataCalculationActions.Add(new TimesheetRevertLeaveDaysWithoutScheduleCalculator());
            // The holiday week overhours step is added twice, here and further down, and each
            // instance runs at its own position against the state left by the steps before it.
            _dataCalculationActions.Add(new TimesheetHolidayWeekOverhoursCalculator(_contractReader));

            // ReturnWeekDaysBeforeOverhours picks one of two positions for the Saturday and
            // holiday free-days step: here, before the week overtime reducer, or later, after day
            // types are set.
            if (timesheetDriverConfigurationModel.Configuration.ReturnWeekDaysBeforeOverhours)
            {
                _dataCalculationActions.Add(new TimesheetFreeDaysForSaturdaysAndHolidaysCalculator(_contractReader, _unitOfWorkFactory));
            }

            _dataCalculationActions.Add(new TimesheetWeekOvertimeReducer(_contractReader));

            // In the by-schedule short break mode, short breaks are reverted and the week overtime
            // reducer runs again on the changed times.
            if (timesheetDriverConfigurationModel.Configuration.ShortBreakMode == ShortBreakMode.BySchedule)
            {
                _dataCalculationActions.Add(new TimesheetRevertShortBreakCalculator(_contractReader, _modelCreator));
                _dataCalculationActions.Add(new TimesheetWeekOvertimeReducer(_contractReader));
            }

            _dataCalculationActions.Add(new TimesheetHolidayWeekOverhoursCalculator(_contractReader));
            // Overtime calculation and its two reducers run here and again after the
            // duty-to-work-time and week-reducer steps, each time on the figures the steps before
            // it changed.
            _dataCalculationActions.Add(new TimesheetOvertimeCalculator(_unitOfWorkFactory, _contractReader));
            _dataCalculationActions.Add(new TimesheetOvertime100Reducer(_contractReader));
            _dataCalculationActions.Add(new TimesheetOvertimeReducer<Overtime50TimesheetChildEvent>(_contractReader));
            _dataCalculationActions.Add(new TimesheetDuty100ToWorkTimeCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetWeekOvertimeReducer(_contractReader));
            _dataCalculationActions.Add(new TimesheetOvertimeCalculator(_unitOfWorkFactory, _contractReader));
            _dataCalculationActions.Add(new TimesheetOvertime100Reducer(_contractReader));
            _dataCalculationActions.Add(new TimesheetOvertimeReducer<Overtime50TimesheetChildEvent>(_contractReader));
            // From here overhours are returned, first those chosen by the user, then overtime 100,
            // duty and overtime 50, before overtime is rounded and duty reduced.
            _dataCalculationActions.Add(new ReturnUserSelectedOverhoursCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetOvertimeReturner<Overtime100TimesheetChildEvent, ReturnedOvertime100TimesheetEvent>(_contractReader));
            _dataCalculationActions.Add(new TimesheetDutyReturner(_contractReader));
            _dataCalculationActions.Add(new TimesheetOvertimeReturner<Overtime50TimesheetChildEvent, ReturnedOvertime50TimesheetEvent>(_contractReader));
            _dataCalculationActions.Add(new TimesheetRoundOvertimeCalculator());
            _dataCalculationActions.Add(new TimesheetDutyReducer(_contractReader));
            
            _dataCalculationActions.Add(new TimesheetActualScheduleCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetWorkingTimeGapsTimeCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetRoundDutyCalculator());

            _dataCalculationActions.Add(new RevertFreeDayTypeWithWork());
            _dataCalculationActions.Add(new TimesheetSetDayTypesCalculator(_contractReader));

            // The later position for the Saturday and holiday free-days step, used only when it
            // was not added before the overtime steps.
            if (!timesheetDriverConfigurationModel.Configuration.ReturnWeekDaysBeforeOverhours)
            {
                _dataCalculationActions.Add(new TimesheetFreeDaysForSaturdaysAndHolidaysCalculator(_contractReader, _unitOfWorkFactory));
            }

            _dataCalculationActions.Add(new TimesheetWeekReturnedOverhoursCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetAdditionalTimeToWorkTimeCalculator(_contractReader));

            // The foreign-country overhours, holiday, duty, night and minimal-work steps run after
            // day types and returned overhours are final.
            _dataCalculationActions.Add(new TimesheetForeignCountryOverhoursCalculator(_unitOfWorkFactory, _contractReader));
            _dataCalculationActions.Add(new TimesheetForeignCountryHolidayWorkTimeCalculator(_contractReader, _unitOfWorkFactory, _activeVehicleValidator));
            _dataCalculationActions.Add(new TimesheetForeignCountryDuty100Calculator());
            _dataCalculationActions.Add(new TimesheetForeignCountryDuty50Calculator());
            _dataCalculationActions.Add(new TimesheetForeignCountryNightWorkTimeCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetForeignCountryMinimalNightWorkTimeCalculator(_contractReader));
            _dataCalculationActions.Add(new TimesheetMinimalHolidayWorkTimeCalculator(_contractReader, _unitOfWorkFactory, _countriesDictionary, _activeVehicleValidator));

            _dataCalculationActions.Add(new WorkOverPlanCalculator(_contractReader));
            _dataCalculationActions.Add(new ClearStartEndDayForFreeDaysCalculator());

            // Work-time and duty periods are derived near the end, after the steps that change
            // times and day types.
            _dataCalculationActions.Add(new WorkTimePeriodsCalculator());
            _dataCalculationActions.Add(new TimesheetDutyPeriodsCalculator());

            _dataCalculationActions.Add(new TimesheetDaysWithWarningsCalculator());

            // The trip-part sums and additions or deductions close the pipeline, so they run on
            // the fully computed part just before amounts are calculated.
            _dataCalculationActions.Add(new TimesheetTripPartsSumCcalculator(_monthPayrollModel, _timesheetDriver));
            _dataCalculationActions.Add(new TimesheetAdditionDeductionCalculator(_contractReader));
        }
    }
}
