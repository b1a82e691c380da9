/*
 * Supplies one tachograph slot's activities recorded on a vehicle for a time window, and caches
 * the result. The vehicle loader's results are cast to DriverActivity and filtered to the slot
 * fixed at construction. The list is reused while the requested bounds stay the same, so a tooltip
 * redrawn over the same range reads the vehicle only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.Activities
{
	public class ActivitiesForToolTipVehicleModel : IActivitiesForToolTipModel
	{
		private readonly IVehicleActivitiesLoader _activitiesLoader;
		private readonly DriverActivity.TachoSlot _slot;
		private readonly Vehicle _vehicle;
		private DateTime _endTime;
		private List<DriverActivity> _loadedActivities;
		private DateTime _startTime;

		public ActivitiesForToolTipVehicleModel(Vehicle vehicle, DriverActivity.TachoSlot slot,
			IVehicleActivitiesLoader activitiesLoader)
		{
			_activitiesLoader = activitiesLoader;
			_vehicle = vehicle;
			_slot = slot;
		}

		public List<DriverActivity> GetActivities(DateTime startTime, DateTime endTime)
		{
			// With no vehicle, an empty uncached list is returned.
			if (_vehicle == null)
				return new List<DriverActivity>();
			if (_loadedActivities == null || _startTime != startTime || _endTime != endTime)
			{
				// The slot filter is applied before caching, so the cached list never holds the
				// other slot's entries.
				_loadedActivities =
					_activitiesLoader.LoadVehicleActivities(_vehicle, startTime, endTime, true)
						.Cast<DriverActivity>().Where(x => x.Slot == _slot).ToList();
				_startTime = startTime;
				_endTime = endTime;
			}
			return _loadedActivities;
		}
	}
}
