/*
 * Reads and writes driver attestations through a shared unit of work, converting between stored
 * entities and business objects. Loads run with tracking disabled, keep attestations of the given
 * drivers that overlap a time window, and sort them by start time, then end time. Writes and
 * deletes only register changes with the unit of work. The period-based removals reuse the
 * single-driver load to find what to delete, and a new record gets its database id copied back
 * only after the unit of work commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Attestation;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
	public class DriverAttestationStorage : IDriverAttestationStorage
	{
		private readonly IUnitOfWork _unitOfWork;

        public DriverAttestationStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public ICollection<DriverAttestation> LoadAttestations(List<Driver> drivers, DateTime startTime, DateTime endTime)
        {   
            var ids = drivers.Select(d => d.DriverId.Value).ToList();
            using (_unitOfWork.SetNoTracking())
            {
                // An attestation is kept when it overlaps the window: it ends after startTime and
                // starts before endTime, so one that only touches an edge is left out. Example:
                // for a window of 08:00-16:00, 15:00-17:00 is kept and 16:00-18:00 is dropped. The
                // first ToList runs the query before the results are converted to business
                // objects.
                List<DriverAttestation> attestations = _unitOfWork.DriverAttestations.IncludeRelation(r => r.Driver).GetAll().Where(a => ids.Contains(a.DriverEntityId) && a.EndTime > startTime && a.StartTime < endTime).ToList().Select(a => a.ConvertToBusinessObject()).OrderBy(a => a.StartTime).ThenBy(a => a.EndTime).ToList();
                return attestations;
            }
        }
        public ICollection<DriverAttestation> LoadAttestations(Driver driver, DateTime startTime, DateTime endTime)
        {
            // A null driver gives an empty list rather than an exception.
            if (driver == null)
            {
                return new List<DriverAttestation>();
            }

            using (_unitOfWork.SetNoTracking())
            {
                var attestationEntities = _unitOfWork.DriverAttestations.IncludeRelation(r => r.Driver).GetAll();


                List<DriverAttestation> attestations = attestationEntities.Where(a => a.DriverEntityId == driver.DriverId && a.EndTime > startTime && a.StartTime < endTime).ToList().Select(a => a.ConvertToBusinessObject()).OrderBy(a => a.StartTime).ThenBy(a => a.EndTime).ToList();
                return attestations;
            }
        }
		public DriverAttestation LoadAttestation(int id)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var attestationEntity = _unitOfWork.DriverAttestations.IncludeRelation(r => r.Driver).GetByExpression(e => e.DriverAttestationEntityId == id);
                var attestation = attestationEntity.ConvertToBusinessObject();
                return attestation;
            }
        }

		public void AddOrUpdate(ICollection<DriverAttestation> attestations)
		{
			foreach(var attestation in attestations)
			{
				var entity = attestation.ConvertToEntity();
				// An Id of 0 marks an attestation that is not yet stored.
				if(attestation.Id == 0)
				{
					_unitOfWork.DriverAttestations.Add(entity);
					// The generated key exists only after commit, so the business object's Id is
					// set by a deferred action and stays 0 until then.
					_unitOfWork.AddAfterCommitAction(() => attestation.Id = entity.DriverAttestationEntityId);
				}
				else
					_unitOfWork.DriverAttestations.Update(entity);
			}
		}

		public void Remove(List<DriverAttestation> attestations)
        {
            foreach (var attestation in attestations)
            {
                var entity = attestation.ConvertToEntity();
                _unitOfWork.DriverAttestations.Delete(entity);
            }
        }
		public void Remove(Driver driver, List<DriverEventsPeriod> periods)
        {
            foreach (DriverEventsPeriod period in periods)
            {
                // Any attestation that overlaps the period at all is deleted, not only those lying
                // fully inside it.
                ICollection<DriverAttestation> countedInPeriodAttestations = LoadAttestations(driver, period.StartDate, period.EndDate);
                
                foreach (var attestation in countedInPeriodAttestations)
                {
                    var entity = attestation.ConvertToEntity();
                    _unitOfWork.DriverAttestations.Delete(entity);
                }
            }
        }
	    public void Remove(Driver driver, List<DateTime> periods)
	    {
	        foreach (DateTime period in periods)
	        {
	            // Each date stands for one day: the window runs from that date to the next day,
	            // with both ends converted to universal time before the overlap query.
	            ICollection<DriverAttestation> countedInPeriodAttestations = LoadAttestations(driver, period.ConvertToUniversalTime(), period.AddDays(1).ConvertToUniversalTime());

	            foreach (var attestation in countedInPeriodAttestations)
	            {
	                var entity = attestation.ConvertToEntity();
	                _unitOfWork.DriverAttestations.Delete(entity);
	            }
	        }
	    }
    }
}
