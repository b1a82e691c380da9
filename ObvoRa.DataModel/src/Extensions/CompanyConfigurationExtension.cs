/*
 * Maps company configuration between the business container and the stored entity, copying the
 * same seven values in both directions. Only the key is renamed: CompanyId on the business side
 * pairs with CompanyConfigurationEntityId on the entity side.
 */
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataModel.Containers.Administration;

namespace ObvoRa.DataModel.Extensions
{
    public static class CompanyConfigurationExtension
    {
        /// <summary>
        /// Each call builds a new entity and looks nothing up, so the entity key comes only from
        /// CompanyId.
        /// </summary>
        public static CompanyConfigurationEntity ConvertToEntity(this CompanyConfiguration company)
        {
            var result = new CompanyConfigurationEntity
            {
                CompanyConfigurationEntityId = company.CompanyId,
                CompanyName = company.CompanyName,
                Description = company.Description,
                UniqueIdentifier = company.UniqueIdentifier,
                AssignedUsers = company.AssignedUsers,
                WebSupport = company.WebSupport,
                SubscriptionEnabled = company.SubscriptionEnabled
            };
            return result;
        }

        /// <summary>
        /// This is the reverse of ConvertToEntity, so converting one way and then back returns the
        /// same seven values.
        /// </summary>
        public static CompanyConfiguration ConvertToBusinessObject(this CompanyConfigurationEntity entity)
        {
            var result = new CompanyConfiguration
            {
                CompanyId = entity.CompanyConfigurationEntityId,
                CompanyName = entity.CompanyName,
                Description = entity.Description,
                UniqueIdentifier = entity.UniqueIdentifier,
                AssignedUsers = entity.AssignedUsers,
                WebSupport = entity.WebSupport,
                SubscriptionEnabled = entity.SubscriptionEnabled
            };

            return result;
        }
    }
}
