/*
 * Staging model for objects read from cards. Supplied large objects are exposed through the
 * Existing, NotExisting and Ignored id collections, which callers adjust with Add, Remove,
 * AssignTo, Ignore, Undo and Restrict; CommitChanges then hands the model to an IObjectSaver.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface IObjectsLoadModel<TLarge, TId>
        where TLarge : IIdentifiable<TLarge, TId>
        where TId : IUniqueId<TId>, IMeaningEquatable<TId>, IActivable
    {
        int ExistingCount { get; }
        void ClearContent();
        void SupplyModel(IEnumerable<TLarge> largeObjectCollection);
        /// <summary>
        /// Takes the same progress callback and isPro flag as IObjectSaver.SaveToStorage, which
        /// accepts this model type.
        /// </summary>
        IEnumerable<IRefreshableWithId> CommitChanges(IObjectSaver<TLarge, TId> saver, System.Action<SavingInfo> percentageAction, bool isPro);
        void AddRelated(IEnumerable<TLarge> largeObjectCollection);
        void RemoveRelated(IEnumerable<TLarge> largeObjectCollection);

        ObservableCollection<TId> Existing { get; }
        ObservableCollection<TId> NotExisting { get; }
        ObservableCollection<TId> Ignored { get; }
        void Add(TId objectIdToAdd);
        void Remove(TId objectIdToRemove);
        /// <summary>
        /// Pairs a new id with an existing id.
        /// </summary>
        void AssignTo(TId newObjectId, TId existingObjectId);
        void Ignore(TId objectIdToIgnore);
        void Undo(TId objectId);
        /// <summary>
        /// dataVisibleSince is nullable, and GetSinceDateRestrict returns the same nullable type
        /// for an object.
        /// </summary>
        void Restrict(TId objectId, System.DateTime? dataVisibleSince);
        TLarge GetDetails(TId objectId);
        int GetNewDaysCount(TId objectId);
        System.DateTime? GetSinceDateRestrict(TId objectId);
    }
}
