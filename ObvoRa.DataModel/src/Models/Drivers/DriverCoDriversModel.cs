/*
 * Finds the drivers who shared a vehicle with the crew activities passed in. GetRelatedDrivers
 * splits the crew entries into unbroken runs on one vehicle and slot. Each run goes to
 * GetCoDriversForActivities, which opens a connection and asks the merged activity storage for
 * co-drivers over the run's whole time span. The formatted variant joins the sorted, distinct
 * names of those drivers.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Drivers {
	public class DriverCoDriversModel {
		private readonly IUnitOfWorkFactory _unitOfWorkFactory;

		public DriverCoDriversModel(IUnitOfWorkFactory unitOfWorkFactory) {
			_unitOfWorkFactory = unitOfWorkFactory;
		}

		public List<Driver> GetRelatedDrivers(List<DriverActivity> activities) {
			var result = new List<Driver>();
			if (activities == null)
				return result;

			IEnumerable<DriverActivity> crewList = activities.Where(x => x.Crew);

			// An entry joins the current run only when its vehicle and slot match the last entry's
			// and it starts exactly where that entry ended, so input order matters; for example, A
			// (vehicle 1, 8:00–10:00) followed by B (vehicle 1, 10:00–12:00) forms one run queried
			// from 8:00 to 12:00.
			List<DriverActivity> continousList = new List<DriverActivity>();
			foreach (DriverActivity item in crewList) {
				if (!continousList.Any() ||
				    (continousList.Last().VehicleIdentificationId == item.VehicleIdentificationId &&
				     continousList.Last().Slot == item.Slot && continousList.Last().EndTime == item.StartTime))
					continousList.Add(item);
				else {
					result.AddRange(GetCoDriversForActivities(continousList));
					continousList.Clear();
					continousList.Add(item);
				}
			}

			if (continousList.Any())
				result.AddRange(GetCoDriversForActivities(continousList));

			return result.Distinct().ToList();
		}

		public string GetRelatedDriversFormatted(List<DriverActivity> activities) {
			IEnumerable<string> drivers = GetRelatedDrivers(activities).Select(x => x.FullName);

			return string.Join(", ", drivers.Distinct().OrderBy(x => x).ToList());
		}

		private List<Driver> GetCoDriversForActivities(
			List<DriverActivity> activitiesForVehicle) {
			if (!activitiesForVehicle.Any())
				return new List<Driver>();

			using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true)) {
				var coWorkerStorage = new MergedDriverActivityStorage(connection);

				return coWorkerStorage.LoadCoDriversInPeriod(activitiesForVehicle.First().StartTime, activitiesForVehicle.Last().EndTime,
						activitiesForVehicle.First().Slot, activitiesForVehicle.First().VehicleIdentificationId)
					.ToList();
			}
		}
	}
}
