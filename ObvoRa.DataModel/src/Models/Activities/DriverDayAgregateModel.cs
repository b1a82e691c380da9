/*
 * Assembles the per-day view of one driver for a requested local period. Days from card and
 * vehicle activities are merged with days on which a card file was downloaded. That result is then
 * merged with days derived from violations and cut to the requested range. The driver passed to
 * the constructor is the model's identity and the subject of every load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.Models.CardReader;

namespace ObvoRa.DataModel.Models.Activities
{
    public class DriverDayAgregateModel : IDriverDayAgregateModel, IIdentifiable<DriverDayAgregateModel, Driver>
    {
        private readonly IDriverCardFileModel _driverCardFileModel;
        private readonly IViolationRetriever _violationRetriever;
        private readonly IActivitiesLoader _activitiesLoder;
        private readonly IVehicleActivitiesLoader _vehicleActivitiesLoader;
        public Driver Driver { get; private set; }

        public DriverDayAgregateModel(
            IUnitOfWorkFactory unitOfWorkFactory,
            IViolationRetriever violationRetriever,
            IActivitiesLoader activitiesLoder,
            IVehicleActivitiesLoader vehicleActivitiesLoader,
            Driver driver)
        {
            Driver = driver;
            _driverCardFileModel = new DriverCardFileModel(unitOfWorkFactory, driver);
            _violationRetriever = violationRetriever;
            _activitiesLoder = activitiesLoder;
            _vehicleActivitiesLoader = vehicleActivitiesLoader;
            
        }



        /// <summary>
        /// startDate and endDate are local. They are converted for loading, but the final filter
        /// compares local day dates against them and keeps days in [startDate, endDate). Example:
        /// day 1 00:00 to day 3 00:00 keeps day 1 and day 2.
        /// </summary>
        public List<DriverDayActivity> GetDayActivities(DateTime startDate, DateTime endDate)
        {
            var startTime = startDate.ConvertToUniversalTime();
            var endTime = endDate.ConvertToUniversalTime();

            var activitiesDays = GetDayActivitiesBasedOnActivities(startTime, endTime);
            var violationDays = GetDayActivitiesBasedOnViolations(startTime, endTime);

            var merged = DayActivitiesMerge.Merge(activitiesDays, violationDays);

            return merged.Where(x => x.ActivityDayLocalTimeDate >= startDate && x.ActivityDayLocalTimeDate < endDate).ToList();
        }

        List<DriverDayActivity> GetDayActivitiesBasedOnActivities(DateTime startDate, DateTime endDate)
        {
            // A new aggregator is built from the stored loaders on each call, so it carries no
            // state between calls.
            var activityDayAgregator = new DriverDayActivityAgregator(_activitiesLoder, _vehicleActivitiesLoader);
            var activityDays = activityDayAgregator.GetDayActivitiesBasedOnActivityModel(Driver, startDate, endDate);

            var cardFileDays = GetCardFileLoadDayActivities();

            return DayActivitiesMerge.Merge(activityDays, cardFileDays);
        }

        private List<DriverDayActivity> GetDayActivitiesBasedOnViolations(DateTime startDate, DateTime endDate)
        {
            var driverViolationCalculation = _violationRetriever.LoadCalculation(new List<Driver> { Driver }, startDate, endDate, true);
            var violationDayAgregator = new DriverDayViolationAgregator();

            return violationDayAgregator.GetDayActivitiesBasedOnViolationModel(driverViolationCalculation.Violations.Select(v => v.Violation).ToList(), endDate);
        }

        private List<DriverDayActivity> GetCardFileLoadDayActivities()
        {
            // RefreshModel runs before CardFiles is read, on every call.
            _driverCardFileModel.RefreshModel();
            var dals = _driverCardFileModel.CardFiles;

            // Both DownloadTime and PreviousDownloadTime count as read events. Grouping by Date
            // collapses several reads on one calendar day into one sorted entry, with the stored
            // time's date taken as is.
            var dates = dals.Where(i => i.DownloadTime.HasValue).Select(i => i.DownloadTime.Value)
                .Union(dals.Where(i => i.PreviousDownloadTime.HasValue).Select(i => i.PreviousDownloadTime.Value))
                .ToList().GroupBy(i => i.Date).Select(i => i.Key).OrderBy(i => i.Date).ToList();

            var distinctDailyCardReads = new List<DriverDayActivity>();
            foreach (var d in dates)
            {
                distinctDailyCardReads.Add(new DriverDayActivity() { ActivityDayLocalTimeDate = d, DriverCardReadEvent = true });
            }

            return distinctDailyCardReads;
        }

        public bool EqualsId(DriverDayAgregateModel other)
        {
            // Identity is the driver alone, so two models for the same driver compare equal, and a
            // null other throws.
            return GetId().EqualsId(other.GetId());
        }

        public Driver GetId()
        {
            return Driver;
        }

    }
}
