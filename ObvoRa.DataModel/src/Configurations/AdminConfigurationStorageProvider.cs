/*
 * Reads and writes named entries in the administration configuration store through
 * IConfigurationStorageProvider. Each call resolves its dependencies from the Unity container and
 * builds a fresh AdministrationConfigurationStorage, so nothing is held between calls.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess.Administration;
    using ObvoRa.DataModel.Helpers;
    using ObvoRa.DataModel.Interfaces;
    using ObvoRa.DataModel.Storage;

    public class AdminConfigurationStorageProvider : Interfaces.IConfigurationStorageProvider
    {
        public string GetEntry(string entry)
        {
            var storage = new AdministrationConfigurationStorage(UnityContainerHelper.ResolveType<IAdministrationTachoContextFactory>(), UnityContainerHelper.ResolveType<ILoggedUserService>());
            return storage.GetValue(entry);
        }

        /// <summary>
        /// ConfigurationStorageProvider opens and commits a unit of work; this method does neither
        /// and leaves the write entirely to AdministrationConfigurationStorage.
        /// </summary>
        public void UpdateEntry(string entry, string newValue)
        {
            var storage = new AdministrationConfigurationStorage(UnityContainerHelper.ResolveType<IAdministrationTachoContextFactory>(), UnityContainerHelper.ResolveType<ILoggedUserService>());
            storage.UpdateEntry(entry, newValue);
        }
    }
}
