/*
 * Holds loaded "large" objects and sorts their ids into three observable lists, Existing,
 * NotExisting and Ignored, by whether storage already has them and whether they are active.
 * SupplyModel merges a new batch with the held objects through the abstract MergeObjects, asks
 * storage about the changed ones, copies restriction dates, recounts brand-new days, sorts ids
 * into the lists, and then passes objects that are not related-only to the related model. Add,
 * Ignore, Undo, AssignTo, Remove and Restrict move single ids between lists, and CommitChanges
 * hands the whole model to a saver. Ids are matched throughout by IsTheSame, not by reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.CardReading.Interfaces;

namespace ObvoRa.DataModel.Models.CardReading
{
    public abstract class CommonLoadModel<TLarge, TId> : IObjectsLoadModel<TLarge, TId> where TLarge : IIdentifiable<TLarge, TId> where TId : IUniqueId<TId>, IMeaningEquatable<TId>, IActivable
    {
        /// <summary>
        /// Held objects; SupplyModel replaces the whole content with the merge result, and every
        /// lookup matches on GetId through IsTheSame.
        /// </summary>
        protected readonly List<TLarge> Objects = new List<TLarge>();

        /// <summary>
        /// Cached day counts per object; storage days are read once per object and kept until
        /// Remove or ClearContent.
        /// </summary>
        private readonly List<ObjectDays> _objectsDays = new List<ObjectDays>();
        /// <summary>
        /// Ids the user ignored; SupplyModel uses this so an object still absent from storage stays
        /// in Ignored on later loads.
        /// </summary>
        private readonly Collection<TId> _objectsEverIgnored = new Collection<TId>();
        /// <summary>
        /// Ids returned by AssignAndMerge, kept so that a later AssignTo of the same id can pass
        /// the earlier one back as oryginalObjectId.
        /// </summary>
        private readonly Collection<TId> _objectsOriginalBeforAssign = new Collection<TId>();

        #region Constructor

        protected CommonLoadModel()
        {
            // The lists are created once and only emptied afterwards, so bindings to these
            // instances stay valid.
            Existing = new ObservableCollection<TId>();
            NotExisting = new ObservableCollection<TId>();
            Ignored = new ObservableCollection<TId>();
        }

        #endregion Constructor

        #region Abstract sata source access methods

        public abstract IEnumerable<ObjectLargeChanged> MergeObjects(IEnumerable<TLarge> existingLargeObjects, IEnumerable<TLarge> newLargeObjects);

        public abstract TId GetExistingObjectFromStorage(TId objectToGet);

        public abstract void SupplyRelatedLoadModelWithRelatedObjects(TLarge objectLarge);

        #endregion Abstract sata source access methods

        #region Abstract methods

        protected abstract TLarge RestrictObjectData(TLarge objectLarge, DateTime? sinceRestrict);

        protected abstract bool IsObjectRelatedOnly(TLarge objectLarge);

        protected abstract DateTime? GetObjectRestrictionDate(TId objectId);

        protected abstract void SetObjectRestrictionDate(TLarge objectLarge, DateTime? restrictionDate);

        protected abstract List<DateTime> GetNewLoadedDays(TId objectId);

        protected abstract List<DateTime> GetAlreadyInStorageDays(TId objectId);

        protected abstract TId AssignAndMerge(TLarge objectLarge, TId oryginalObjectId, TId existingObjectId);

        #endregion Abstract methods

        #region Collections managment methods

        public ObservableCollection<TId> Existing { get; private set; }

        public ObservableCollection<TId> NotExisting { get; private set; }

        public ObservableCollection<TId> Ignored { get; private set; }

        /// <summary>
        /// Resets every internal list and all three observable lists.
        /// </summary>
        public virtual void ClearContent()
        {
            Objects.Clear();
            _objectsDays.Clear();
            _objectsEverIgnored.Clear();
            _objectsOriginalBeforAssign.Clear();

            Existing.Clear();
            NotExisting.Clear();
            Ignored.Clear();
        }

        #endregion Collections managment methods

        #region Supply the model with object collection

        public void SupplyModel(IEnumerable<TLarge> largeObjectCollection)
        {
            var collection = largeObjectCollection as IList<TLarge> ?? largeObjectCollection.ToList();
            // ToList is needed because MergeObjects reads Objects itself and Objects is cleared
            // next; a lazy result would read an emptied list.
            var mergedObjects = MergeObjects(Objects, collection).ToList();

            Objects.Clear();
            Objects.AddRange(mergedObjects.Select(i => i.ObjectLarge));

            // Only entries flagged Changed are reclassified; ToList forces the lazy marking, so
            // storage is queried once per id before the lists are used.
            var objectIdCollection = MarkExistingAndActiveObjects(mergedObjects.Where(i => i.Changed).Select(i => i.ObjectLarge.GetId())).ToList();
            // For ids not found in storage Restriction stays null, so a restriction set earlier on
            // those objects is cleared.
            ActualizeRestrictionDate(objectIdCollection);

            RecalculateNewDaysCount(objectIdCollection.Select(i => i.ObjectId).ToList());

            foreach (var objectItem in objectIdCollection)
            {
                var details = GetDetails(objectItem.ObjectId);
                // Example: found in storage and active goes to Existing, found but inactive goes
                // to Ignored, and not found goes to NotExisting unless it was ever ignored or is
                // ignored by default.
                if (objectItem.Exist && objectItem.ObjectId.IsActive)
                {
                    AddIdentificationToCollection(Existing, objectItem.ObjectId);
                }
                else if (objectItem.Exist && !objectItem.ObjectId.IsActive)
                {
                    AddIdentificationToCollection(Ignored, objectItem.ObjectId);
                }
                else
                {
                    // An object that is not related-only loses its earlier ignore mark, so it
                    // lands in NotExisting unless IsIgnoredByDefault says otherwise; related-only
                    // objects keep their ignore memory.
                    if (!IsObjectRelatedOnly(details))
                    {
                        RemoveIdentificationFromCollection(_objectsEverIgnored, objectItem.ObjectId);
                        RemoveIdentificationFromCollection(Ignored, objectItem.ObjectId);
                    }
                    if (_objectsEverIgnored.Any(i => i.IsTheSame(objectItem.ObjectId)) || IsIgnoredByDefault(objectItem.ObjectId))
                    {
                        AddIdentificationToCollection(Ignored, objectItem.ObjectId);
                    }
                    else
                    {
                        AddIdentificationToCollection(NotExisting, objectItem.ObjectId);
                    }
                }
            }

            // Related objects are supplied only after every id has been sorted, and only for
            // objects that are not related-only.
            foreach (var objectItem in objectIdCollection)
            {
                var details = GetDetails(objectItem.ObjectId);
                if (!IsObjectRelatedOnly(details))
                {
                    SupplyRelatedLoadModelWithRelatedObjects(details);
                }
            }
        }

        #endregion Supply the model with object collection

        #region Load related no data objects
        /// <summary>
        /// Adds only objects whose id is not held yet, without asking storage; objects already held
        /// keep their data and list membership.
        /// </summary>
        public void AddRelated(IEnumerable<TLarge> largeObjectCollection)
        {
            foreach (var largeObject in largeObjectCollection)
            {
                // Equals with default(TLarge) is the not-found test, which for a reference type
                // means null.
                if (Equals(Objects.FirstOrDefault(i => largeObject.GetId().IsTheSame(i.GetId())), default(TLarge)))
                {
                    Objects.Add(largeObject);
                    AddIdentificationToCollection(!IsIgnoredByDefault(largeObject.GetId()) ? NotExisting : Ignored, largeObject.GetId());
                }
            }
        }

        /// <summary>
        /// Removes only objects that are related-only; an id also loaded through SupplyModel stays.
        /// Existing is not touched.
        /// </summary>
        public void RemoveRelated(IEnumerable<TLarge> largeObjectCollection)
        {
            var toRmove = new List<TId>();
            foreach (var largeObject in largeObjectCollection)
            {
                var obj = Objects.FirstOrDefault(i => largeObject.GetId().IsTheSame(i.GetId()));
                if (Equals(obj, default(TLarge)))
                {
                    continue;
                }
                if (!IsObjectRelatedOnly(obj))
                {
                    continue;
                }
                var id = obj.GetId();
                toRmove.Add(id);
                RemoveIdentificationFromCollection(NotExisting, id);
                RemoveIdentificationFromCollection(Ignored, id);
            }
            foreach (var remove in toRmove)
            {
                // The condition checks IsObjectRelatedOnly again, so a held entry with the same id
                // that is not related-only survives.
                Objects.RemoveAll(i => i.GetId().IsTheSame(remove) && IsObjectRelatedOnly(i));
            }
        }
        #endregion Load related no data objects

        public int ExistingCount { get { return Existing.Count; } }

        #region LoadModel methods

        /// <summary>
        /// After saving, ids in Existing and Ignored are removed with all their data, while
        /// NotExisting ids stay for a later commit. The ids are copied first because Remove changes
        /// both lists while they would be enumerated.
        /// </summary>
        public IEnumerable<IRefreshableWithId> CommitChanges(IObjectSaver<TLarge, TId> saver, Action<SavingInfo> percentageAction, bool isPro)
        {
            var refreshables = saver.SaveToStorage(this, percentageAction, isPro);

            var moveToExisting = new List<TId>();
            moveToExisting.AddRange(Existing);
            moveToExisting.AddRange(Ignored);
            moveToExisting.ForEach(Remove);

            return refreshables;
        }

        /// <summary>
        /// Sets IsActive on the passed id instance itself, clears any ignore memory and moves the
        /// id to Existing.
        /// </summary>
        public void Add(TId objectId)
        {
            objectId.IsActive = true;
            RemoveIdentificationFromCollection(_objectsEverIgnored, objectId);
            RemoveIdentificationFromCollection(NotExisting, objectId);
            RemoveIdentificationFromCollection(Ignored, objectId);
            AddIdentificationToCollection(Existing, objectId);
        }

        /// <summary>
        /// Drops the object, its cached days, its original-id record and every list entry for the
        /// id.
        /// </summary>
        public void Remove(TId objectId)
        {
            Objects.RemoveAll(i => i.GetId().IsTheSame(objectId));
            _objectsDays.RemoveAll(i => i.ObjectId.IsTheSame(objectId));

            RemoveIdentificationFromCollection(_objectsEverIgnored, objectId);
            RemoveIdentificationFromCollection(_objectsOriginalBeforAssign, objectId);
            RemoveIdentificationFromCollection(Existing, objectId);
            RemoveIdentificationFromCollection(NotExisting, objectId);
            RemoveIdentificationFromCollection(Ignored, objectId);
        }

        /// <summary>
        /// The stored original id is removed before the not-found check, so a missing object still
        /// loses its record. On a first assignment oryginalId is default(TId).
        /// </summary>
        public void AssignTo(TId objectId, TId existingObjectId)
        {
            var objectLarge = Objects.FirstOrDefault(i => i.GetId().IsTheSame(objectId));

            var oryginalId = _objectsOriginalBeforAssign.FirstOrDefault(i => objectId.IsTheSame(i));
            RemoveIdentificationFromCollection(_objectsOriginalBeforAssign, objectId);

            if (Equals(objectLarge, default(TLarge)))
            {
                return;
            }

            // AssignAndMerge gets the previous original and returns the one to remember. When
            // existingObjectId is default(TId), the method stops after this call and records no
            // original.
            oryginalId = AssignAndMerge(objectLarge, oryginalId, existingObjectId);
            if (Equals(existingObjectId, default(TId)))
            {
                return;
            }

            AddIdentificationToCollection(_objectsOriginalBeforAssign, oryginalId);

            // GetId is read after the merge, so the lists receive the id the object reports after
            // AssignAndMerge, not necessarily objectId.
            var objectIdAssigned = objectLarge.GetId();
            RemoveIdentificationFromCollection(NotExisting, objectIdAssigned);
            RemoveIdentificationFromCollection(Ignored, objectIdAssigned);
            AddIdentificationToCollection(Existing, objectIdAssigned);
        }

        /// <summary>
        /// Sets IsActive false on the passed id and records it in _objectsEverIgnored, so a later
        /// SupplyModel keeps it in Ignored while storage lacks it.
        /// </summary>
        public void Ignore(TId objectId)
        {
            objectId.IsActive = false;
            RemoveIdentificationFromCollection(Existing, objectId);
            RemoveIdentificationFromCollection(NotExisting, objectId);
            AddIdentificationToCollection(Ignored, objectId);
            AddIdentificationToCollection(_objectsEverIgnored, objectId);
        }

        /// <summary>
        /// Puts the id back into NotExisting as active from Existing or Ignored and forgets any
        /// ignore mark.
        /// </summary>
        public void Undo(TId objectId)
        {
            objectId.IsActive = true;
            RemoveIdentificationFromCollection(_objectsEverIgnored, objectId);
            RemoveIdentificationFromCollection(Existing, objectId);
            RemoveIdentificationFromCollection(Ignored, objectId);
            AddIdentificationToCollection(NotExisting, objectId);
        }

        /// <summary>
        /// Does nothing for an unknown id. Otherwise it stores the date and sends the newly
        /// restricted details to the related model, unless the object is related-only.
        /// </summary>
        public void Restrict(TId objectId, DateTime? dataVisibleSince)
        {
            var objectLarge = Objects.FirstOrDefault(i => i.GetId().IsTheSame(objectId));

            if (Equals(objectLarge, default(TLarge)))
            {
                return;
            }
            SetObjectRestrictionDate(objectLarge, dataVisibleSince);

            var details = GetDetails(objectLarge.GetId());
            if (!IsObjectRelatedOnly(details))
            {
                SupplyRelatedLoadModelWithRelatedObjects(details);
            }
        }

        /// <summary>
        /// Searches GetOrderedObjects, so a subclass order decides which entry wins on duplicate
        /// ids, then returns RestrictObjectData with the object's restriction date. Returns
        /// default(TLarge) when no entry is found.
        /// </summary>
        public TLarge GetDetails(TId objectId)
        {
            var objectLarge = GetOrderedObjects().FirstOrDefault(i => i.GetId().IsTheSame(objectId));

            if (Equals(objectLarge, default(TLarge)))
            {
                return default(TLarge);
            }

            // The restriction date is looked up in Objects, not in the ordered list.
            var sinceRestrcit = GetSinceDateRestrict(objectId);

            return RestrictObjectData(objectLarge, sinceRestrcit);
        }

        /// <summary>
        /// Default order is the merge order, returned as the live list itself.
        /// </summary>
        protected virtual List<TLarge> GetOrderedObjects()
        {
            return Objects;
        }

        /// <summary>
        /// Returns 0 when no cache entry exists, for example before SupplyModel or after Remove.
        /// </summary>
        public int GetNewDaysCount(TId objectId)
        {
            var objectDay = _objectsDays.FirstOrDefault(i => i.ObjectId.IsTheSame(objectId));
            if (objectDay != null)
            {
                return objectDay.BrandNewDaysCount;
            }

            return 0;
        }

        /// <summary>
        /// Hook used by SupplyModel and AddRelated to decide whether a not-stored object starts in
        /// Ignored.
        /// </summary>
        protected virtual bool IsIgnoredByDefault(TId objectId)
        {
            return false;
        }

        /// <summary>
        /// Returns null when the object is not held; otherwise the subclass decides the date.
        /// </summary>
        public DateTime? GetSinceDateRestrict(TId objectId)
        {
            var objectLarge = Objects.FirstOrDefault(i => i.GetId().IsTheSame(objectId));

            if (Equals(objectLarge, default(TLarge)))
            {
                return null;
            }

            var restrict = GetObjectRestrictionDate(objectLarge.GetId());

            return restrict;
        }

        #endregion LoadModel methods

        #region Collection Helper methods

        /// <summary>
        /// Removing matches first keeps at most one entry per identity in each list and moves a
        /// re-added id to the end; observers see a remove and then an add.
        /// </summary>
        private void AddIdentificationToCollection(Collection<TId> collection, TId identification)
        {
            RemoveIdentificationFromCollection(collection, identification);
            collection.Add(identification);
        }

        private void RemoveIdentificationFromCollection(Collection<TId> collection, TId identification)
        {
            // Iterating backwards keeps RemoveAt from shifting entries not yet visited, so every
            // match is removed.
            for (int i = collection.Count - 1; i >= 0; i--)
            {
                if (collection[i].IsTheSame(identification))
                {
                    collection.RemoveAt(i);
                }
            }
        }

        #endregion Collection Helper methods

        #region Supply model Helper methods

        /// <summary>
        /// Flags merged entries whose id is not among the held objects as Changed.
        /// </summary>
        private void MarkNewObjectsAsChanged(List<ObjectLargeChanged> objectsMerged)
        {
            foreach (var objMerged in objectsMerged)
            {
                if (!Objects.Any(i => i.GetId().IsTheSame(objMerged.ObjectLarge.GetId())))
                {
                    objMerged.Changed = true;
                }
            }
        }

        /// <summary>
        /// Result of one storage lookup: whether the id exists there and the restriction date
        /// stored for it.
        /// </summary>
        private class ObjectExist
        {
            public TId ObjectId { get; set; }

            public bool Exist { get; set; }

            public DateTime? Restriction { get; set; }
        }
        /// <summary>
        /// One MergeObjects result; Changed selects the entries that SupplyModel reclassifies.
        /// </summary>
        public class ObjectLargeChanged
        {
            public TLarge ObjectLarge { get; set; }
            public bool Changed { get; set; }
        }
        /// <summary>
        /// Cached storage days per object with the last computed count of brand-new days.
        /// </summary>
        private class ObjectDays
        {
            public TId ObjectId { get; set; }
            public int BrandNewDaysCount { get; set; }
            public List<DateTime> AlreadyInStorageDays { get; set; }
        }

        /// <summary>
        /// Lazy: each storage query runs only as the sequence is enumerated.
        /// </summary>
        private IEnumerable<ObjectExist> MarkExistingAndActiveObjects(IEnumerable<TId> objectIdCollection)
        {
            foreach (var id in objectIdCollection)
            {
                var objectExist = new ObjectExist { ObjectId = id };
                MarkObjectExistAndIsActive(objectExist);
                yield return objectExist;
            }
        }

        /// <summary>
        /// When the id is found, its IsActive is overwritten on the loaded id object from the
        /// stored one, and the restriction comes from the stored id.
        /// </summary>
        private void MarkObjectExistAndIsActive(ObjectExist objectExist)
        {
            var existingObjectId = GetExistingObjectFromStorage(objectExist.ObjectId);
            if (Equals(existingObjectId, default(TId)))
            {
                objectExist.Exist = false;
            }
            else
            {
                objectExist.Exist = true;
                objectExist.ObjectId.IsActive = existingObjectId.IsActive;
                objectExist.Restriction = GetObjectRestrictionDate(existingObjectId);
            }
        }

        /// <summary>
        /// Example: loaded days {1,2,3} and storage days {2,5} give {1:0,2:1,3:0}, so the count is
        /// 2. Null loaded days give 0, and null storage days count every loaded day. Loaded days
        /// must be distinct, since ToDictionary throws on a repeated key.
        /// </summary>
        private void RecalculateNewDaysCount(List<TId> objectIdCollection)
        {
            foreach (var objectId in objectIdCollection)
            {
                var objectDay = _objectsDays.FirstOrDefault(i => i.ObjectId.IsTheSame(objectId));

                // Storage days are cached from the first call; later calls reuse them and re-read
                // only the loaded days.
                var inStorage = objectDay != null ? objectDay.AlreadyInStorageDays : GetAlreadyInStorageDays(objectId);
                var fileDays = GetNewLoadedDays(objectId);
                var loadedDays = fileDays != null ? fileDays.ToDictionary(k => k, v => 0) : null;
                if (inStorage != null && loadedDays != null)
                {
                    foreach (var day in inStorage)
                    {
                        if (loadedDays.ContainsKey(day))
                        {
                            loadedDays[day]++;
                        }
                    }
                }

                var brandNewDaysCount = loadedDays != null ? loadedDays.Count(i => i.Value == 0) : 0;

                if (objectDay != null)
                {
                    objectDay.BrandNewDaysCount = brandNewDaysCount;
                }
                else
                {
                    objectDay = new ObjectDays { ObjectId = objectId, AlreadyInStorageDays = inStorage, BrandNewDaysCount = brandNewDaysCount };
                    _objectsDays.Add(objectDay);
                }
            }
        }

        /// <summary>
        /// Copies each storage restriction onto the held object with the same id, skipping ids no
        /// longer held.
        /// </summary>
        private void ActualizeRestrictionDate(List<ObjectExist> objectsExistMark)
        {
            foreach (var objectExist in objectsExistMark)
            {
                var objectLarge = Objects.FirstOrDefault(i => objectExist.ObjectId.IsTheSame(i.GetId()));
                if (!Equals(objectLarge, default(TLarge)))
                {
                    SetObjectRestrictionDate(objectLarge, objectExist.Restriction);
                }
            }
        }
        #endregion Supply model Helper methods
    }
}
