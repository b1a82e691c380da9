/*
 * Inserts a user-created activity into a list kept sorted by start time. It marks the activity as
 * changed and user-modified.
 */
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Models.Activities
{
	public class DriverActivityCollectionModifier
	{
		private readonly List<DriverActivity> _activities;

		public DriverActivityCollectionModifier(List<DriverActivity> activities)
		{
			_activities = activities;
		}

		public void AddNewActivity(DriverActivity newActivity)
		{
			InsertNewActivity(newActivity);
		}

		private void InsertNewActivity(DriverActivity newActivity)
		{
			// The insert position is one past the index returned for the new start time, and then
			// clamped to the range 0 through Count, so Insert never gets an out-of-range index.
			int index = _activities.SortedListGetFirstLessOrEqualStartTimeBased(newActivity.StartTime) + 1;
			if (index < 0)
				index = 0;
			if (index > _activities.Count)
				index = _activities.Count;
			newActivity.Changed = true;
			newActivity.IsModifiedByUser = true;
			_activities.Insert(index, newActivity);
		}
	}
}
