/*
 * Holds one history item: its entry type, its value as text, and the date stored with it.
 */
using System;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Containers
{
    public class HistoricalEntry
    {
        public HistoricalEntryType EntryType { get; set; }
        public string EntryValue { get; set; }
        public DateTime EntryDate { get; set; }
    }
}
