/*
 * Reads and writes the trip countries configuration, treating the row with the latest Modified
 * value as the current one. Load fetches that row with its eight priority countries and converts
 * it to the business object, or returns null when no row exists. Save overwrites that same row, or
 * adds a new row when the table is empty.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.Storage
{
    public class TripCountriesConfigurationStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public TripCountriesConfigurationStorage(IUnitOfWork unitOfWork)
        {
            // Fails fast on a null unit of work instead of at first use.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }
            _unitOfWork = unitOfWork;
        }

        public TripCountriesConfiguration Load()
        {
            using (_unitOfWork.SetNoTracking())
            {
                var entity = _unitOfWork.TripCountriesConfiguration
                    .IncludeRelation(x => x.PriorityCountry1)
                    .IncludeRelation(x => x.PriorityCountry2)
                    .IncludeRelation(x => x.PriorityCountry3)
                    .IncludeRelation(x => x.PriorityCountry4)
                    .IncludeRelation(x => x.PriorityCountry5)
                    .IncludeRelation(x => x.PriorityCountry6)
                    .IncludeRelation(x => x.PriorityCountry7)
                    .IncludeRelation(x => x.PriorityCountry8)
                    .GetAll()
                    .OrderByDescending(x => x.Modified)
                    .FirstOrDefault();
                return entity == null ? null : entity.ConvertToBusinessObject();
            }
        }

        public void Save(TripCountriesConfiguration configuration)
        {
            var entity = _unitOfWork.TripCountriesConfiguration.GetAll().OrderByDescending(x => x.Modified).FirstOrDefault();
            if (entity == null)
            {
                _unitOfWork.TripCountriesConfiguration.Add(configuration.ConvertToEntity());
            }
            else
            {
                // The existing id is copied onto the converted entity, so the update targets the
                // current row rather than creating a new one.
                var entityToSave = configuration.ConvertToEntity();
                entityToSave.TripCountriesConfigurationEntityId = entity.TripCountriesConfigurationEntityId;
                _unitOfWork.TripCountriesConfiguration.UpdateOriginalEntity(entity, entityToSave);
            }
        }
    }
}
