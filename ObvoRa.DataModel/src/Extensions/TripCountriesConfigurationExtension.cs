/*
 * Maps the eight priority country slots of a trip countries configuration between entity and
 * model. Reading turns each Country navigation into a model, and writing keeps only each country's
 * Id, so a loaded configuration can be saved without its Country objects attached.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    public static class TripCountriesConfigurationExtension
    {
        public static TripCountriesConfiguration ConvertToBusinessObject(this TripCountriesConfigurationEntity entity)
        {
            // A missing navigation becomes an empty Country instead of null, so every slot in the
            // model is non-null and ConvertToEntity can read .Id from each; an empty Country is
            // saved with whatever Id it was built with.
            return new TripCountriesConfiguration
            {
                PriorityCountry1 = entity.PriorityCountry1?.ConvertToCountryObject() ?? new Country(),
                PriorityCountry2 = entity.PriorityCountry2?.ConvertToCountryObject() ?? new Country(),
                PriorityCountry3 = entity.PriorityCountry3?.ConvertToCountryObject() ?? new Country(),
                PriorityCountry4 = entity.PriorityCountry4?.ConvertToCountryObject() ?? new Country(),
                PriorityCountry5 = entity.PriorityCountry5?.ConvertToCountryObject() ?? new Country(),
                PriorityCountry6 = entity.PriorityCountry6?.ConvertToCountryObject() ?? new Country(),
                PriorityCountry7 = entity.PriorityCountry7?.ConvertToCountryObject() ?? new Country(),
                PriorityCountry8 = entity.PriorityCountry8?.ConvertToCountryObject() ?? new Country(),
            };
        }

        public static TripCountriesConfigurationEntity ConvertToEntity(this TripCountriesConfiguration entity)
        {
            // Every PriorityCountryN on the model must be non-null, or reading .Id throws;
            // navigations are set to null so only the Id fields carry the link.
            return new TripCountriesConfigurationEntity
            {
                PriorityCountry1Id = entity.PriorityCountry1.Id,
                PriorityCountry1 = null,
                PriorityCountry2Id = entity.PriorityCountry2.Id,
                PriorityCountry2 = null,
                PriorityCountry3Id = entity.PriorityCountry3.Id,
                PriorityCountry3 = null,
                PriorityCountry4Id = entity.PriorityCountry4.Id,
                PriorityCountry4 = null,
                PriorityCountry5Id = entity.PriorityCountry5.Id,
                PriorityCountry5 = null,
                PriorityCountry6Id = entity.PriorityCountry6.Id,
                PriorityCountry6 = null,
                PriorityCountry7Id = entity.PriorityCountry7.Id,
                PriorityCountry7 = null,
                PriorityCountry8Id = entity.PriorityCountry8.Id,
                PriorityCountry8 = null
            };
        }
    }
}
