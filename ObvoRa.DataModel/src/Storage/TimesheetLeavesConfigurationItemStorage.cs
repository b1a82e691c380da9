/*
 * Persists timesheet leave configuration items through the unit of work and reads them back as
 * models. Saving converts the incoming models to entities and matches them against every stored
 * row by ComponentType. It then deletes, adds or updates rows so that storage follows the given
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Extensions;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Amounts;

namespace ObvoRa.DataModel.Storage
{
    public class TimesheetLeavesConfigurationItemStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public TimesheetLeavesConfigurationItemStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Stored items missing from the list are deleted, so an empty list removes every stored
        /// row. A null list throws from Select.
        /// </summary>
        public void AddOrUpdate(List<TimesheetLeavesConfigurationItem> configurationItems)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var items = configurationItems.Select(x => x.ConvertToEntity()).ToList();

                var differences = _unitOfWork.TimesheetLeavesConfigurationItems.GetAll().ToList()
                  .CalculateDifference(items, item => item.ComponentType);

                _unitOfWork.TimesheetLeavesConfigurationItems.Delete(differences.DeletedItems);
                _unitOfWork.TimesheetLeavesConfigurationItems.Add(differences.NewItems);

                foreach (var changedItem in differences.ModifiedItems)
                {
                    // Copies the stored key onto the incoming entity so that the update targets
                    // the existing row.
                    changedItem.Modified.TimesheetLeavesConfigurationItemEntityId = changedItem.Source.TimesheetLeavesConfigurationItemEntityId;
                    _unitOfWork.TimesheetLeavesConfigurationItems.UpdateOriginalEntity(changedItem.Source, changedItem.Modified);
                }
            }
        }

        /// <summary>
        /// Returns an empty list when no rows are stored.
        /// </summary>
        public List<TimesheetLeavesConfigurationItem> LoadAll()
        {
            return _unitOfWork.TimesheetLeavesConfigurationItems.GetAll().ToList().Select(x => x.ConvertToModel()).ToList();
        }
    }
}
