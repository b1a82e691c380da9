/*
 * Persists the timesheet settlement period configuration, held as one record with a collection of
 * period items, through the shared unit of work. Load and AddOrUpdate both read with tracking
 * turned off and use only the first configuration found, so any further rows are ignored.
 * AddOrUpdate inserts when nothing is stored. It skips unmodified input after a row version check,
 * and otherwise overwrites the stored record and syncs its items by id. DeleteAllPeriodsAfterDate
 * removes items by start date directly.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Exceptions;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Storage
{
    public class TimesheetSettlementPeriodConfigurationStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        public TimesheetSettlementPeriodConfigurationStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Returns null when no row has a positive id, because rows with an id of zero or less are
        /// filtered out before the first one is converted.
        /// </summary>
        public TimesheetSettlementPeriodConfiguration Load()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var configuration = _unitOfWork.TimesheetSettlementPeriodConfigurationRepository
                    .IncludeRelation(x => x.ExistingPeriods)
                    .GetAll()
                    .Where(x => x.TimesheetSettlementPeriodConfigurationEntityId > 0).ToList();

                if (configuration.Count == 0)
                {
                    return null;
                }
                return configuration.First().ConvertToModel();
            }
        }


        public void AddOrUpdate(TimesheetSettlementPeriodConfiguration configuration)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var existing = _unitOfWork.TimesheetSettlementPeriodConfigurationRepository
                    .IncludeRelation(x => x.ExistingPeriods)
                    .GetAll().FirstOrDefault();

                if (existing == null)
                {
                    var newConfiguration = configuration.ConvertToEntity();
                    _unitOfWork.TimesheetSettlementPeriodConfigurationRepository.Add(newConfiguration);
                    _unitOfWork.StoreInMemoryChanges();
                }
                else
                {
                    // An unmodified configuration is never written. A non-null row version that
                    // differs byte for byte from the stored one throws UpdateConcurrencyException,
                    // while a null row version skips the comparison entirely.
                    if (!configuration.IsModified)
                    {
                        if (configuration.RowVersion != null && !configuration.RowVersion.SequenceEqual(existing.RowVersion))
                        {
                            throw new UpdateConcurrencyException();
                        }
                        return;
                    }

                    var updatedConfiguration = configuration.ConvertToEntity();
                    _unitOfWork.TimesheetSettlementPeriodConfigurationRepository.UpdateOriginalEntity(existing, updatedConfiguration);

                    // Passes the converted items, the stored items and the item id as the matching
                    // key to SynchronizeCollection before the changes are stored.
                    _unitOfWork.TimesheetSettlementPeriodConfigurationItemRepository.SynchronizeCollection(updatedConfiguration.ExistingPeriods, existing.ExistingPeriods, x => x.TimesheetSettlementPeriodConfigurationItemEntityId);

                    _unitOfWork.StoreInMemoryChanges();
                }
            }
        }

        public void DeleteAllPeriodsAfterDate(DateTime startDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var entity = _unitOfWork.TimesheetSettlementPeriodConfigurationRepository
                    .GetAll()
                    .FirstOrDefault();

                if (entity != null)
                {
                    _unitOfWork.TimesheetSettlementPeriodConfigurationRepository.Update(entity);
                }

                // Removes every period item whose start date is on or after startDate, including
                // one starting exactly on it, filtering only by that date.
                _unitOfWork.TimesheetSettlementPeriodConfigurationItemRepository
                    .DeleteByExpression(x => x.PeriodStartDate >= startDate);
            }
        }
    }
}
