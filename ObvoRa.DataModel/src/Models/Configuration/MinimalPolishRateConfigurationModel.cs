/*
 * Loads two minimal Polish rate configurations, daily and hourly, and caches them, each through
 * its own unit of work. A getter loads its configuration on first request and returns the cached
 * object after that. RefreshModel reloads only configurations that are already loaded, so one
 * never requested stays unloaded until a getter asks for it.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Models.Configuration
{
    public class MinimalPolishRateConfigurationModel : IRefreshable, IMinimalPolishRateConfigurationModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private MinimalPolishRateConfiguration _polishRateConfiguration;
        private MinimalPolishHourRateConfiguration _polishHourRateConfiguration;

        public MinimalPolishRateConfigurationModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public void RefreshModel()
        {
            // The null checks skip configurations not yet requested, since the getters load those
            // on demand.
            if (_polishRateConfiguration != null)
            {
                LoadPolishConfiguration();
            }
            if (_polishHourRateConfiguration != null)
            {
                LoadPolishHourConfiguration();
            }
        }

        public MinimalPolishRateConfiguration GetMinimalPolishRateConfiguration()
        {
            // If the storage returns null, the field stays null and the next call loads again.
            if (_polishRateConfiguration == null)
            {
                LoadPolishConfiguration();
            }
            return _polishRateConfiguration;
        }

        public MinimalPolishHourRateConfiguration GetMinimalPolishHourRateConfiguration()
        {
            if (_polishHourRateConfiguration == null)
            {
                LoadPolishHourConfiguration();
            }
            return _polishHourRateConfiguration;
        }

        private void LoadPolishConfiguration()
        {
            using (IUnitOfWork context = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new MinimalCountryRateConfigurationStorage(context);
                _polishRateConfiguration = storage.LoadPolishRatesConfiguration();
            }   
        }

        private void LoadPolishHourConfiguration()
        {
            // Each load opens and disposes its own unit of work and overwrites the cached field
            // with the storage result.
            using (IUnitOfWork context = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new MinimalCountryRateConfigurationStorage(context);
                _polishHourRateConfiguration = storage.LoadPolishHourRatesConfiguration();
            }
        }
    }
}
