/*
 * Reads and writes named configuration entries in the main database, each call inside its own unit
 * of work for the current thread. Writes are committed explicitly. The methods are virtual so that
 * derived providers can swap in other storage calls.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public class ConfigurationStorageProvider : Interfaces.IConfigurationStorageProvider
    {
        protected readonly IUnitOfWorkFactory UnitOfWorkFactory;

        public ConfigurationStorageProvider(IUnitOfWorkFactory unitOfWorkFactory)
        {
            UnitOfWorkFactory = unitOfWorkFactory;
        }

        public virtual string GetEntry(string entry)
        {
            using (var unitOfWork = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new Storage.ConfigurationStorage(unitOfWork);
                return storage.GetValue(entry);
            }
        }

        public virtual void UpdateEntry(string entry, string newValue)
        {
            using (var unitOfWork = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new Storage.ConfigurationStorage(unitOfWork);
                // The cast below requires the factory to return an IManagedUnitOfWork. Otherwise
                // it throws InvalidCastException and nothing is committed.
                storage.UpdateEntry(entry, newValue);
                ((IManagedUnitOfWork)unitOfWork).Commit();
            }
        }
    }
}
