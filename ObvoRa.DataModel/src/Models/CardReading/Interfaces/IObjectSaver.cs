/*
 * Saves objects from a load model and exposes the ids that were new or modified. SaveToStorage
 * takes the load model, a progress callback and an isPro flag and returns refreshable models with
 * ids. AddInactiveObjectsToStorageIfNotExist works inside a unit of work that the caller supplies.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface IObjectSaver<TLarge, TId> 
        where TLarge : IIdentifiable<TLarge, TId> 
        where TId : IUniqueId<TId>, IMeaningEquatable<TId>, IActivable {
        IEnumerable<IRefreshableWithId> SaveToStorage(IObjectsLoadModel<TLarge, TId> objectsLoadModel, System.Action<SavingInfo> percentageAction, bool isPro);
        ICollection<TId> AddInactiveObjectsToStorageIfNotExist(ICollection<TId> toAddObjects, IUnitOfWork unitOfWork);

        /// <summary>
        /// New Objects that were added to relation
        /// </summary>
        IEnumerable<TId> NewObjects { get; }

        /// <summary>
        /// Existing Modified Objects in relation
        /// </summary>
        IEnumerable<TId> ModifiedObjects { get; }
    }
}
