/*
 * Holds the models a timesheet calculator works with, plus a class that marks overtime days as
 * postponed. TimesheetCalculatorDriverActivity is a driver activity interval that callers can
 * trim, clip or cut. It keeps a snapshot of its type, times and duration from construction so the
 * trimmed values can be compared with the original. TimesheetCalculatorPostponedOverhours works
 * only on the overtime-50 and overtime-100 events of the timesheet's active part, setting or
 * clearing per-day postpone flags in their OvertimeDetails. Its lumpsum path first recalculates
 * the timesheet amounts and then reads the active part's PartAmounts to decide which days the
 * lumpsum does not cover. TimesheetCalculatorWeekRest turns weekly rest activities into plain
 * start and end intervals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Exceptions;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using static ObvoRa.DataModel.Timesheet.TimesheetEvents.ForeignCountryWorkTimeTimesheetEvent;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Timesheet.Models
{
    public class TimesheetEventSummaryModel
    {
        public string EventName
        {
            get;
            set;
        }

        public TimeSpan SummaryValue
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Working copy of a driver activity. StartTime and EndTime can be moved by TrimToSection,
    /// RemoveRest or direct assignment, while OriginalType, OriginalDuration and, unless
    /// reassigned, OriginalStartTime and OriginalEndTime keep the values captured in the
    /// constructor.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{StartTime}, {EndTime}")]
    public class TimesheetCalculatorDriverActivity
    {
        private readonly DriverActivity.ActivityTypes _originalType;

        /// <summary>
        /// The original snapshot is taken after Truncate is applied, so OriginalDuration always
        /// equals the truncated EndTime minus the truncated StartTime at construction.
        /// </summary>
        public TimesheetCalculatorDriverActivity(DriverActivity.ActivityTypes type, DateTime startTime, DateTime endTime)
        {
            Type = type;
            _originalType = Type;
            StartTime = startTime.Truncate();
            EndTime = endTime.Truncate();
            OriginalStartTime = StartTime;
            OriginalEndTime = EndTime;

            _originalDuration = EndTime - StartTime;
        }

        /// <summary>
        /// Copies Crew and OutOfScopeDriving from the source activity as well as its type and
        /// times; the other constructors leave both flags false.
        /// </summary>
        public TimesheetCalculatorDriverActivity(DriverActivity sourceActivity)
        {
            Type = sourceActivity.Type;
            _originalType = Type;
            StartTime = sourceActivity.StartTime.Truncate();
            EndTime = sourceActivity.EndTime.Truncate();

            OriginalStartTime = StartTime;
            OriginalEndTime = EndTime;

            _originalDuration = EndTime - StartTime;
            Crew = sourceActivity.Crew;
            OutOfScopeDriving = sourceActivity.OutOfScopeDriving;
        }

        /// <summary>
        /// A day rest always becomes an activity of type Rest, whatever else the rest object
        /// carries.
        /// </summary>
        public TimesheetCalculatorDriverActivity(TimesheetCalculatorDayRest rest)
        {
            Type = DriverActivity.ActivityTypes.Rest;
            _originalType = Type;
            StartTime = rest.StartTime.Truncate();
            EndTime = rest.EndTime.Truncate();
            OriginalStartTime = StartTime;
            OriginalEndTime = EndTime;

            _originalDuration = EndTime - StartTime;
        }

        public DriverActivity.ActivityTypes OriginalType
        {
            get
            {
                return _originalType;
            }
        }

        public DriverActivity.ActivityTypes Type
        {
            get;
            set;
        }

        public DateTime StartTime
        {
            get;
            set;
        }

        public DateTime EndTime
        {
            get;
            set;
        }

        public DateTime OriginalStartTime
        {
            get;
            set;
        }

        public DateTime OriginalEndTime
        {
            get;
            set;
        }

        public bool IsDayRestActivity
        {
            get;
            set;
        }

        public bool Crew
        {
            get;
            set;
        }

        public bool OutOfScopeDriving
        {
            get;
            set;
        }

        public Type SettledByEventType
        {
            get;
            set;
        }

        public bool IsWorkingTimeActivity
        {
            get;
            set;
        }

        public bool IsPersonalScheduleActivity
        {
            get;
            set;
        }

        public bool IsFirstPartRest
        {
            get;
            set;
        }

        public bool IsDailyRestPartActivity
        {
            get;
            set;
        }

        public bool IsDailyRestActivity
        {
            get;
            set;
        }

        public TimeSpan OriginalDuration
        {
            get
            {
                return _originalDuration;
            }
        }

        public TimeSpan Duration
        {
            get
            {
                return EndTime - StartTime;
            }
        }

        /// <summary>
        /// Fixed at construction, so trimming StartTime or EndTime changes Duration but never
        /// OriginalDuration.
        /// </summary>
        private readonly TimeSpan _originalDuration;

        /// <summary>
        /// Compares start and end times, if pointed DateTimes are contained by or it intersects period.
        /// </summary>
        /// <param name="activityStartDate"><see cref="StartTime"/></param>
        /// <param name="activityEndDate"><see cref="EndTime"/></param>
        /// <param name="periodStartDate">Period start date.</param>
        /// <param name="periodEndDate">Period end date.</param>
        public static bool Contains(DateTime activityStartDate, DateTime activityEndDate, DateTime periodStartDate, DateTime periodEndDate)
        {
            // The four clauses together return true whenever the two intervals share at least one
            // instant, including a shared endpoint. For example, an activity from 10:00 to 12:00
            // and a period from 12:00 to 14:00 match on the first clause, because 10:00 <= 12:00
            // and 12:00 >= 12:00.
            if ((activityStartDate <= periodStartDate && activityEndDate >= periodStartDate) ||
                (activityStartDate >= periodStartDate && activityStartDate <= periodEndDate) || (activityEndDate >= periodStartDate && activityEndDate <= periodEndDate) ||
                ((activityStartDate <= periodEndDate && activityEndDate >= periodEndDate)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clips the activity to the given section. It uses strict comparisons, so an activity that
        /// only touches the section stays in play. For an activity ending exactly at startDate,
        /// StartTime is moved up to startDate, which leaves a zero-length interval.
        /// </summary>
        public void TrimToSection(DateTime startDate, DateTime endDate)
        {
            // Activities lying wholly outside the section are left unchanged rather than
            // collapsed.
            if (StartTime > endDate || EndTime < startDate)
            {
                return;
            }

            if (StartTime < startDate)
            {
                StartTime = startDate;
            }

            if (EndTime > endDate)
            {
                EndTime = endDate;
            }
        }

        /// <summary>
        /// Cuts a rest interval out of the activity while keeping only one side. If the rest starts
        /// inside the activity, the part before the rest is kept and anything after the rest end is
        /// dropped. For example, an activity from 08:00 to 16:00 with a rest from 10:00 to 11:00
        /// ends up from 08:00 to 10:00. A rest from 07:00 to 09:00 instead moves StartTime to
        /// 09:00.
        /// </summary>
        public void RemoveRest(DateTime restStartDate, DateTime restEndDate)
        {
            // Touching intervals count as disjoint here, so a rest ending exactly at StartTime
            // changes nothing.
            if (restEndDate <= StartTime || restStartDate >= EndTime)
            {
                // [restStart] [restEnd]    [StartTime] [EndTime]
                // [StartTime] [EndTime]    [restStart] [restEnd]
                return;
            }

            // [StartTime]  [restStart] ... [EndTime]
            if (restStartDate > StartTime)
            {
                EndTime = restStartDate;
                return;
            }

            // [restStart]  [StartTime] [restEnd]   [EndTime]

            // [restStart]  [StartTime]  ... [EndTime] [restEnd]
            StartTime = restEndDate;
        }

        /// <summary>
        /// Returns the activity clipped to the country visit without changing this instance. When
        /// there is no overlap, the same instance is returned rather than a copy, so a caller that
        /// edits the result would also edit the original.
        /// </summary>
        public TimesheetCalculatorDriverActivity GetTrimmedClone(CountryVisit countryVisit)
        {
            // A visit entered exactly at EndTime passes this check, but one left exactly at
            // StartTime does not, so the clone can end up with zero length at EndTime.
            if (countryVisit.EnterDate > EndTime || countryVisit.LeaveDate <= StartTime)
            {
                return this;
            }

            TimesheetCalculatorDriverActivity clone = Clone();

            if (clone.StartTime < countryVisit.EnterDate)
            {
                clone.StartTime = countryVisit.EnterDate;
            }

            if (clone.EndTime > countryVisit.LeaveDate)
            {
                clone.EndTime = countryVisit.LeaveDate;
            }

            return clone;
        }

        /// <summary>
        /// MemberwiseClone gives a shallow copy. All fields are value types apart from
        /// SettledByEventType, which stays shared, so changing the clone's times does not touch
        /// this activity.
        /// </summary>
        public TimesheetCalculatorDriverActivity Clone()
        {
            return MemberwiseClone() as TimesheetCalculatorDriverActivity;
        }
    }

    /// <summary>
    /// Sets and clears the per-day overtime postpone flags on the active timesheet part. Each
    /// public method changes the Overtime50 and Overtime100 child events together.
    /// </summary>
    public class TimesheetCalculatorPostponedOverhours
    {
        private readonly TimesheetModel _timesheet;
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IViolationRetriever violationRetriever;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        private readonly TimesheetConfiguration _configuration;
        private readonly ILicenseVerifierService _licenseVerifierService;

        /// <summary>
        /// Builds a contract reader for the timesheet's driver, used later to skip days with no
        /// active contract. It also refreshes a configuration model once and keeps its
        /// Configuration, which the overtime amount components created during lumpsum postponing
        /// use.
        /// </summary>
        public TimesheetCalculatorPostponedOverhours(TimesheetModel timesheet, IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory,
            IViolationRetriever violationRetriever, IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader, ILicenseVerifierService licenseVerifierService)
        {
            _timesheet = timesheet;
            _contractReader = modelCreator.Create<DataModel.Models.Drivers.DriverContractReaderModel, Driver>(_timesheet.Driver);
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _driverPlacesLoader = driverPlacesLoader;
            _licenseVerifierService = licenseVerifierService;
            this.violationRetriever = violationRetriever;
            _activitiesLoader = activitiesLoader;
            TimesheetDriverConfigurationModel model = modelCreator.Create<TimesheetDriverConfigurationModel>();
            model.RefreshModel();
            _configuration = model.Configuration;
        }

        /// <summary>
        /// Marks every day keyed in the overtime-50 event as postponed for both overtime types,
        /// including days with zero overtime. The overtime-100 event is addressed with those same
        /// keys.
        /// </summary>
        public void PostponeAllOverhoursFromActivePart()
        {
            Overtime50TimesheetChildEvent overtime50 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            Overtime100TimesheetChildEvent overtime100 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime100TimesheetChildEvent>();
            foreach(DateTime day in overtime50.TimesheetDateToValue.Keys)
            {
                overtime50.OvertimeDetails.SetPostponeOvertimeForDate(day, true);
                overtime100.OvertimeDetails.SetPostponeOvertimeForDate(day, true);
            }
        }

        /// <summary>
        /// Recomputes amounts before reading them. The postponing below reads PartAmounts, which
        /// must reflect the current activities and configuration.
        /// </summary>
        public void PostponeOverhoursAboveLumpsumFromActivePart()
        {
            TimesheetDriverConfigurationModel configModel = _modelCreator.Create<TimesheetDriverConfigurationModel>();
            CountriesDictionary countries = new CountriesDictionary(_unitOfWorkFactory);
            DateTime startDate = _timesheet.TimesheetParts.First().MonthFirstDay;
            DateTime endDate = _timesheet.TimesheetParts.Last().MonthFirstDay.ToMonthLastDayWithHours();
            // Activities are loaded from one day before the first part's month to one day after
            // the last part's month, with the bounds converted to universal time first.
            List<DriverActivity> activities = _activitiesLoader.LoadActivities(_timesheet.Driver,
                startDate.ConvertToUniversalTime().AddDays(-1),
                endDate.ConvertToUniversalTime().AddDays(1), true);
            configModel.RefreshModel();
            MonthPayrollModel payroll = new MonthPayrollModel(new List<Driver> { _timesheet.Driver }, startDate, endDate, _unitOfWorkFactory, _modelCreator);
            TimesheetAmountsCalculator amountsCalculator = new TimesheetAmountsCalculator(_modelCreator, _unitOfWorkFactory,
                violationRetriever, _activitiesLoader, _driverPlacesLoader, countries,
                new QuarterExchangeRateModel(_unitOfWorkFactory), _licenseVerifierService, _timesheet.Driver, false);
            amountsCalculator.CalculateAmounts(_timesheet, configModel.Configuration, payroll, activities, _timesheet.TimesheetParts.ToList());

            // When no overtime lumpsum exists, the method returns before
            // ClearAllPosponedOverhours, so flags set earlier stay as they were.
            if (!IsOvertimeLumpsumForActivePart())
            {
                // No need to postpone anything for overtime lumpsum
                return;
            }

            // Clearing first means the result depends only on the current lumpsums. Both postpone
            // passes only ever set flags to true, so a day postponed by either pass for any amount
            // stays postponed.
            ClearAllPosponedOverhours();
            foreach (TimesheetAmounts amount in _timesheet.ActiveTimesheetPart.PartAmounts)
            {
                PostponeOvertimeForAmountLumpsum(amount);
                PostponeOverhoursForHourLumpsum(amount);
            }
        }

        /// <summary>
        /// Checks if lumpsum for overtimes (or any other which requires settling postponing) is present.
        /// </summary>
        /// <returns>True if such lumpsum is found, false otherwise.</returns>
        private bool IsOvertimeLumpsumForActivePart()
        {
            // Returns true on the first amount that has either a positive money lumpsum for
            // overtime, or both hour-lumpsum components with at least one positive duration. A
            // single hour component on its own does not count.
            foreach (TimesheetAmounts amount in _timesheet.ActiveTimesheetPart.PartAmounts)
            {
                TimesheetLumpSumOvertimeRateAmountComponent overtimeAmounts = amount.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumOvertimeRateAmountComponent>();
                if (overtimeAmounts != null && overtimeAmounts.Amount > 0)
                {
                    return true;
                }
                var overtime50Duration = amount.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumOvertime50AmountComponent>();
                var overtime100Duration = amount.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumOvertime100AmountComponent>();
                if ((overtime50Duration != null && overtime100Duration != null) && (overtime50Duration.Duration > TimeSpan.Zero || overtime100Duration.Duration > TimeSpan.Zero))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Greedy pass over a money lumpsum. The cost of the month's whole overtime is taken off
        /// the lumpsum first. The per-day addition amounts are then taken off day by day, and once
        /// the remainder is no longer positive every later day with overtime is postponed.
        /// </summary>
        private void PostponeOvertimeForAmountLumpsum(TimesheetAmounts amount)
        {
            TimesheetLumpSumOvertimeRateAmountComponent lumpsumOvertimes = amount.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumOvertimeRateAmountComponent>();
            if (lumpsumOvertimes == null)
            {
                // Ignore if there is no lumpsum set (should not happen though)
                return;
            }
            decimal amountLumpsumValue = lumpsumOvertimes.Amount;
            Overtime50TimesheetChildEvent timeOvertime50 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            Overtime100TimesheetChildEvent timeOvertime100 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime100TimesheetChildEvent>();

            if (amountLumpsumValue <= 0)
            {
                return;
            }
            
            // Calculate daily totals for both types to postpone whole day events if the total lumpsum is not enough
            TimeSpan calculatedWholeOvertimeDuration50 = timeOvertime50.TimesheetDateToValue.Values.Select(x => x.CellValue.Value).Aggregate((x, y) => x + y);
            TimeSpan calculatedWholeOvertimeDuration100 = timeOvertime100.TimesheetDateToValue.Values.Select(x => x.CellValue.Value).Aggregate((x, y) => x + y);

            TimesheetOvertime50AmountComponent calculatedWholeOvertimeAmount50 = new TimesheetOvertime50AmountComponent(amount, _configuration) { Duration = calculatedWholeOvertimeDuration50 };
            TimesheetOvertime100AmountComponent calculatedWholeOvertimeAmount100 = new TimesheetOvertime100AmountComponent(amount, _configuration) { Duration = calculatedWholeOvertimeDuration100 };
            // For example, if the lumpsum is 500 and the whole-month components cost 450 together,
            // 50 is left for the daily additions below. Had they cost 520, the remainder would
            // already be -20 and every day with overtime would be postponed.
            amountLumpsumValue -= calculatedWholeOvertimeAmount50.Amount;
            amountLumpsumValue -= calculatedWholeOvertimeAmount100.Amount;

            // Start greedy algorithm
            // 1. Check if lumpsum fits whole OVERTIME_50 and OVERTIME_100
            // 2. If not, postpone specific days based on fitting to the remaining lumpsum.
            foreach (DateTime date in timeOvertime50.TimesheetDateToValue.Keys)
            {
                // Days without an active contract are neither charged against the lumpsum nor
                // postponed.
                if(_contractReader.FindActiveContract(date) == null)
                {
                    continue; // do not pay for overtime if driver is not signed
                }
                
                // New components are created for each day so their Amount reflects only that day's
                // Duration. The overtime-100 one leaves the budget untouched unless that day's
                // overtime-100 value is positive.
                var overtime50Amount = new TimesheetAdditionForOvertime50AmountComponent(amount);
                var overtime100Amount = new TimesheetAdditionForOvertime100AmountComponent(amount);
                if (timeOvertime50.TimesheetDateToValue[date].CellValue.Value > TimeSpan.Zero)
                {
                    if (amountLumpsumValue > 0)
                    {
                        overtime50Amount.Duration = timeOvertime50.TimesheetDateToValue[date].CellValue.Value;
                        amountLumpsumValue -= overtime50Amount.Amount;
                    }
                    else
                    {
                        timeOvertime50.OvertimeDetails.SetPostponeOvertimeForDate(date, true);
                    }
                }
                // Indexed by the overtime-50 keys, so the overtime-100 event must hold an entry
                // for each of them or the indexer throws KeyNotFoundException.
                if (timeOvertime100.TimesheetDateToValue[date].CellValue.Value > TimeSpan.Zero)
                {
                    if (amountLumpsumValue > 0)
                    {
                        overtime100Amount.Duration = timeOvertime100.TimesheetDateToValue[date].CellValue.Value;
                        amountLumpsumValue -= overtime100Amount.Amount;
                    }
                    else
                    {
                        timeOvertime100.OvertimeDetails.SetPostponeOvertimeForDate(date, true);
                    }
                }
            }
        }

        /// <summary>
        /// Greedy pass over hour lumpsums, with a separate budget for each overtime type. For
        /// example, with a 50 budget of 10h and days of 6h, 6h and 3h, the budget becomes 4h, then
        /// -2h with the second day still covered, and the third day is postponed.
        /// </summary>
        private void PostponeOverhoursForHourLumpsum(TimesheetAmounts amount)
        {
            TimesheetLumpSumOvertime50AmountComponent lumpsumDuration50 = amount.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumOvertime50AmountComponent>();
            TimesheetLumpSumOvertime100AmountComponent lumpsumDuration100 = amount.LumpSumAmounts.GetExistingAmountsForEvent<TimesheetLumpSumOvertime100AmountComponent>();

            // Both hour components have to exist; having only one skips hour-based postponing for
            // this amount altogether.
            if (lumpsumDuration50 == null || lumpsumDuration100 == null)
            {
                return;
            }

            TimeSpan remainingDuration50 = lumpsumDuration50.Duration;
            TimeSpan remainingDuration100 = lumpsumDuration100.Duration;
            Overtime50TimesheetChildEvent timeOvertime50 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            Overtime100TimesheetChildEvent timeOvertime100 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime100TimesheetChildEvent>();

            // The loop runs when at least one budget is positive. A type whose budget starts at
            // zero has each of its days with overtime postponed.
            if (remainingDuration50 <= TimeSpan.Zero && remainingDuration100 <= TimeSpan.Zero)
            {
                return;
            }
            
            foreach (DateTime date in timeOvertime50.TimesheetDateToValue.Keys)
            {
                if (timeOvertime50.TimesheetDateToValue[date].CellValue.Value > TimeSpan.Zero)
                {
                    if (remainingDuration50 > TimeSpan.Zero)
                    {
                        remainingDuration50 -= timeOvertime50.TimesheetDateToValue[date].CellValue.Value;
                    }
                    else
                    {
                        timeOvertime50.OvertimeDetails.SetPostponeOvertimeForDate(date, true);
                    }
                }

                if (timeOvertime100.TimesheetDateToValue[date].CellValue.Value > TimeSpan.Zero)
                {
                    if (remainingDuration100 > TimeSpan.Zero)
                    {
                        remainingDuration100 -= timeOvertime100.TimesheetDateToValue[date].CellValue.Value;
                    }
                    else
                    {
                        timeOvertime100.OvertimeDetails.SetPostponeOvertimeForDate(date, true);
                    }
                }
            }
        }

        /// <summary>
        /// Days are marked as given, without checking whether they belong to the active part or
        /// carry any overtime.
        /// </summary>
        public void PostponeOverhoursFromSelectedDays(List<DateTime> selectedDays)
        {
            Overtime50TimesheetChildEvent overtime50 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            Overtime100TimesheetChildEvent overtime100 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime100TimesheetChildEvent>();
            foreach (DateTime day in selectedDays)
            {
                overtime50.OvertimeDetails.SetPostponeOvertimeForDate(day, true);
                overtime100.OvertimeDetails.SetPostponeOvertimeForDate(day, true);
            }
        }

        /// <summary>
        /// Clears only the active part's flags; other timesheet parts are untouched.
        /// </summary>
        public void ClearAllPosponedOverhours()
        {
            Overtime50TimesheetChildEvent overtime50 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            Overtime100TimesheetChildEvent overtime100 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime100TimesheetChildEvent>();

            overtime50.OvertimeDetails.ClearPostponeOvertimes();
            overtime100.OvertimeDetails.ClearPostponeOvertimes();
        }

        /// <summary>
        /// Reverses PostponeOverhoursFromSelectedDays for the given days, for both overtime types.
        /// </summary>
        public void ClearPosponedOverhoursFromSelectedDays(List<DateTime> selectedDays)
        {
            Overtime50TimesheetChildEvent overtime50 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            Overtime100TimesheetChildEvent overtime100 = _timesheet.ActiveTimesheetPart.GetEvent<Overtime100TimesheetChildEvent>();
            foreach (DateTime day in selectedDays)
            {
                overtime50.OvertimeDetails.ClearPostponeOvertimeForDate(day);
                overtime100.OvertimeDetails.ClearPostponeOvertimeForDate(day);
            }
        }
    }

    /// <summary>
    /// Model describing week rest activity rest usually in format with start date and end date of the rest.
    /// </summary>
    public class TimesheetCalculatorWeekRest : TimesheetCalculatorBreakBase
    {
        public bool IsRestFirstPart { get; set; }

        /// <summary>
        /// Always returns exactly one interval. A partial regular rest is checked first and ends at
        /// RealRestEndTime, so its ferry or train exit values are not consulted.
        /// </summary>
        public static IList<TimesheetCalculatorWeekRest> CreateFromWeekRest(WeeklyRestActivity weeklyRest)
        {
            WeeklyPartialRegularRestActivity partRest = weeklyRest as WeeklyPartialRegularRestActivity;
            if (partRest != null)
            {
                return new List<TimesheetCalculatorWeekRest> {new TimesheetCalculatorWeekRest {StartTime = partRest.StartTime, EndTime = partRest.RealRestEndTime}
                };
            }

            // With a ferry or train exit, the rest is counted from the end of that exit, that is
            // FerryTrainExitStartTime plus FerryTrainExitDuration, up to the rest's EndTime.
            if (weeklyRest.FerryTrainExitStartTime.HasValue)
            {
                return new List<TimesheetCalculatorWeekRest> { new TimesheetCalculatorWeekRest { StartTime = weeklyRest.FerryTrainExitStartTime.Value + weeklyRest.FerryTrainExitDuration, EndTime = weeklyRest.EndTime } };
            }

            return new List<TimesheetCalculatorWeekRest> { new TimesheetCalculatorWeekRest { StartTime = weeklyRest.StartTime, EndTime = weeklyRest.EndTime } };

        }

        /// <summary>
        /// IsSubclassOf is false for the type itself, so an event whose runtime type is exactly
        /// WeeklyRestActivity is left out and only its subclasses are converted.
        /// </summary>
        public static IList<TimesheetCalculatorWeekRest> CreateFromEvents(IList<BaseEvent> events)
        {
            return
                events.Where(x => x.GetType().IsSubclassOf(typeof(WeeklyRestActivity)))
                    .SelectMany(x => CreateFromWeekRest(x as WeeklyRestActivity))
                    .ToList();
        }
    }
}
