/*
 * Backs cached configuration values with the administration store. Both the read and the write
 * address AdministrationConfigurationStorage by the subclass's ConfigurationName.Value.
 * Dependencies are resolved from the Unity container on every call, so subclasses need no
 * constructor arguments.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess.Administration;
    using ObvoRa.DataModel.Helpers;
    using ObvoRa.DataModel.Interfaces;
    using ObvoRa.DataModel.Storage;

    public abstract class AdministrationConfigurationValueBase<T> : ValueWithCacheBase<T>
    {
        protected override string GetStorageValue()
        {
            var storage = new AdministrationConfigurationStorage(UnityContainerHelper.ResolveType<IAdministrationTachoContextFactory>(), UnityContainerHelper.ResolveType<ILoggedUserService>());
            return storage.GetValue(ConfigurationName.Value);
        }

        /// <summary>
        /// No commit is issued here, unlike ConfigurationValueBase.SetStorageValue.
        /// </summary>
        protected override void SetStorageValue(string configValue)
        {
            var storage = new AdministrationConfigurationStorage(UnityContainerHelper.ResolveType<IAdministrationTachoContextFactory>(), UnityContainerHelper.ResolveType<ILoggedUserService>());
            storage.UpdateEntry(ConfigurationName.Value, configValue);
        }
    }
}
