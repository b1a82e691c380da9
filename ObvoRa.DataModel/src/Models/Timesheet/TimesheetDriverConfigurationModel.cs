/*
 * Loads the timesheet configuration on first read of Configuration, or whenever RefreshModel is
 * called, falling back to a new default when storage has none. Each load copies the
 * decimal-display flag into TimesheetTimeSpanValue's static setting.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.TimesheetValues;

namespace ObvoRa.DataModel.Models.Timesheet
{
    public class TimesheetDriverConfigurationModel : ITimesheetDriverConfigurationModel, IRefreshable
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private TimesheetConfiguration _configuration;

        public TimesheetDriverConfigurationModel(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
        }

        public TimesheetConfiguration Configuration
        {
            get
            {
                if (_configuration == null)
                    RefreshModel();

                return _configuration;
            }
        }

        public void RefreshModel()
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new TimesheetConfigurationStorage(uow, _modelCreator);
                _configuration = storage.Load() ?? new TimesheetConfiguration(_modelCreator.Create<Versions.ObvoRaVersionModel>());
                // This static assignment is shared by every TimesheetTimeSpanValue, so each
                // refresh changes formatting everywhere.
                TimesheetTimeSpanValue.DisplayTimeInDecimalFormt = _configuration.DispalyTimeSpanInDecimalFormat;
            }
        }
    }
}
