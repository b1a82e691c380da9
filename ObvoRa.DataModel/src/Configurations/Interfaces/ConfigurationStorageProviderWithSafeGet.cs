/*
 * A configuration provider whose reads go through ConfigurationStorage.SafeGetValue on a new
 * connection from the unit-of-work factory. The connection is disposed once the value is read, and
 * all other members are inherited.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Configurations.Interfaces
{
    public class ConfigurationStorageProviderWithSafeGet : ConfigurationStorageProvider
    {
        public ConfigurationStorageProviderWithSafeGet(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {

        }

        public override string GetEntry(string entry)
        {
            using (var connection = UnitOfWorkFactory.GetConnectionForCurrentThread(readOnly: false))
            {
                var storage = new ConfigurationStorage(connection);
                return storage.SafeGetValue(entry);
            }
        }
    }
}
