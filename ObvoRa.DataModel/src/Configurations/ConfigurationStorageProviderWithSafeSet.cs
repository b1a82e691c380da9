/*
 * Keeps the safe-get read path and replaces the write with ConfigurationStorage.SafeUpdateValue.
 * The unit of work is opened with false where the base provider passes true.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;
    using ObvoRa.DataModel.Configurations.Interfaces;

    public class ConfigurationStorageProviderWithSafeSet : ConfigurationStorageProviderWithSafeGet
    {
        public ConfigurationStorageProviderWithSafeSet(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        public override void UpdateEntry(string entry, string newValue)
        {
            using (var unitOfWork = UnitOfWorkFactory.GetConnectionForCurrentThread(false))
            {
                var storage = new Storage.ConfigurationStorage(unitOfWork);
                // No commit follows here, unlike the base UpdateEntry.
                storage.SafeUpdateValue(entry, newValue);
            }
        }
    }
}
