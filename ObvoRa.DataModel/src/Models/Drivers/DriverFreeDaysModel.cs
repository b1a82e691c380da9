/*
 * Collects a driver's free days within a date range, grouped by day type. Each group holds its
 * merged runs of consecutive dates and a day count, and a one-line summary gives the count for
 * each type. InitModelForDriver loads the timesheet months covering the range, filters to free day
 * types inside the range, and fills the per-type entries through GetModelForDayType. DriverData
 * must be set before GetModelForDayType creates an entry, because the entry reads
 * DriverData.ExternalId.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.ValueConverters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverFreeDaysModel
    {
        /// <summary>
        /// Index into _freeDays by type, so each day type gets exactly one entry.
        /// </summary>
        private readonly Dictionary<DriverDayType, FreeDaysEntryModel> _dayTypeToModel;
        private readonly List<FreeDaysEntryModel> _freeDays;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public string Driver { get; set; }
        public string Summary { get; set; }
        public Driver DriverData { get; set; }

        public DriverFreeDaysModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _freeDays = new List<FreeDaysEntryModel>();
            _dayTypeToModel = new Dictionary<DriverDayType, FreeDaysEntryModel>();
        }

        /// <summary>
        /// Entries appear in the order their day type first occurred in date order.
        /// </summary>
        public IEnumerable<FreeDaysEntryModel> FreeDays
        {
            get
            {
                return _freeDays;
            }
        }

        public FreeDaysEntryModel GetModelForDayType(DriverDayType dayType)
        {
            if (_dayTypeToModel.ContainsKey(dayType))
            {
                return _dayTypeToModel[dayType];
            }
            else
            {
                var converter = new TimesheetDayTypeToNameConverter();
                var entryModel = new FreeDaysEntryModel
                {
                    DriverExternalId = DriverData.ExternalId,
                    Driver = Driver,
                    DayTypeName = (converter.Convert(dayType, typeof(string), null, CultureInfo.CurrentCulture) as string),
                    DayType = dayType
                };
                _freeDays.Add(entryModel);
                _dayTypeToModel[dayType] = entryModel;
                return entryModel;
            }
        }

        public void InitModelForDriver(Driver driver, DateTime startTime, DateTime endTime)
        {
            var typesToCount = new Dictionary<DriverDayType, int>();
            Driver = driver.FullName;
            DriverData = driver;

            var days = GetDaysForAllMonths(driver, startTime, endTime);

            foreach (var day in days)
            {
                // Whole months are loaded, so days outside startTime and endTime are dropped here.
                if (day.DayType.IsFreeDayType() && day.DayDate >= startTime && day.DayDate <= endTime)
                {
                    if (!typesToCount.ContainsKey(day.DayType))
                    {
                        typesToCount.Add(day.DayType, 0);
                    }
                    typesToCount[day.DayType]++;
                    var modelForDayType = GetModelForDayType(day.DayType);

                    // Days arrive sorted by date, so a day is merged into the last run when it is
                    // no more than one day after that run's end. Days 3, 4, 5 and 7 give the runs
                    // 3–5 and 7–7.
                    if ( modelForDayType.FreeDaysDates.Any() && modelForDayType.FreeDaysDates.Last().FreeDayTo.AddDays(1) >= day.DayDate)
                    {
                        modelForDayType.FreeDaysDates.Last().FreeDayTo = day.DayDate;
                    }
                    else
                    {
                        modelForDayType.FreeDaysDates.Add(new FreeDaysFromTo
                        {
                            FreeDayFrom = day.DayDate,
                            FreeDayTo = day.DayDate,
                        });
                    }

                    modelForDayType.FreeDaysCounter += 1;
                }
            }

            Summary = FormatSummary(typesToCount);
        }

        private List<TimesheetExtendedDaySettings> GetDaysForAllMonths(Driver driver, DateTime startTime, DateTime endTime)
        {
            var days = new List<TimesheetExtendedDaySettings>();
            using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var timesheetDaySettingsStorage = new TimesheetDaySettingsStorage(connection, _unitOfWorkFactory, driver);

                // DateTime.MinValue is in year 1, so the first day always triggers a load; after
                // that, each later day in the same month only advances currentMonth.
                var currentMonth = DateTime.MinValue;
                for (var currentTime = startTime; currentTime <= endTime; currentTime = currentTime.AddDays(1))
                {
                    if (currentMonth.Month == currentTime.Month && currentMonth.Year == currentTime.Year)
                    {
                        currentMonth = currentTime;
                        continue;
                    }

                    days.AddRange(timesheetDaySettingsStorage.LoadTimesheetDaysForMonth(currentTime));

                    currentMonth = currentTime;
                }
            }
            // Sorted so the run merging in InitModelForDriver sees days in date order.
            return days.OrderBy(x => x.DayDate).ToList();
        }

        private string FormatSummary(Dictionary<DriverDayType, int> typesToCount)
        {
            // The text starts with a space. With no counts nothing is trimmed and " " is returned;
            // two types counted 3 and 1 give " <first> - 3, <second> - 1" after the trailing ", "
            // is removed.
            var text = " ";
            // Types are ordered by their name text, not by their numeric value.
            foreach (var pair in typesToCount.OrderBy(x => x.Key.ToString()))
            {
                text += $"{pair.Key} - {pair.Value}, ";
            }

            if (text.Length >= 2)
            {
                text = text.Substring(0, text.Length - 2);
            }

            return text;
        }
    }
}
