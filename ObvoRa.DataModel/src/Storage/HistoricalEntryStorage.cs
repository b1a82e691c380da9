/*
 * Reads and writes historical entries through the unit of work, grouping them by entry type in
 * both directions. Loading converts every stored entity to a model and puts it in the list for its
 * type. Saving groups the stored entities the same way. Then, for each type in the input, it adds
 * or deletes entities by comparing their entry values.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Extensions;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class HistoricalEntryStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public HistoricalEntryStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Dictionary<HistoricalEntryType, List<HistoricalEntry>> LoadAllHistoricalEntries()
        {
            var allHistoricalEntities = _unitOfWork.HistoricalEntries
                .GetAll()
                .ToList();

            // An empty store yields an empty dictionary rather than null, so callers can iterate
            // the result without a null check.
            if (!allHistoricalEntities.Any())
            {
                return new Dictionary<HistoricalEntryType, List<HistoricalEntry>>();
            }

            var allHistoricalEntries = allHistoricalEntities.ConvertAll(x => HistoricalEntryExtension.ConvertToModel(x));
            var entriesGroupedByType = new Dictionary<HistoricalEntryType, List<HistoricalEntry>>();
            // Within each type's list, entries keep the order in which GetAll returned them.
            foreach (var entry in allHistoricalEntries)
            {
                if (!entriesGroupedByType.ContainsKey(entry.EntryType))
                {
                    entriesGroupedByType[entry.EntryType] = new List<HistoricalEntry>();
                }

                entriesGroupedByType[entry.EntryType].Add(entry);
            }

            return entriesGroupedByType;
        }

        public void SaveAllHistoricalEntries(Dictionary<HistoricalEntryType, List<HistoricalEntry>> entries)
        {
            if (entries == null)
            {
                return;
            }

            var alreadySavedEntities = _unitOfWork.HistoricalEntries
                .GetAll()
                .ToList();

            // Stored entities are grouped by type so that each incoming type is compared only
            // against its own stored entries.
            var alreadySavedEntitiesGrouped = new Dictionary<HistoricalEntryType, List<HistoricalEntryEntity>>();
            foreach (var alreadySavedEntity in alreadySavedEntities)
            {
                if (!alreadySavedEntitiesGrouped.ContainsKey(alreadySavedEntity.EntryType))
                {
                    alreadySavedEntitiesGrouped[alreadySavedEntity.EntryType] = new List<HistoricalEntryEntity>();
                }

                alreadySavedEntitiesGrouped[alreadySavedEntity.EntryType].Add(alreadySavedEntity);
            }

            // Only types present in the input are touched; a stored type that is missing from the
            // dictionary keeps all of its entities.
            foreach (var entryType in entries.Keys)
            {
                var savingEntities = entries[entryType].ConvertAll(x => HistoricalEntryExtension.ConvertToEntity(x));

                // When nothing is stored for this type yet, every incoming entry is added without
                // any comparison.
                if (!alreadySavedEntitiesGrouped.ContainsKey(entryType))
                {
                    _unitOfWork.HistoricalEntries.Add(savingEntities);
                    continue;
                }

                // Stored and incoming entities are compared by EntryValue. Only the NewItems and
                // DeletedItems of the result are applied, and no existing entity is updated here.
                var difference = alreadySavedEntitiesGrouped[entryType]
                    .CalculateDifference(savingEntities, entry => entry.EntryValue);

                _unitOfWork.HistoricalEntries.Add(difference.NewItems);
                difference.DeletedItems.ForEach(x =>
                {
                    _unitOfWork.HistoricalEntries.Delete(x);
                });
            }
        }
    }
}
