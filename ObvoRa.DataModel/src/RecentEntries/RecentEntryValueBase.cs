/*
 * Connects the cached-value base class to RecentEntryStorage. Reads and writes go to the entry
 * named by the subclass's ConfigurationName, and subclasses supply the default and the way to
 * parse the stored text. Each read and each write opens its own connection, and a write is
 * committed at once.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.RecentEntries
{
    public abstract class RecentEntryValueBase<T> : ValueWithCacheBase<T>
    {
        /// <summary>
        /// This field is protected so subclasses can open their own connections, as RecentCityEntry
        /// does for its default.
        /// </summary>
        protected readonly IUnitOfWorkFactory UnitOfWorkFactory;

        protected RecentEntryValueBase(IUnitOfWorkFactory unitOfWorkFactory)
        {
            this.UnitOfWorkFactory = unitOfWorkFactory;
        }

        protected override string GetStorageValue()
        {
            using (var connection = UnitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var recentEntryStorage = new RecentEntryStorage(connection);
                return recentEntryStorage.GetValue(ConfigurationName.Value);
            }
        }

        protected override void SetStorageValue(string configValue)
        {
            using (var connection = UnitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var recentEntryStorage = new RecentEntryStorage(connection);
                recentEntryStorage.UpdateEntry(ConfigurationName.Value, configValue);
                connection.Commit();
            }
        }
    }
}
