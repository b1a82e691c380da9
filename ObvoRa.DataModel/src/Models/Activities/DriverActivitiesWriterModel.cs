/*
 * Removes a driver's events that overlap given periods, and can leave NoData placeholders in their
 * place. It then writes the deletions and additions to the user-modified events storage.
 * RemoveEventsForPeriod resets the pending lists, processes each period for the Driver slot and
 * then the CoDriver slot, and flushes everything at the end. Removed events are taken out of the
 * caller's existingEvents list, and placeholders are added to it, so later periods in the same
 * call see the updated collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
	internal class DriverActivitiesWriterModel<TEventType>
		where TEventType : DriverActivity, IContentComparable<TEventType>
	{
		private readonly IUserModifiedEventsStorage<TEventType> _userModifiedEventsStorage;
		private IList<TEventType> _eventsToAdd;
		private IList<TEventType> _eventsToDelete;
		private IList<TEventType> _eventsToModify;

		public DriverActivitiesWriterModel(IUserModifiedEventsStorage<TEventType> userModifiedEventsStorage)
		{
			_userModifiedEventsStorage = userModifiedEventsStorage;
		}

		public bool RemoveEventsForPeriod(List<DriverEventsPeriod> periodsToRemove,
			List<TEventType> existingEvents, bool createNewActivity = false)
		{
			// The result is true if any period removed at least one event in either slot.
			bool eventsRemoved = false;
			InitEventsLists();
			foreach (var period in periodsToRemove)
			{
				eventsRemoved |= RemoveEventsForSlot(existingEvents, createNewActivity, period,
					DriverActivity.TachoSlot.Driver);
				eventsRemoved |= RemoveEventsForSlot(existingEvents, createNewActivity, period,
					DriverActivity.TachoSlot.CoDriver);
			}
			SaveEventsChanges();
			return eventsRemoved;
		}

		private bool RemoveEventsForSlot(List<TEventType> existingEvents, bool createNewActivity,
			DriverEventsPeriod period, DriverActivity.TachoSlot slot)
		{
			var eventsForDeletion = FindEventsForDeletion(existingEvents, period, slot);
			return RemoveEvents(existingEvents, createNewActivity, eventsForDeletion, slot);
		}

		private bool RemoveEvents(List<TEventType> existingEvents, bool createNewActivity, List<TEventType> eventsToDelete,
			DriverActivity.TachoSlot slot)
		{
			bool eventsDeleted = false;
			// The Select is lazy, and this foreach is what runs each removal. Iteration is over
			// the separate deletion list, so changing existingEvents inside the loop is allowed.
			// An empty deletion list leaves the result false.
			foreach (bool deletedItem in eventsToDelete.Select(itemToDelete =>
				{
					RemoveActivity(itemToDelete, existingEvents);
					if (createNewActivity)
						CreateNewActivity(existingEvents,
							new DriverEventsPeriod(itemToDelete.StartTime, itemToDelete.EndTime), slot);
					return true;
				}))
				eventsDeleted = deletedItem;
			return eventsDeleted;
		}

		private List<TEventType> FindEventsForDeletion(List<TEventType> existingEvents, DriverEventsPeriod period,
			DriverActivity.TachoSlot slot)
		{
			// The overlap test is strict on both ends, so an event that ends exactly at the period
			// start is kept. NoData entries sourced from Removal are skipped, so placeholders made
			// by an earlier period are never deleted again.
			return (from e in existingEvents
					where e.EndTime > period.StartDate && e.StartTime < period.EndDate
					where
						(e.Type != DriverActivity.ActivityTypes.NoData ||
						 (e.Type == DriverActivity.ActivityTypes.NoData && e.Source != DriverActivity.SourceType.Removal))
					where (e.Slot == slot)
					select e).ToList();
		}

		private void RemoveActivity(TEventType itemToDelete, List<TEventType> existingEvents)
		{
			existingEvents.Remove(itemToDelete);
			_eventsToDelete.Add(itemToDelete);
		}

		protected virtual TEventType CreateNewActivity(DriverEventsPeriod period,
			DriverActivity.ActivityTypes activityType = DriverActivity.ActivityTypes.NoData,
			DriverActivity.TachoSlot slot = DriverActivity.TachoSlot.Driver)
		{
			// The object built is a plain DriverActivity marked with the Removal source, which is
			// what FindEventsForDeletion uses to recognise placeholders.
			return new DriverActivity
			{
				StartTime = period.StartDate,
				EndTime = period.EndDate,
				Type = activityType,
				Slot = slot,
				Source = DriverActivity.SourceType.Removal
			} as TEventType;
		}

		private void CreateNewActivity(List<TEventType> existingEvents, DriverEventsPeriod period,
			DriverActivity.TachoSlot slot)
		{
			// Zero-length events get no placeholder.
			if (period.StartDate == period.EndDate)
				return;
			var newActivity = CreateNewActivity(period, slot: slot);
			// Touching placeholders are merged. For example, removing 08:00–09:00 and then
			// 09:00–10:00 in the same slot extends the first NoData entry to 10:00 instead of
			// adding a second one.
			if (_eventsToAdd.Any() && _eventsToAdd.Last().Type == newActivity.Type &&
				_eventsToAdd.Last().Slot == slot &&
				_eventsToAdd.Last().EndTime == newActivity.StartTime)
			{
				_eventsToAdd.Last().EndTime = newActivity.EndTime;
				return;
			}
			existingEvents.Add(newActivity);
			_eventsToAdd.Add(newActivity);
		}

		private void InitEventsLists()
		{
			_eventsToAdd = new List<TEventType>();
			_eventsToDelete = new List<TEventType>();
			_eventsToModify = new List<TEventType>();
		}

		/// <summary>
		/// Deletions are written first, then updates, then additions.
		/// </summary>
		private void SaveEventsChanges()
		{
			_userModifiedEventsStorage.DeleteRange(_eventsToDelete);
			_userModifiedEventsStorage.UpdateRange(_eventsToModify);
			_userModifiedEventsStorage.AddRange(_eventsToAdd);
		}
	}
}
