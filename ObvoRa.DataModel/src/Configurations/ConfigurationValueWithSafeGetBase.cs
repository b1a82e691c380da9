/*
 * Replaces the read path of ConfigurationValueBase with SafeGetValue, opening the unit of work
 * with false instead of true. Writes still go through the base's committed UpdateEntry.
 */
namespace ObvoRa.DataModel.Configurations
{
    using ObvoRa.DataAccess;

    public abstract class ConfigurationValueWithSafeGetBase<T> : ConfigurationValueBase<T>
    {
        /// <summary>
        /// A second copy of the factory, because the base class's field is private and cannot be
        /// reached from here.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        protected ConfigurationValueWithSafeGetBase(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        protected override string GetStorageValue()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(false))
            {
                var storage = new Storage.ConfigurationStorage(unitOfWork);
                return storage.SafeGetValue(ConfigurationName.Value);
            }
        }
    }
}
