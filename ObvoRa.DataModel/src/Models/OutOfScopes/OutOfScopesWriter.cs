/*
 * Keeps the storage of user-made out-of-scope periods in step with the edited collection, and can
 * roll user changes back for chosen days. SaveOutOfScopeChanges matches events by OutOfScopeId.
 * Edited events that are not yet stored are added, stored ones with different content are updated,
 * and stored ones missing from the collection are deleted. RemoveUserChangesForDates turns the
 * days into periods, removes the model's current events in them, and copies the source events for
 * those periods back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.OutOfScopes
{
	public class OutOfScopesWriter : IOutOfScopesWriter
	{
		private readonly DriverEventsWriterModel<OutOfScope> _eventsWriter;
		private readonly IOutOfScopeModel _outOfScopeModel;
		private readonly IOutOfScopeStorage _outOfScopeStorage;
		private readonly IUserModifiedEventsStorage<OutOfScope> _userModifiedStorage;

		public OutOfScopesWriter(IUserModifiedEventsStorage<OutOfScope> userModifiedStorage,
			IOutOfScopeModel outOfScopeModel, IOutOfScopeStorage outOfScopeStorage)
		{
			_outOfScopeModel = outOfScopeModel;
			_eventsWriter = new DriverEventsWriterModel<OutOfScope>(userModifiedStorage);
			_outOfScopeStorage = outOfScopeStorage;
			_userModifiedStorage = userModifiedStorage;
		}

		public void SaveOutOfScopeChanges(IList<OutOfScope> outOfScopes)
		{
			// Only events flagged IsModifiedByUser are considered for adding or updating.
			var modifiedOutacopes = outOfScopes.Where(newEvent => newEvent.IsModifiedByUser).ToList();

			var userModifiedEvents = _userModifiedStorage.LoadUserModifiedEvents();
			// Ids of zero or below are left out, so a stored event can only be matched by a
			// positive id. ToDictionary throws if the same id occurs twice here or in the stored
			// events.
			var eventsFromModel = outOfScopes.Where(x => x.OutOfScopeId > 0).ToDictionary(x => x.OutOfScopeId, x => x);
			var userDictionary = userModifiedEvents.ToDictionary(x => x.OutOfScopeId, x => x);

			var addedList = new List<OutOfScope>();
			var editedList = new List<OutOfScope>();
			var deletedList = new List<OutOfScope>();

			foreach (var modifiedEvent in modifiedOutacopes)
			{
				if (userDictionary.ContainsKey(modifiedEvent.OutOfScopeId))
				{
					// A stored event that is unchanged in content is skipped, and no storage call
					// is made for it.
					if (!modifiedEvent.ContentEquals(userDictionary[modifiedEvent.OutOfScopeId]))
						editedList.Add(modifiedEvent);
					continue;
				}

				// Unmatched events of zero length are not added.
				if (modifiedEvent.StartTime != modifiedEvent.EndTime)
					addedList.Add(modifiedEvent);
			}

			foreach (var userModifiedEvent in userModifiedEvents)
			{
				// A stored event is deleted whenever no collection event with a positive id has
				// its id, whatever its IsModifiedByUser flag.
				if (!eventsFromModel.ContainsKey(userModifiedEvent.OutOfScopeId))
					deletedList.Add(userModifiedEvent);
			}

			_userModifiedStorage.AddRange(addedList);
			// Zero-length edits are dropped here, so the stored version stays as it was rather
			// than being deleted.
			_userModifiedStorage.UpdateRange(editedList.Where(x => x.StartTime != x.EndTime).ToList());
			_userModifiedStorage.DeleteRange(deletedList);
		}

		public void RemoveUserChangesForDates(List<DateTime> daysToRemove)
		{
			var currentOutOfScopes = _outOfScopeModel.OutOfScopes.ToList();
			var sourceOutOfscopes = _outOfScopeStorage.LoadOutOfScopes().ToList();

			var periodFinder = new DriverEventsPeriodFinder();
			var periods = periodFinder.GetPeriodForDays(daysToRemove);
			// Current events are removed before the source events are copied, so copied entries
			// are not themselves removed.
			_eventsWriter.RemoveEventsForPeriod(periods, currentOutOfScopes);
			_eventsWriter.CopySourceEventsForPeriod(periods, sourceOutOfscopes);
		}
	}
}
