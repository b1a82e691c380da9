/*
 * Builds a year-long calendar for one driver: twelve month rows whose cells are per-day activity
 * records, each enriched with stored notes and day types, contract and annex dates, attestations,
 * GPS border crossings, TMS data, settled business trips and analog tachograph charts.
 * GetDaysForYear drives everything. It loads each source once for the whole year, with each loader
 * opening and disposing its own connection. It then walks every date and passes the cell through
 * the Decorate methods. The driver given at construction is the model's identity and the only
 * driver whose data is read.
 */
namespace ObvoRa.DataModel.Containers.Calendar
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using JetBrains.Annotations;

    using ObvoRa.DataAccess;
    using ObvoRa.DataModel.Containers.Driver;
    using ObvoRa.DataModel.Containers.Tms;
    using ObvoRa.DataModel.Dictionaries;
    using ObvoRa.DataModel.Extensions;
    using ObvoRa.DataModel.Factories;
    using ObvoRa.DataModel.Helpers;
    using ObvoRa.DataModel.Interfaces;
    using ObvoRa.DataModel.Models.Activities;
    using ObvoRa.DataModel.Models.Drivers;
    using ObvoRa.DataModel.Storage;

    using Driver = ObvoRa.DataModel.Containers.Driver.Driver;

    using ObvoRa.DataModel.Trips;

    public class DriverCalendarModel : IIdentifiable<DriverCalendarModel, Driver>
    {
        [UsedImplicitly]
        public Driver Driver { get; private set; }

        private readonly ICountryHelper _countryHelper;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Supplies the activity records for the year; GetDaysForYear only adds empty placeholders
        /// for dates it does not cover.
        /// </summary>
        private readonly IDriverDayAgregateModel _driverDayAgregateModel;
        private readonly IModelCreator _modelCreator;

        public DriverCalendarModel(
            ICountryHelper countryHelper,
            IUnitOfWorkFactory unitOfWorkFactory,
            IDriverDayAgregateModel driverDayAgregate,
            IModelCreator modelCreator,
            Driver driver)
        {
            _countryHelper = countryHelper;
            _unitOfWorkFactory = unitOfWorkFactory;
            _driverDayAgregateModel = driverDayAgregate;
            _modelCreator = modelCreator;
            Driver = driver;
        }

        /// <summary>
        /// Returns twelve rows, index 0 for January, each holding one decorated cell per date
        /// placed in a Monday-first week grid. A row's DayActivities must accept indexes up to
        /// startPosition + daysInMonth - 1, which reaches 36 when a 31-day month starts on a
        /// Sunday.
        /// </summary>
        public List<DayOfMonthRow> GetDaysForYear(int year)
        {
            var rows = new List<DayOfMonthRow>();
            // Stored per-day records are refreshed and keyed by local date; ToDictionary throws if
            // two records share a date, and lookups only hit when a stored date equals the cell's
            // midnight value.
            var driverDaysModel = _modelCreator.Create<DriverDaysModel, Driver>(Driver);
            driverDaysModel.RefreshModel();
         
            var items = driverDaysModel.Days.ToDictionary(x => x.DayLocalDate);

            // Despite the names, these bound the whole year, from January 1 up to January 1 of the
            // next year, and every loader below uses this span.
            var monthStart = new DateTime(year, 1, 1);
            var monthEnd = new DateTime(year + 1, 1, 1);

            var contractsModel = new DriverContractsModel(Driver, _unitOfWorkFactory, _modelCreator);
            contractsModel.LoadContracts();

            var allDayActivities = _driverDayAgregateModel.GetDayActivities(monthStart, monthEnd);

            // First and last dates with activity data; cells outside them are beyond scope. With
            // no activities both are DateTime.MaxValue, so allDateFrom > activityDate holds for
            // every date and the whole year is beyond scope.
            var allDateFrom = allDayActivities.Count > 0 ? allDayActivities.Min(a => a.ActivityDayLocalTimeDate) : DateTime.MaxValue;
            var allDateTo = allDayActivities.Count > 0 ? allDayActivities.Max(a => a.ActivityDayLocalTimeDate) : DateTime.MaxValue;

            var gpsData = LoadGpsData(monthStart, monthEnd, Driver);
            var tmsData = LoadTmsData(monthStart, monthEnd, Driver);
            var businessTripsData = GetBusinessTrips(monthStart, monthEnd, Driver);
            var tachographData = LoadAnalogTachographData(monthStart, monthEnd, Driver);

            var driverAttestations = this.GetAttestations(year, Driver);

            for (int i = 1; i <= 12; i++)
            {
                var currentDay = 1;
                var row = new DayOfMonthRow(i - 1);
                rows.Add(row);

                var currentMonthStart = new DateTime(year, i, 1);
                var daysInMonth = DateTime.DaysInMonth(year, i);

                // Filtered by month number only, relying on the year-bounded span requested above.
                var activities = allDayActivities
                    .Where(d => d.ActivityDayLocalTimeDate.Month == i)
                    .ToList();

                var dayOfWeek = currentMonthStart.DayOfWeek;
                // Column of day 1 in a Monday-first week: Sunday is mapped from 0 to 7, then 1 is
                // subtracted, so Monday gives 0 and Sunday 6; the + Day - 1 term is 0 because the
                // date is the 1st. Example: a month starting on Wednesday (value 3) gives 3 - 1 +
                // 0 = 2, so a 30-day month fills columns 2 to 31.
                var startPosition = (int)(dayOfWeek == DayOfWeek.Sunday ? (DayOfWeek)7 : dayOfWeek) - 1 + currentMonthStart.Day - 1;
                for (int j = startPosition; j < startPosition + daysInMonth; j++)
                {
                    var activityDate = new DateTime(year, i, currentDay);

                    bool isActivityBeyondScope = allDateFrom > activityDate || allDateTo < activityDate;

                    // Dates without an activity record get an empty placeholder so every cell is
                    // filled; only the first record for a day is used.
                    var dayActivity = activities.FirstOrDefault(d => d.ActivityDayLocalTimeDate.Day == currentDay) ??
                                      new DriverDayActivity
                                      {
                                          ActivityDayLocalTimeDate = activityDate,
                                          BeyondScope = isActivityBeyondScope
                                      };

                    DecorateWithDayNotes(items, activityDate, dayActivity);
                    DecorateWithDayType(items, activityDate, isActivityBeyondScope, dayActivity);
                    DecorateWithContractsData(contractsModel, dayActivity);
                    DecorateWithAttestationData(driverAttestations, activityDate, dayActivity);
                    DecorateWithGpsData(gpsData, dayActivity);
                    DecorateWithTmsData(tmsData, dayActivity);
                    DecorateWithBusinessTripData(businessTripsData, dayActivity);
                    DecorateWithAnalogTachographData(tachographData, dayActivity);

                    // j is the grid column, while currentDay counts the calendar date separately
                    // from 1.
                    rows[i - 1].DayActivities[j] = dayActivity;

                    currentDay++;
                }
            }

            return rows;
        }

        private List<ObvoRa.DataModel.Containers.Attestation.DriverAttestation> GetAttestations(int year, Driver driver)
        {
            // Bounds are the local year start converted to UTC and one year later.
            var fromDate = new DateTime(year, 1, 1).ConvertToUniversalTime();

            var toDate = fromDate.AddYears(1).ConvertToUniversalTime();

            using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new DriverAttestationStorage(connection);

                return storage.LoadAttestations(driver, fromDate, toDate).ToList();
            }
        }

        /// <summary>
        /// Like the other loaders, this opens a connection per call and materializes the results
        /// with ToList inside the using block, so nothing is enumerated after the connection is
        /// disposed.
        /// </summary>
        private List<TmsData> LoadTmsData(DateTime dateFrom, DateTime dateTo, Driver driver)
        {
            List<TmsData> tmsData;
            using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new TmsDataStorage(connection);
                tmsData = storage.LoadByDriver(driver.DriverId.Value, dateFrom, dateTo).ToList();
            }

            return tmsData;
        }

        private List<ObvoRa.DataModel.Containers.Gps.GpsData> LoadGpsData(DateTime dateFrom, DateTime dateTo, Driver driver)
        {
            using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new GpsDataStorage(connection);
                return storage.Load(driver.DriverId.Value, dateFrom, dateTo).ToList();
            }
        }

        /// <summary>
        /// Keeps only settled trips, so unsettled ones never reach the calendar cells.
        /// </summary>
        private List<Trip> GetBusinessTrips(DateTime dateFrom, DateTime dateTo, Driver driver)
        {
            var trips = new List<Trip>();
            using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new TripStorage(connection);
                var driverIds = new List<DriverId> { driver.DriverId };
                var items = storage.LoadAll(driverIds, dateFrom, dateTo, TripFilter.All);

                items = items.Where(x => x.IsTripSettled).ToList();

                trips.AddRange(items);
            }

            return trips;
        }

        private List<TachographChartDetailsModel> LoadAnalogTachographData(DateTime dateFrom, DateTime dateTo, Driver driver)
        {
            using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new DriverTachographChartStorage(connection, new CountriesDictionary(_unitOfWorkFactory));
                return storage.LoadChartBasicInfo(dateFrom, dateTo, driver.DriverId.Value).ToList();
            }
        }

        /// <summary>
        /// True only when the day has a Driving, Work or Availability entry lasting at least one
        /// minute; null or empty lists give false.
        /// </summary>
        private bool DayActivitiesExist(DriverDayActivity dayActivity)
        {
            if (dayActivity.ActivitiesInDay == null || !dayActivity.ActivitiesInDay.Any())
            {
                return false;
            }

            return
                dayActivity.ActivitiesInDay.Any(
                    item => (item.Type == DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.Driving
                             || item.Type == DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.Work
                             || item.Type == DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.Availability)
                            && item.Duration >= TimeSpan.FromMinutes(1));
        }

        /// <summary>
        /// Notes are copied only when a stored record exists for the exact date; otherwise the
        /// cell's info is left untouched.
        /// </summary>
        private void DecorateWithDayNotes(
            Dictionary<DateTime, DriverDay> driverDays,
            DateTime currentDate,
            DriverDayActivity dayActivity)
        {
            if (driverDays.ContainsKey(currentDate))
            {
                dayActivity.SetInfo(driverDays[currentDate].Notes);
            }
        }

        /// <summary>
        /// InitialDayType always reflects the activity data. The shown type comes from a stored
        /// record whose type is not None, and that marks the cell as user-changed. Failing that, an
        /// in-scope day takes its type from the activity data, while a beyond-scope day is left
        /// without SetDayType being called.
        /// </summary>
        private void DecorateWithDayType(
            Dictionary<DateTime, DriverDay> driverDays,
            DateTime currentDate,
            bool beyondScope,
            DriverDayActivity dayActivity)
        {
            var activityDayExists = this.DayActivitiesExist(dayActivity);
            dayActivity.InitialDayType = activityDayExists ? DriverDayType.DriverSpan : DriverDayType.NotDriverSpan;

            if (driverDays.ContainsKey(currentDate) && driverDays[currentDate].DayType != DriverDayType.None)
            {
                dayActivity.SetDayType(driverDays[currentDate].DayType);
                dayActivity.IsChangedByUser = true;
            }
            else if (!beyondScope)
            {
                dayActivity.SetDayType(activityDayExists ? DriverDayType.DriverSpan : DriverDayType.NotDriverSpan);
            }
        }

        /// <summary>
        /// The full year's list is handed over and this method does no per-day filtering; values
        /// passed to the lambda are turned into country names through the country helper.
        /// </summary>
        private void DecorateWithGpsData(
            List<ObvoRa.DataModel.Containers.Gps.GpsData> gpsData,
            DriverDayActivity dayActivity)
        {
            if (gpsData != null)
            {
                dayActivity.ActualizeBorderCrossingsInfo(gpsData, name => this._countryHelper.GetCountryName(name));
            }
        }

        private void DecorateWithTmsData(List<TmsData> tmsData, DriverDayActivity dayActivity)
        {
            if (tmsData != null)
            {
                dayActivity.ActualizeTmsData(tmsData, name => this._countryHelper.GetCountryName(name));
            }
        }

        private void DecorateWithBusinessTripData(List<Trip> businessTrips, DriverDayActivity dayActivity)
        {
            if (businessTrips != null)
            {
                dayActivity.ActualizeBusinessTripInfo(businessTrips);
            }
        }

        /// <summary>
        /// A chart belongs to the day when it overlaps the 24-hour window starting at the day's
        /// midnight converted to UTC, and charts missing either boundary are ignored. Example: a
        /// chart from 22:00 the previous day to 06:00 matches, because it ends after the window
        /// start and starts before the window end. A chart ending exactly at the window start does
        /// not match.
        /// </summary>
        private void DecorateWithAnalogTachographData(List<TachographChartDetailsModel> tachographData, DriverDayActivity dayActivity)
        {
            if (tachographData != null)
            {
                var startTime = dayActivity.ActivityDayLocalTimeDate.ConvertToUniversalTime();
                var endTime = dayActivity.ActivityDayLocalTimeDate.ConvertToUniversalTime().AddDays(1);

                var activityTachographCharts =
                    tachographData.Where(
                        a =>
                            a.DayStartDate.HasValue && a.DayEndDate.HasValue && a.DayEndDate.Value > startTime
                            && a.DayStartDate.Value < endTime).ToList();

                dayActivity.HasAnalogTachographData = activityTachographCharts?.Count > 0;
                dayActivity.TachographChartIds = activityTachographCharts?.Select(c => c.TachographChartId).ToList();
            }
        }

        /// <summary>
        /// A day has an attestation when one starts within 24 hours of its UTC midnight, or starts
        /// at or before that midnight and ends after it. Example: one from 20:00 the day before to
        /// 03:00 matches through the second test. When several match, the type of the first in list
        /// order is used.
        /// </summary>
        private void DecorateWithAttestationData(List<ObvoRa.DataModel.Containers.Attestation.DriverAttestation> attestations, DateTime currentDate, DriverDayActivity dayActivity)
        {
            var currentDateUtc = currentDate.ConvertToUniversalTime();

            var attestationForCurrentDay = attestations.Where(
                    a =>
                        (a.StartTime >= currentDateUtc && a.StartTime < currentDateUtc.AddHours(24))
                        || (a.StartTime <= currentDateUtc && a.EndTime > currentDateUtc));
            if (attestationForCurrentDay.Any())
            {
                dayActivity.HasAttestation = true;
                dayActivity.AttestationType = attestationForCurrentDay.First().Type;
            }
            else
            {
                dayActivity.HasAttestation = false;
            }
        }

        /// <summary>
        /// Only year, month and day are compared, so times on contract dates are ignored. Contracts
        /// without an end date never set IsContractEndDate, and annexes from every contract are
        /// checked together.
        /// </summary>
        private void DecorateWithContractsData(
            DriverContractsModel driverContractsModel,
            DriverDayActivity dayActivity)
        {
            dayActivity.IsContractStartDate = driverContractsModel.Contracts.Any(
                c => c.StartDate.Year == dayActivity.ActivityDayLocalTimeDate.Year &&
                     c.StartDate.Month == dayActivity.ActivityDayLocalTimeDate.Month &&
                     c.StartDate.Day == dayActivity.ActivityDayLocalTimeDate.Day);
            dayActivity.IsContractEndDate = driverContractsModel.Contracts.Any(
                c => c.EndDate != null && c.EndDate.Value.Year == dayActivity.ActivityDayLocalTimeDate.Year &&
                     c.EndDate.Value.Month == dayActivity.ActivityDayLocalTimeDate.Month &&
                     c.EndDate.Value.Day == dayActivity.ActivityDayLocalTimeDate.Day);
            dayActivity.IsAnnexDate = driverContractsModel.Contracts.SelectMany(c => c.Annexes).Any(
                a => a.StartDate.Year == dayActivity.ActivityDayLocalTimeDate.Year &&
                     a.StartDate.Month == dayActivity.ActivityDayLocalTimeDate.Month &&
                     a.StartDate.Day == dayActivity.ActivityDayLocalTimeDate.Day);
        }

        /// <summary>
        /// Two calendar models match when their drivers match by id; other must not be null.
        /// </summary>
        public bool EqualsId(DriverCalendarModel other)
        {
            return GetId().EqualsId(other.GetId());
        }

        public Driver GetId()
        {
            return Driver;
        }
    }
}
