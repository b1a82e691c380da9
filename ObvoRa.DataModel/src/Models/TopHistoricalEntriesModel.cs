/*
 * Keeps, for each entry type, a short list of distinct values the user has entered, backed by
 * HistoricalEntryStorage. The dictionary is loaded lazily on the first add, remove or read, and it
 * is changed only in memory. SaveEntries writes it back as a whole, then drops the cache so the
 * next call reloads from storage. Every public method locks on the instance, so loads, edits and
 * saves on one instance do not interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models
{
    public class TopHistoricalEntriesModel
    {
        /// <summary>
        /// This is the cap per type; an add that goes past it evicts the entry with the oldest
        /// date.
        /// </summary>
        private const int MaxEntriesForType = 10;
        
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private Dictionary<HistoricalEntryType, List<HistoricalEntry>> _loadedEntries;

        /// <summary>
        /// Adds and removes set this flag; SaveEntries writes to storage only when it is set.
        /// </summary>
        private bool _isDirty;
        
        public TopHistoricalEntriesModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            this._unitOfWorkFactory = unitOfWorkFactory;
        }

        public void AddNewEntries(HistoricalEntryType entryType, string entryValue)
        {
            if (string.IsNullOrWhiteSpace(entryValue))
            {
                return;
            }

            lock (this)
            {
                // LoadEntries replaces this empty dictionary with whatever it reads from storage.
                if (this._loadedEntries == null)
                {
                    this._loadedEntries = new Dictionary<HistoricalEntryType, List<HistoricalEntry>>();
                    this.LoadEntries();
                }

                var newEntry = new HistoricalEntry()
                {
                    EntryType = entryType,
                    EntryValue = entryValue,
                    EntryDate = DateTime.Now
                };

                // The first value for a type starts a new list, and this counts as a change.
                if (!this._loadedEntries.ContainsKey(entryType))
                {
                    _isDirty = true;
                    this._loadedEntries.Add(entryType, new List<HistoricalEntry>{newEntry});
                    return;
                }

                // Values are compared with exact string equality. An existing value is left as is:
                // its date is not refreshed and nothing is marked dirty.
                var contains = this._loadedEntries[entryType].Any(x => x.EntryValue == entryValue);

                if (contains)
                {
                    return;
                }

                _isDirty = true;
                this._loadedEntries[entryType].Add(newEntry);

                // Only one entry is removed per add. With ten stored entries, adding an eleventh
                // removes the one with the earliest EntryDate and leaves ten.
                if (this._loadedEntries[entryType].Count > MaxEntriesForType)
                {
                    var first = this._loadedEntries[entryType].OrderBy(x => x.EntryDate).First();
                    this._loadedEntries[entryType].Remove(first);
                }
            }
        }

        public void RemoveEntry(HistoricalEntryType entryType, string entryValue)
        {
            if (string.IsNullOrWhiteSpace(entryValue))
            {
                return;
            }
            
            lock (this)
            {
                if (this._loadedEntries == null)
                {
                    this._loadedEntries = new Dictionary<HistoricalEntryType, List<HistoricalEntry>>();
                    this.LoadEntries();
                }

                if (!this._loadedEntries.ContainsKey(entryType))
                {
                    return;
                }

                this._loadedEntries[entryType].RemoveAll(x => x.EntryValue == entryValue);
                // The model is marked dirty even when no entry matched, so the next save writes
                // anyway.
                this._isDirty = true;
            }
        }
        
        public List<string> GetTopEntries(HistoricalEntryType entryType)
        {
            lock (this)
            {
                if (this._loadedEntries == null)
                {
                    this._loadedEntries = new Dictionary<HistoricalEntryType, List<HistoricalEntry>>();
                    this.LoadEntries();
                }

                if (!this._loadedEntries.ContainsKey(entryType))
                {
                    return new List<string>();
                }

                // Values come back sorted by text, not by date, in a new list the caller may
                // change.
                return this._loadedEntries[entryType].OrderBy(x => x.EntryValue).Select(x => x.EntryValue).ToList();
            }
        }

        public void SaveEntries()
        {
            lock (this)
            {
                // Nothing changed, but the cache is still dropped so the next access reloads from
                // storage.
                if (!this._isDirty)
                {
                    this._loadedEntries = null;
                    return;
                }

                using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var historicalEntryStorage = new HistoricalEntryStorage(connection);
                    // The whole in-memory dictionary goes to storage in one call and is committed
                    // together.
                    historicalEntryStorage.SaveAllHistoricalEntries(this._loadedEntries);

                    connection.Commit();
                }

                this._loadedEntries = null;
                _isDirty = false;
            }
        }

        private void LoadEntries()
        {
            using (var connection = this._unitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var historicalEntryStorage = new HistoricalEntryStorage(connection);
                this._loadedEntries = historicalEntryStorage.LoadAllHistoricalEntries();
            }
        }
    }
}
