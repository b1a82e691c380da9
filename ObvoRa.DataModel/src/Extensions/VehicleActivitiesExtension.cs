/*
 * Converts vehicle-recorded driver activities between business objects, persistence entities and a
 * lighter read DTO. Enums are stored as ints and cast back on read, and start and end times go
 * through Truncate when read. The collection overloads apply the single-item conversions in list
 * order. The DTO overloads take driver names either from a supplied Driver or from the DTO's own
 * related-driver fields. They also attach vehicle registration and driver card identification
 * through setter methods on the activity.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using VehicleActivityEntity = ObvoRa.DataAccess.Entities.VehicleActivityEntity;

namespace ObvoRa.DataModel.Extensions
{
    public static class VehicleActivitiesExtension
    {
        public static VehicleActivityEntity ConvertToVehicleActivityEntity( this VehicleSourceDriverActivity vehicleActivity, int? identificationId = null )
        {
            // A card id of zero or below means no card and is stored as a null foreign key: 0
            // becomes null, 17 stays 17.
            var driverCardId = vehicleActivity.DriverCardId <= 0 ? null : (int?)vehicleActivity.DriverCardId;
            // An explicit identificationId overrides the activity's own. The collection overload
            // passes none, so each activity keeps its own vehicle identification id.
            int vehicleIdentificationId = identificationId ?? vehicleActivity.VehicleIdentificationId;

            return new VehicleActivityEntity()
                   {
                       VehicleActivityEntityId = vehicleActivity.ActivityId,
                       VehicleIdentificationEntityId = vehicleIdentificationId,
                       DriverCardEntityId = driverCardId,
                       StartTime = vehicleActivity.StartTime,
                       EndTime = vehicleActivity.EndTime,
                       Type = ( int ) vehicleActivity.Type,
                       Slot = ( int ) vehicleActivity.Slot,
                       Crew = vehicleActivity.Crew,
                       FerryTrainCrossing = vehicleActivity.FerryTrainCrossing,
                       ManualEntry = vehicleActivity.ManualEntry,
                       Source = ( int ) vehicleActivity.Source,
                       EquipmentCurrentDateTime = vehicleActivity.EquipmentCurrentDateTime,
                       IsModifiedByUser = vehicleActivity.IsModifiedByUser
                   };
        }

        public static VehicleSourceDriverActivity ConvertToBusinessObject( this VehicleActivityEntity vehicleActivity )
        {
            // Unlike the DTO overload, this one sets no DriverId, EquipmentCurrentDateTime,
            // vehicle identification or driver card. Only the fields listed are carried over.
            return new VehicleSourceDriverActivity
                       {
                           ActivityId = vehicleActivity.VehicleActivityEntityId,
                           StartTime = vehicleActivity.StartTime.Truncate(),
                           EndTime = vehicleActivity.EndTime.Truncate(),
                           Type = ( DriverActivity.ActivityTypes ) vehicleActivity.Type,
                           Slot = ( DriverActivity.TachoSlot ) vehicleActivity.Slot,
                           Crew = vehicleActivity.Crew,
                           FerryTrainCrossing = vehicleActivity.FerryTrainCrossing,
                           ManualEntry = vehicleActivity.ManualEntry,
                           Source = ( DriverActivity.SourceType ) vehicleActivity.Source,
                           IsModifiedByUser = vehicleActivity.IsModifiedByUser
                       };
        }

        /// <summary>
        /// ConvertToEntity on a collection calls ConvertToVehicleActivityEntity without an
        /// identification override.
        /// </summary>
        public static List<VehicleActivityEntity> ConvertToEntity( this ICollection<VehicleSourceDriverActivity> vehicleActivities )
        {
            return vehicleActivities.Select( ( activity ) => activity.ConvertToVehicleActivityEntity() ).ToList();
        }

        /// <summary>
        /// This DTO overload also fills the presence flags and DriverId, and explicitly sets
        /// Changed to false.
        /// </summary>
        public static VehicleSourceDriverActivity ConvertToBusinessObject( this VehicleActivityLightDto entity, string driverName, string driverSurname )
        {
            var newVehicleSourceDriverActivity = new VehicleSourceDriverActivity
                                                     {
                                                         ActivityId = entity.VehicleActivityEntityId,
                                                         StartTime = entity.StartTime.Truncate(),
                                                         EndTime = entity.EndTime.Truncate(),
                                                         Changed = false,
                                                         Type = ( DriverActivity.ActivityTypes ) entity.Type,
                                                         Slot = ( DriverActivity.TachoSlot ) entity.Slot,
                                                         DriverId = entity.DriverId,
                                                         Crew = entity.Crew,
                                                         FerryTrainCrossing = entity.FerryTrainCrossing,
                                                         ManualEntry = entity.ManualEntry,
                                                         DriverCardActivityPresent = entity.DriverCardActivityPresent,
                                                         VehicleActivityPresent = entity.VehicleActivityPresent,
                                                         EquipmentCurrentDateTime = entity.EquipmentCurrentDateTime,
                                                         Source = ( DriverActivity.SourceType ) entity.Source,
                                                         IsModifiedByUser = entity.IsModifiedByUser
                                                     };

            // Vehicle identification is always attached. It is built from the normalized,
            // not-normalized and alias registration numbers together with the identification
            // entity id.
            newVehicleSourceDriverActivity.SetRelatedVehicleIdentification( new VehicleRegistrationNumber( entity.RegistrationNumber, entity.NotNormalizedRegistrationNumber, entity.AliasOfRegistrationNumber ), entity.VehicleIdentificationEntityId );
            // The driver card and names are attached only when a card number is present and the
            // type is not NoData. Otherwise the activity has no related driver, even if names were
            // passed in.
            if ( !string.IsNullOrEmpty( entity.DriverCardNumber ) && newVehicleSourceDriverActivity.Type != DriverActivity.ActivityTypes.NoData )
            {
                string cardNumber = entity.DriverCardNumber;
                // A missing nation code or card entity id falls back to 0.
                newVehicleSourceDriverActivity.SetRelatedDriver( new DriverCardNumber( cardNumber, entity.CardIssuingNationCode ?? 0 ), entity.DriverCardEntityId ?? 0 );
                // The names come from the caller: either the supplied Driver or the DTO's
                // related-driver fields.
                newVehicleSourceDriverActivity.SetReleatedDriver( driverName, driverSurname );
            }

            return newVehicleSourceDriverActivity;
        }

        public static ICollection<VehicleSourceDriverActivity> ConvertToBusinessObject( this List<VehicleActivityLightDto> entity, Driver driver )
        {
            // Every activity in the list gets the same driver's name and surname, whatever card
            // each DTO carries. driver is dereferenced once per element, so it is never touched
            // for an empty list.
            return entity.Select( ( activityEntity ) => activityEntity.ConvertToBusinessObject( driver.Name, driver.Surname ) ).ToList();
        }

        public static ICollection<VehicleSourceDriverActivity> ConvertToBusinessObject( this List<VehicleActivityLightDto> entity )
        {
            // Each DTO supplies its own RelatedDriverName and RelatedDriverSurname.
            return entity.Select( ( activityEntity ) => activityEntity.ConvertToBusinessObject( activityEntity.RelatedDriverName, activityEntity.RelatedDriverSurname ) ).ToList();
        }
    }
}
