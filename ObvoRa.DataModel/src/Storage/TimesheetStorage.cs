/*
 * Reads and maintains the timesheets of one driver through the unit of work. Month lookups first
 * find a part by its month's first day, then load the whole owning timesheet, with or without its
 * detail graph, and convert it to models. Queries run inside SetNoTracking scopes, and
 * LoadTimesheetModel is called inside those scopes, so its queries share them.
 * UpdateOutOfDateParts compares the driver's activity timestamps with each calculated part's
 * CalculationDate and flags stale parts in one bulk update. DeleteOldTimesheets removes parts
 * before their timesheets. Most public methods read _driver.DriverId.Value directly, so the driver
 * must already have an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Timesheet;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Timesheets of one driver. A timesheet covers one settlement period and holds one part per
    /// month; parts are found by the first day of their month.
    /// </summary>
    public class TimesheetStorage
    {
        /// <summary>
        /// Used for every query, update and delete here; it is the only constructor argument
        /// checked for null.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Passed on to the entity-to-model conversions rather than used for queries here.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        /// <summary>
        /// Every driver-scoped query filters on this driver's id, so one instance only ever sees
        /// one driver's timesheets.
        /// </summary>
        private readonly Driver _driver;

        public TimesheetStorage(IUnitOfWork unitOfWork, IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, Driver driver)
        {
            // The other arguments are stored as given, null or not.
            _unitOfWork = unitOfWork ?? throw new Exception("UnitOfWork nie może być nullem");
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _driver = driver;
        }

        /// <summary>
        /// The whole timesheet holding the month, with that month's part active; null when no part
        /// of the driver is stored for the month.
        /// </summary>
        public TimesheetModel LoadTimesheet(DateTime monthFirstDay)
        {
            var driverId = _driver.DriverId.Value;
            using (_unitOfWork.SetNoTracking())
            {
                // Casting to int? makes FirstOrDefault return null instead of 0 when no part
                // matches, so null can stand for "no timesheet".
                var timesheetId = _unitOfWork.TimesheetPartRepository.GetAll()
                    .Where(p => p.TimesheetEntity.DriverEntityId == driverId && p.MonthFirstDay == monthFirstDay)
                    .Select(p => (int?)p.TimesheetEntityId).FirstOrDefault();

                if (timesheetId == null)
                {
                    return null;
                }

                // The details are always loaded here. The result can still be null if the
                // timesheet row is gone when the second query runs, hence the null-conditional
                // call below.
                var timesheet = LoadTimesheetModel(timesheetId.Value, true);
                // Marks the requested month's part as active, because the whole timesheet may hold
                // several months.
                timesheet?.SetActivePart(monthFirstDay);
                return timesheet;
            }
        }

        /// <summary>
        /// Whole timesheets having a part in the period, so parts outside it can come with them;
        /// ordered by their first month. Without details only the parts and their netto amounts
        /// are read.
        /// </summary>
        public List<TimesheetModel> GetTimesheetsForPeriod(DateTime startDate, DateTime endDate, bool withDetails)
        {
            var driverId = _driver.DriverId.Value;
            // Only the start is rounded down. For example, a start of 17 January becomes 1
            // January, and an end of 10 March still includes the March part, because that part's
            // key is 1 March.
            var firstMonth = startDate.ToMonthFirstDay();
            using (_unitOfWork.SetNoTracking())
            {
                // Distinct is needed because a timesheet with several months inside the range
                // matches once per part.
                var timesheetIds = _unitOfWork.TimesheetPartRepository.GetAll()
                    .Where(p => p.TimesheetEntity.DriverEntityId == driverId && p.MonthFirstDay >= firstMonth && p.MonthFirstDay <= endDate)
                    .Select(p => p.TimesheetEntityId).Distinct().ToList();

                // Each timesheet is loaded by its own queries. Ids whose timesheet is missing give
                // null and are dropped before ordering.
                return timesheetIds.Select(id => LoadTimesheetModel(id, withDetails))
                    .Where(t => t != null)
                    .OrderBy(t => t.TimesheetFirstDay)
                    .ToList();
            }
        }

        /// <summary>
        /// Parts of the months from startDate to endDate with their netto amount breakdown only.
        /// </summary>
        public List<TimesheetPartModel> LoadTimesheetPartNettoAmounts(DateTime startDate, DateTime endDate)
        {
            var driverId = _driver.DriverId.Value;
            var firstMonth = startDate.ToMonthFirstDay();
            using (_unitOfWork.SetNoTracking())
            {
                // Only the netto amount component is included. ToList runs the query first, so
                // ConvertToModel runs in memory, with null for its first argument.
                return _unitOfWork.TimesheetPartRepository
                    .IncludeRelation(p => p.TimesheetNettoAmountComponent).GetAll()
                    .Where(p => p.TimesheetEntity.DriverEntityId == driverId && p.MonthFirstDay >= firstMonth && p.MonthFirstDay <= endDate)
                    .OrderBy(p => p.MonthFirstDay)
                    .ToList()
                    .Select(p => p.ConvertToModel(null, _unitOfWorkFactory))
                    .ToList();
            }
        }

        /// <summary>
        /// Value of event T on the last day of the prepared part of the month; DateTime.MinValue
        /// when there is none.
        /// </summary>
        public DateTime GetTimesheetPartLastDayValueForEvent<T>(DateTime timesheetPartDate)
            where T : TimesheetEventBase<DateTime>
        {
            // The part is read without details; only its id and IsPrepared flag are used.
            var part = GetTimeheetPartForDate(timesheetPartDate);
            // A part that exists but is not prepared is treated like a missing one and gives
            // MinValue.
            if (part == null || !part.IsPrepared)
            {
                return DateTime.MinValue;
            }

            // The date is moved to the month's last day and its time is cut off, because a stored
            // value is found only by an exact EventDay match.
            return GetEventValue<T, DateTime>(part.TimesheetPartEntityId, timesheetPartDate.ToMonthLastDay().Date);
        }

        /// <summary>
        /// Start time stored for the given day of its month's part; DateTime.MinValue when there is
        /// none.
        /// </summary>
        public DateTime GetTimesheetPartFirstDayStartDate(DateTime timesheetPartDate)
        {
            var part = GetTimeheetPartForDate(timesheetPartDate);
            if (part == null)
            {
                return DateTime.MinValue;
            }

            // The date is used as given, time of day included. It must equal a stored EventDay
            // exactly, or default(DateTime), which is MinValue, is returned.
            return GetEventValue<StartTimeTimesheetEvent, DateTime>(part.TimesheetPartEntityId, timesheetPartDate);
        }

        /// <summary>
        /// The stored part of the driver for the month holding the date, without its details; null
        /// when there is none.
        /// </summary>
        public TimesheetPartEntity GetTimeheetPartForDate(DateTime date)
        {
            var driverId = _driver.DriverId.Value;
            // Any date maps to its month's key; for example, 17 May 14:30 becomes 1 May.
            var monthFirstDay = date.ToMonthFirstDay();
            using (_unitOfWork.SetNoTracking())
            {
                return _unitOfWork.TimesheetPartRepository.GetAll()
                    .FirstOrDefault(p => p.TimesheetEntity.DriverEntityId == driverId && p.MonthFirstDay == monthFirstDay);
            }
        }

        /// <summary>
        /// Day settings of the part of the month holding the date, in day order; empty when no part
        /// is stored.
        /// </summary>
        public List<TimesheetExtendedDaySettings> GetTimesheetDays(DateTime date)
        {
            var driverId = _driver.DriverId.Value;
            var monthFirstDay = date.ToMonthFirstDay();
            using (_unitOfWork.SetNoTracking())
            {
                // WorkTimePeriods is included so each day converts with its periods. A month
                // without a stored part yields an empty list.
                return _unitOfWork.TimesheetDaySettingsRepository
                    .IncludeRelation(d => d.WorkTimePeriods).GetAll()
                    .Where(d => d.TimesheetPartEntity.TimesheetEntity.DriverEntityId == driverId && d.TimesheetPartEntity.MonthFirstDay == monthFirstDay)
                    .OrderBy(d => d.EventDay)
                    .ToList()
                    .ConvertToModel(_unitOfWorkFactory);
            }
        }

        /// <summary>
        /// Values of event TEvent stored for the part, one per day in day order.
        /// </summary>
        public List<TValue> GetEventValues<TEvent, TValue>(int timesheetPartEntityId)
        {
            // Events are matched by the full type name string stored in EventTypeName, so moving
            // or renaming an event class stops it from matching rows already stored.
            var eventTypeName = typeof(TEvent).ToString();
            using (_unitOfWork.SetNoTracking())
            {
                // The values are fetched first and converted with GetValue afterwards, in memory.
                return _unitOfWork.TimesheetEventValueRepository.GetAll()
                    .Where(v => v.TimesheetEventEntity.TimesheetPartEntityId == timesheetPartEntityId && v.TimesheetEventEntity.EventTypeName == eventTypeName)
                    .OrderBy(v => v.EventDay)
                    .ToList()
                    .Select(v => v.GetValue<TValue>())
                    .ToList();
            }
        }

        /// <summary>
        /// Marks as out of date every calculated part of the driver whose month holds card or chart
        /// activities stored after the part was calculated.
        /// </summary>
        public void UpdateOutOfDateParts()
        {
            // Unlike the other methods, this one tolerates a missing driver or id and then does
            // nothing.
            var driverId = _driver?.DriverId?.Value;
            if (driverId == null)
            {
                return;
            }

            // Pending rows are written first, so the activities just saved are seen below.
            _unitOfWork.StoreInMemoryChanges();

            // Only calculated parts that are not yet flagged are checked; flagged parts stay
            // flagged. Only three columns are read.
            var parts = _unitOfWork.TimesheetPartRepository.GetAll()
                .Where(p => p.TimesheetEntity.DriverEntityId == driverId && p.IsPrepared && !p.IsOutOfDate)
                .Select(p => new { p.TimesheetPartEntityId, p.MonthFirstDay, p.CalculationDate })
                .ToList();

            var outOfDateIds = new List<int>();
            foreach (var part in parts)
            {
                // monthEnd is the next month's first day and works as an exclusive end. An
                // activity counts when it starts before monthEnd and ends after the month's first
                // day; for example, 31 January 23:00 to 1 February 01:00 touches the February
                // part.
                var monthEnd = part.MonthFirstDay.AddMonths(1);
                var calculated = part.CalculationDate;

                // Card activities are checked first, and the chart query runs only when they show
                // no change. Each part costs up to two queries. An activity created or modified
                // after CalculationDate marks the part.
                bool changed = _unitOfWork.DriverActivities.Exists(a => a.DriverCard.DriverEntityId == driverId &&
                                   a.StartTime < monthEnd && a.EndTime > part.MonthFirstDay &&
                                   (a.Created > calculated || a.Modified > calculated))
                               || _unitOfWork.TachographChartActivities.Exists(a => a.DriverEntityId == driverId &&
                                   a.StartTime < monthEnd && a.EndTime > part.MonthFirstDay &&
                                   (a.Created > calculated || a.Modified > calculated));
                if (changed)
                {
                    outOfDateIds.Add(part.TimesheetPartEntityId);
                }
            }

            // When no part changed, the bulk update is skipped.
            if (!outOfDateIds.Any())
            {
                return;
            }

            // IsOutOfDate is set to true for all collected ids in one statement. The property name
            // is taken from an expression, so it follows a rename of the property.
            _unitOfWork.TimesheetPartRepository.UpdateByExpression(p => outOfDateIds.Contains(p.TimesheetPartEntityId),
                ExpressionExtender.GetPropertyName(() => new TimesheetPartEntity().IsOutOfDate), true);
        }

        /// <summary>
        /// A null timeLimit deletes every timesheet of the driver; otherwise only timesheets whose
        /// every month ended before the limit, so no settlement period is cut in two.
        /// </summary>
        public void DeleteOldTimesheets(DateTime? timeLimit)
        {
            var driverId = _driver.DriverId.Value;

            if (!timeLimit.HasValue)
            {
                // Parts go first, so no part is left pointing at a deleted timesheet.
                _unitOfWork.TimesheetPartRepository.DeleteByExpression(p => p.TimesheetEntity.DriverEntityId == driverId);
                _unitOfWork.TimesheetRepository.DeleteByExpression(t => t.DriverEntityId == driverId);
                return;
            }

            // A month is old when its last day is before the limit: for 15 March, February and
            // earlier.
            var lastOldMonth = timeLimit.Value.AddMonths(-1);
            // A timesheet is old only when all its parts are. For a limit of 1 March 00:00,
            // lastOldMonth is 1 February: the February part qualifies, and a timesheet that also
            // has a March part stays. All() is true for a timesheet without parts, so those are
            // deleted too.
            var oldTimesheetIds = _unitOfWork.TimesheetRepository.GetAll()
                .Where(t => t.DriverEntityId == driverId && t.TimesheetParts.All(p => p.MonthFirstDay <= lastOldMonth))
                .Select(t => t.TimesheetEntityId).ToList();
            // Without old timesheets, both deletes are skipped.
            if (!oldTimesheetIds.Any())
            {
                return;
            }

            // The same parts-before-timesheets order as above applies here.
            _unitOfWork.TimesheetPartRepository.DeleteByExpression(p => oldTimesheetIds.Contains(p.TimesheetEntityId));
            _unitOfWork.TimesheetRepository.DeleteByExpression(t => oldTimesheetIds.Contains(t.TimesheetEntityId));
        }

        /// <summary>
        /// Reads one stored value for an exact day. When there is none it returns default(TValue),
        /// which is DateTime.MinValue for the DateTime callers above.
        /// </summary>
        private TValue GetEventValue<TEvent, TValue>(int timesheetPartEntityId, DateTime day)
        {
            var eventTypeName = typeof(TEvent).ToString();
            using (_unitOfWork.SetNoTracking())
            {
                var value = _unitOfWork.TimesheetEventValueRepository.GetAll()
                    .FirstOrDefault(v => v.TimesheetEventEntity.TimesheetPartEntityId == timesheetPartEntityId &&
                                         v.TimesheetEventEntity.EventTypeName == eventTypeName && v.EventDay == day);
                return value == null ? default(TValue) : value.GetValue<TValue>();
            }
        }

        private TimesheetModel LoadTimesheetModel(int timesheetId, bool withDetails)
        {
            // The timesheet row is read on its own; its parts come from a second query so that the
            // includes can be chosen.
            var timesheet = _unitOfWork.TimesheetRepository.GetByExpression(t => t.TimesheetEntityId == timesheetId);
            if (timesheet == null)
            {
                return null;
            }

            // Without details, only the netto amount component comes with each part, which is
            // enough for amount summaries.
            var parts = withDetails
                ? PartsWithDetails()
                : _unitOfWork.TimesheetPartRepository.IncludeRelation(p => p.TimesheetNettoAmountComponent).GetAll();
            // The loaded parts replace the timesheet's TimesheetParts collection before
            // conversion, so the model sees exactly these parts.
            timesheet.TimesheetParts = parts.Where(p => p.TimesheetEntityId == timesheetId).ToList();

            // The driver is passed to the conversion together with the factory.
            return timesheet.ConvertToModel(_driver, _unitOfWorkFactory);
        }

        private IQueryable<TimesheetPartEntity> PartsWithDetails()
        {
            // The relations the detailed load brings with each part; a relation not listed here is
            // not loaded by this query.
            return _unitOfWork.TimesheetPartRepository
                .IncludeRelation(p => p.Days.Select(d => d.WorkTimePeriods))
                .IncludeRelation(p => p.Events.Select(e => e.Values))
                .IncludeRelation(p => p.Events.Select(e => e.ReturnedOvertime))
                .IncludeRelation(p => p.Events.Select(e => e.PostponedOvertime))
                .IncludeRelation(p => p.Events.Select(e => e.FreeDaysForHoliday))
                .IncludeRelation(p => p.Events.Select(e => e.CountryVisits.Select(c => c.TargetCountryEntity)))
                .IncludeRelation(p => p.Events.Select(e => e.CountryDictionaryEntity))
                .IncludeRelation(p => p.PartAmounts.Select(a => a.HourRates))
                .IncludeRelation(p => p.PartAmounts.Select(a => a.MonthRates))
                .IncludeRelation(p => p.PartAmounts.Select(a => a.Components.Select(c => c.Rates)))
                .IncludeRelation(p => p.PartAmounts.Select(a => a.DriverContractSnapshotEntity.LumpSumRates))
                .IncludeRelation(p => p.PartAmounts.Select(a => a.DriverContractSnapshotEntity.AdditionalRates))
                .IncludeRelation(p => p.PartAmounts.Select(a => a.MinimalAmount))
                .IncludeRelation(p => p.PartAmounts.Select(a => a.MinimalAmountForWorkingHours))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.CountryDictionaryEntity))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.HomelandCountryEntity))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.CurrencyDictionaryEntity))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyEntity))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.TimesheetAmountsForeignCountryAllowanceParts.Select(a => a.RateInHomeCurrencyCurrencyEntity)))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.TimesheetAmountsForeignCountryAllowanceParts.Select(a => a.AmountInHomeCurrencyCurrencyEntity)))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.TimesheetAmountsForeignCountryAllowanceParts.Select(a => a.MinimalLevelInCountryCurrencyCurrencyEntity)))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.TimesheetAmountsForeignCountryAllowanceParts.Select(a => a.MinimalLevelRateInCountryCurrencyCurrencyEntity)))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.TimesheetAmountsForeignCountryAccomodationParts.Select(a => a.CountryEntity)))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.TimesheetAmountsForeignCountryAccomodationParts.Select(a => a.RateInHomeCurrencyCurrencyEntity)))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.TimesheetAmountsForeignCountryAccomodationParts.Select(a => a.AmountInHomeCurrencyCurrencyEntity)))
                .IncludeRelation(p => p.PartForeignAmounts.Select(f => f.TimesheetAmountsForeignCountryComponents.Select(c => c.RateCurrencyEntity)))
                .IncludeRelation(p => p.UserModifiedAdditionalRates)
                .IncludeRelation(p => p.AdditionalBonuses)
                .IncludeRelation(p => p.TimesheetNettoAmountComponent)
                .IncludeRelation(p => p.DutyPeriods)
                .GetAll();
        }
    }
}
