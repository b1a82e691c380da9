/*
 * Copies EntryDate, EntryType and EntryValue between HistoricalEntryEntity and HistoricalEntry,
 * with one method for each direction. The two mappings mirror each other, so a round trip keeps
 * exactly those three values.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers;

namespace ObvoRa.DataModel.Extensions
{
    public static class HistoricalEntryExtension
    {
        public static HistoricalEntry ConvertToModel(this HistoricalEntryEntity entity)
        {
            return new HistoricalEntry()
            {
                EntryDate = entity.EntryDate,
                EntryType = entity.EntryType,
                EntryValue = entity.EntryValue
            };
        }
        public static HistoricalEntryEntity ConvertToEntity(this HistoricalEntry model)
        {
            return new HistoricalEntryEntity()
            {
                EntryDate = model.EntryDate,
                EntryType = model.EntryType,
                EntryValue = model.EntryValue
            };
        }
    }
}
