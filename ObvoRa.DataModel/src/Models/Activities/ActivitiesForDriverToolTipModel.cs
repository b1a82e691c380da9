/*
 * Supplies a driver's activities for a time window and caches the last result. A repeat call with
 * the same start and end returns the same list instance without reloading. Any other window
 * reloads the activities and replaces the cache.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.Activities
{
	public class ActivitiesForDriverToolTipModel : IActivitiesForToolTipModel
	{
		private readonly IActivitiesLoader _activitiesLoader;
		private readonly Driver _driver;
		private DateTime _endTime;
		private List<DriverActivity> _loadedActivities;
		private DateTime _startTime;

		public ActivitiesForDriverToolTipModel(Driver driver, IActivitiesLoader activitiesLoader)
		{
			_activitiesLoader = activitiesLoader;
			_driver = driver;
		}

		public List<DriverActivity> GetActivities(DateTime startTime, DateTime endTime)
		{
			// With no driver an empty list is returned, and nothing is cached, so each call gets a
			// new list.
			if (_driver == null)
				return new List<DriverActivity>();
			// The cache is reused only when both bounds match exactly. For example, 08:00–10:00
			// followed by 08:00–10:01 loads again.
			if (_loadedActivities == null || _startTime != startTime || _endTime != endTime)
			{
				_loadedActivities = _activitiesLoader.LoadActivities(_driver, startTime, endTime, true);
				_startTime = startTime;
				_endTime = endTime;
			}
			return _loadedActivities;
		}
	}
}
