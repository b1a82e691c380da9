/*
 * Backs a cached configuration value with the main configuration table. ValueWithCacheBase calls
 * GetStorageValue on a cache miss and SetStorageValue on every assignment. Each opens its own unit
 * of work for the current thread and addresses the entry by ConfigurationName.Value.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public abstract class ConfigurationValueBase<T> : ValueWithCacheBase<T>
    {
        /// <summary>
        /// Used to open a unit of work for each read or write; none is kept between calls.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        protected ConfigurationValueBase(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        protected override string GetStorageValue()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new Storage.ConfigurationStorage(unitOfWork);
                return storage.GetValue(ConfigurationName.Value);
            }
        }

        /// <summary>
        /// ValueWithCacheBase.SetValue updates the cache before calling this method. If the write
        /// or commit throws, the new value stays cached but unsaved.
        /// </summary>
        protected override void SetStorageValue(string configValue)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new Storage.ConfigurationStorage(unitOfWork);
                storage.UpdateEntry(ConfigurationName.Value, configValue);
                ((IManagedUnitOfWork)unitOfWork).Commit();
            }
        }
    }
}
