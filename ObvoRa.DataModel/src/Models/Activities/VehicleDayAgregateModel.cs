/*
 * Assembles the day view for one vehicle by combining days built from loaded tachograph activities
 * with marker days for each date on which a card file was downloaded. The caller's range is
 * converted to UTC for loading, while the final filter compares local day dates against the
 * original bounds. The model is identified by its vehicle, and a card file model for that vehicle
 * is created once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    public class VehicleDayAgregateModel : IVehicleDayAgregateModel, IIdentifiable<VehicleDayAgregateModel, Vehicle>
    {
        private readonly IVehicleCardFileModel _vehicleCardFileModel;
        private readonly IVehicleActivitiesLoader _vehicleActivitiesLoader;

        public Vehicle Vehicle { get; private set; }

        public VehicleDayAgregateModel(IUnitOfWorkFactory unitOfWorkFactory, IVehicleActivitiesLoader vehicleActivitiesLoader, Vehicle vehicle)
        {
            _vehicleActivitiesLoader = vehicleActivitiesLoader;
            Vehicle = vehicle;

            _vehicleCardFileModel = new VehicleCardFileModel(unitOfWorkFactory, vehicle);
        }


        /// <summary>
        /// Activity days and card-file marker days are merged first and then cut to the range, with
        /// startDate inclusive and endDate exclusive. For example, a range from the 1st to the 3rd
        /// keeps days dated the 1st and the 2nd.
        /// </summary>
        public List<VehicleDayActivity> GetDayActivities(DateTime startDate, DateTime endDate)
        {
            var startDateInUtc = startDate.ConvertToUniversalTime();
            var endDateInUtc = endDate.ConvertToUniversalTime();

            var agregator = new VehicleDayActivityAgregator(_vehicleActivitiesLoader);
            var activityDayActivities = agregator.GetDayActivitiesBasedOnActivityModel(Vehicle, startDateInUtc, endDateInUtc);
            var cardFileDayActivities = GetCardFileLoadDayActivities();

            return DayActivitiesMerge.Merge(activityDayActivities, cardFileDayActivities).Where(x => x.ActivityDayLocalTimeDate >= startDate && x.ActivityDayLocalTimeDate < endDate).ToList();
        }


        /// <summary>
        /// Two models are equal when their vehicles compare equal through the vehicle's own
        /// EqualsId.
        /// </summary>
        public bool EqualsId(VehicleDayAgregateModel other)
        {
            return GetId().EqualsId(other.GetId());
        }

        public Vehicle GetId()
        {
            return Vehicle;
        }

        private List<VehicleDayActivity> GetCardFileLoadDayActivities()
        {
            // The card file list is refreshed on each call, so new downloads show up without
            // rebuilding this model.
            _vehicleCardFileModel.RefreshModel();

            var vehicleCardFiles = _vehicleCardFileModel.CardFiles;

            // Both the current and the previous download time of each file contribute a date, and
            // Union removes exact duplicate timestamps.
            var result = vehicleCardFiles.Where(i => i.DownloadTime.HasValue).Select(i => i.DownloadTime.Value).Union(vehicleCardFiles.Where(i => i.PreviousDownloadTime.HasValue).Select(i => i.PreviousDownloadTime.Value)).ToList();
            // Grouping by Date reduces several downloads on one day to a single entry, in
            // ascending order.
            var dates = result.GroupBy(i => i.Date).Select(i => i.Key.Date).OrderBy(i => i.Date).ToList();

            var activities = new List<VehicleDayActivity>();
            foreach (var date in dates)
            {
                // Marker days carry only the date and the read-event flag.
                activities.Add(new VehicleDayActivity {ActivityDayLocalTimeDate = date, TachographReadEvent = true});
            }

            return activities;
        }
    }
}
