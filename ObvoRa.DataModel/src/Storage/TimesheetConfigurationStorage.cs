/*
 * Loads and saves one timesheet configuration together with its ordered activity-to-event mappings
 * through the unit of work. Load takes the first stored configuration with a positive id, attaches
 * its mappings sorted by OrderIndex, renumbers them from 1 and converts the result to a model
 * built with a version model from the model creator. AddOrUpdate inserts a new row when none
 * exists. Otherwise it replaces the mapping rows, copies the new values onto the stored row under
 * its existing id, and calls StoreInMemoryChanges.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage
{
    public class TimesheetConfigurationStorage : ITimesheetConfigurationStorage
    {
        #region Fields

        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWork _unitOfWork;

        #endregion Fields

        #region Constructors

        public TimesheetConfigurationStorage(IUnitOfWork unitOfWork, IModelCreator modelCreator)
        {
            if (unitOfWork == null)
                throw new Exception("UnitOfWork nie może być nullem");

            _unitOfWork = unitOfWork;
            // Used only by Load, to create the version model passed to ConvertToModel.
            _modelCreator = modelCreator;
        }

        #endregion Constructors

        #region Public Methods

        public TimesheetConfiguration Load()
        {
            // Only rows with a positive id count, and ToList runs the query once.
            var configurations = _unitOfWork.TimesheetConfiguration.GetAll().Where(x => x.TimesheetConfigurationEntityId > 0)
                .ToList();

            // Without a stored configuration, callers get null rather than a default
            // configuration.
            if(configurations.Count == 0)
                return null;

            // When there are several rows, the first in query order wins and the rest are ignored.
            var configuration = configurations.First();

            configuration.ActivitisToEventsMappingsConfigurations = _unitOfWork.ActivityToEventMappingsConfigurationRepository.GetAll()
                 .Where(x => x.TimesheetConfigurationEntityId == configuration.TimesheetConfigurationEntityId)
                 .OrderBy(x => x.OrderIndex)
                 .ToList();

            // Renumbers the sorted mappings densely from 1, so stored OrderIndex values 5, 10, 20
            // become 1, 2, 3.
            configuration.ActivitisToEventsMappingsConfigurations.ForEach(x => x.OrderIndex = configuration.ActivitisToEventsMappingsConfigurations.IndexOf(x) + 1);

            return configuration.ConvertToModel(_modelCreator.Create<DataModel.Models.Versions.ObvoRaVersionModel>());
        }

        public void AddOrUpdate(TimesheetConfiguration configuration)
        {
            // The first row of any id is taken as the one to update.
            var existingConfiguration = _unitOfWork.TimesheetConfiguration.GetAll().FirstOrDefault();
            if (existingConfiguration == null)
            {
                // The insert branch does not call UpdateActivitisToEventsMappingsConfiguration, so
                // it stores only what ConvertToEntity builds.
                var entity = configuration.ConvertToEntity();
                _unitOfWork.TimesheetConfiguration.Add(entity);

                _unitOfWork.StoreInMemoryChanges();
            }
            else
            {
                // Runs before the configuration row is updated and before StoreInMemoryChanges is
                // called.
                UpdateActivitisToEventsMappingsConfiguration(configuration.ActivitiesToEventsMappingsConfiguration, existingConfiguration.TimesheetConfigurationEntityId);

                var entity = configuration.ConvertToEntity();
                // The converted entity takes the stored row's id before its values are applied to
                // existingConfiguration.
                entity.TimesheetConfigurationEntityId = existingConfiguration.TimesheetConfigurationEntityId;
                _unitOfWork.TimesheetConfiguration.UpdateOriginalEntity(existingConfiguration, entity);
                _unitOfWork.TimesheetConfiguration.Update(existingConfiguration);
                _unitOfWork.StoreInMemoryChanges();
            }
        }

        #endregion Public Methods

        #region Private Methods

        private void UpdateActivitisToEventsMappingsConfiguration(List<ActivityToEventMappingsConfiguration> activityToEventMappingsConfigurations, int parentId)
        {
            // The filter matches every mapping row with a positive id, whatever its parent, not
            // only the rows of parentId.
            _unitOfWork.ActivityToEventMappingsConfigurationRepository.DeleteByExpression(x => x.ActivityToEventMappingsConfigurationEntityId > 0);
            var entityActivitisToEventsMappingsConfigurations = activityToEventMappingsConfigurations.ConvertToEntity(); 

            // Each new mapping row is attached to the existing configuration's id.
            entityActivitisToEventsMappingsConfigurations.ForEach(x => x.TimesheetConfigurationEntityId = parentId);

            _unitOfWork.ActivityToEventMappingsConfigurationRepository.Add(entityActivitisToEventsMappingsConfigurations);
        }

        #endregion Private Methods
    }
}
