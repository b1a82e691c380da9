/*
 * Stores a driver's out-of-scope events through the shared unit of work, converting each domain
 * object to its entity form before writing. Loading is handed to a new OutOfScopeStorage bound to
 * the same unit of work and driver, and the result is copied into a list. Adding and updating both
 * require the driver to have a nonzero id first, but deleting does not check it. Each of the three
 * write methods returns at once on a null or empty collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class DriverSourceOutOfScopesStorage : IUserModifiedEventsStorage<OutOfScope>
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverSourceOutOfScopesStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            _unitOfWork = unitOfWork;
            Driver = driver;
        }

        public Driver Driver { get; private set; }

        public ICollection<OutOfScope> LoadUserModifiedEvents()
        {
            var oufOfScopeStorage = new OutOfScopeStorage(_unitOfWork, Driver);

            return oufOfScopeStorage.LoadOutOfScopes().ToList();
        }

        public void AddRange(ICollection<OutOfScope> oufOfScopes)
        {
            // Null or empty input does nothing, so the driver check below never runs for it.
            if (oufOfScopes == null || !oufOfScopes.Any()) return;
            
            // A driver whose id is 0 stops the call here, before any entity reaches the unit of
            // work.
            ThrowExceptionIfNoDriverExist((int) Driver.DriverId);
            var lastDriverCardId = Driver.LastValidDriverCard?.DriverCardId;

            var oufOfScopeEntities = oufOfScopes.Select(ev => ev.ConvertToEntity()).ToList();
            // Ids carried over from the domain objects are cleared, so the added entities do not
            // keep them.
            oufOfScopeEntities.ForEach(activity => { activity.DriverOutOfScopeEntityId = 0; });
            _unitOfWork.DriverOutOfScopes.Add(oufOfScopeEntities);
        }
        public void UpdateRange(ICollection<OutOfScope> outOfScopes)
        {
            if (outOfScopes == null || !outOfScopes.Any()) return;

            ThrowExceptionIfNoDriverExist((int) Driver.DriverId);
            var lastDriverCardId = Driver.LastValidDriverCard?.DriverCardId;

            // Unlike AddRange, converted entities keep their ids and are passed to Update one at a
            // time.
            foreach (var activity in outOfScopes.Select(ev => ev.ConvertToEntity()))
            {
                _unitOfWork.DriverOutOfScopes.Update(activity);
            }
        }
        public void DeleteRange(ICollection<OutOfScope> outOfScopes)
        {
            if (outOfScopes == null || !outOfScopes.Any()) return;

            // Domain OutOfScopeId is matched against DriverOutOfScopeEntityId. For example, events
            // with ids 4 and 9 delete the rows whose entity id is 4 or 9, and a repeated id
            // changes nothing.
            var idsToDelete = outOfScopes.Select(x => x.OutOfScopeId).ToList();

            _unitOfWork.DriverOutOfScopes.DeleteByExpression(x => idsToDelete.Contains(x.DriverOutOfScopeEntityId));
        }

        /// <summary>
        /// Only the value 0 counts as a missing driver. Every other id, negative ones included,
        /// passes.
        /// </summary>
        private void ThrowExceptionIfNoDriverExist(int driverId)
        {
            if (driverId == 0)
            {
                throw new Exception("W repozytorium brak kierowcy o podamym identyfikatorze");
            }
        }
    }
}
