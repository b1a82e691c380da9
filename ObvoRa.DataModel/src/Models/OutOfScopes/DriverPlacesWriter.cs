/*
 * Persists edits to a driver's places across two stores: user-modified records and the original
 * stored places. SaveDriverPlaceChanges sorts a list of edited places into adds, updates and
 * deletes on the user-modified store, then deletes every touched original from the place store.
 * RemoveUserChangesForDates reverses that for chosen days. It turns the days into periods,
 * restores the originals with UnDeleteRange, and removes the matching user-modified records inside
 * one unit of work that is committed once after all periods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Storage.Interfaces;


namespace ObvoRa.DataModel.Models.OutOfScopes
{
    public class DriverPlacesWriter : IDriverPlacesWriter
    {
        private readonly IDriverPlacesStorage _driverPlacesStorage;
        private readonly IUserModifiedEventsStorage<DriverPlace> _userModifiedStorage;
        private readonly DaysToPeriodConverter _daysToPeriodConverter;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public DriverPlacesWriter(
            IUnitOfWorkFactory unitOfWorkFactory,
            IUserModifiedEventsStorage<DriverPlace> userModifiedStorage,
            IDriverPlacesStorage driverPlacesStorage,
            DaysToPeriodConverter daysToPeriodConverter
        )
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _daysToPeriodConverter = daysToPeriodConverter;
            _driverPlacesStorage = driverPlacesStorage;
            _userModifiedStorage = userModifiedStorage;
        }

        public void SaveDriverPlaceChanges(IList<DriverPlace> driverPlaces)
        {
            // Because && binds tighter than ||, this reads as (PlaceId == 0 || (Touched &&
            // !IsModifiedByUser)) && !IsDeleted. It selects unsaved places and first-time edits of
            // originals.
            List<DriverPlace> newUserModifiedEvents = driverPlaces.Where(p => (p.PlaceId == 0 || p.Touched && !p.IsModifiedByUser) && !p.IsDeleted).ToList();

            // This selects already stored user-modified records that were edited again.
            List<DriverPlace> userModifiedToUpdate = driverPlaces.Where(p => p.PlaceId > 0 && p.IsModifiedByUser && p.Touched && !p.IsDeleted).ToList();

            // Only user-modified records are removed here. Deleted originals are handled by the
            // touched-originals step below.
            List<DriverPlace> userModifiedToDelete = driverPlaces.Where(p => p.IsDeleted && p.IsModifiedByUser).ToList();

            // Add new user modified events
            _userModifiedStorage.AddRange(newUserModifiedEvents);

            // Update user modified events
            _userModifiedStorage.UpdateRange(userModifiedToUpdate);

            // Delete user modified events
            _userModifiedStorage.DeleteRange(userModifiedToDelete);

            // Delete savedEvents
            List<DriverPlace> savedEventsToDelete = driverPlaces.Where(e => e.Touched && !e.IsModifiedByUser).ToList();
            // Touched originals are removed whether they were edited or deleted, since an edited
            // copy now sits in the user-modified store. RemoveUserChangesForDates restores them
            // through UnDeleteRange.
            _driverPlacesStorage.DeleteRange(savedEventsToDelete);
        }

        public void RemoveUserChangesForDates(Containers.Driver.Driver driver, List<DateTime> daysToRemove)
        {
            List<DriverEventsPeriod> driverEventsPeriods = _daysToPeriodConverter.ConvertDaysToPeriod(daysToRemove);
            // If the conversion yields no periods, no unit of work is opened and nothing changes.
            if (driverEventsPeriods.Count > 0)
            {
                using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    // The user-modified deletions go through a storage bound to this unit of work,
                    // so they become final only at Commit.
                    UserModifiedDriverPlaceStorage userModifiedStorage = new UserModifiedDriverPlaceStorage(unitOfWork);

                    foreach (var driverEventsPeriod in driverEventsPeriods)
                    {
                        _driverPlacesStorage.UnDeleteRange(driver, driverEventsPeriod.StartDate, driverEventsPeriod.EndDate);

                        var deletedUserModifiedEvents = userModifiedStorage.LoadUserModifiedEvents(new List<Containers.Driver.Driver> { driver}, driverEventsPeriod.StartDate, driverEventsPeriod.EndDate);
                        userModifiedStorage.DeleteRange(deletedUserModifiedEvents);
                    }
                    unitOfWork.Commit();
                }
            }
        }
    }
}
