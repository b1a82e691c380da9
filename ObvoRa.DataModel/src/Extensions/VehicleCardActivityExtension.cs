/*
 * Converts card-recorded vehicle activities between business objects and entities, and maps lists
 * of them element by element. Writing stores enums as ints and turns a non-positive driver card id
 * into a null key. Reading casts the ints back and rebuilds the registration number from the
 * linked vehicle identification entity. It attaches driver card identity only when the DriverCard
 * navigation is loaded.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Containers.DriverActivity;
using VehicleCardActivityEntity = ObvoRa.DataAccess.Entities.VehicleCardActivityEntity;

namespace ObvoRa.DataModel.Extensions
{
    public static class VehicleCardActivityExtension
    {
        public static VehicleCardActivityEntity ConvertToEntity(this VehicleSourceCardActivity vehicleCardActivity)
        {
            var cardActivityId = vehicleCardActivity.CardActivityId;
            // Uses the same convention as driver activities: 0 or -1 becomes null, and any
            // positive id is kept.
            var driverCardId = vehicleCardActivity.DriverCardId <= 0 ? null : (int?)vehicleCardActivity.DriverCardId;

            return new VehicleCardActivityEntity()
                   {
                       VehicleCardActivityEntityId = cardActivityId,
                       DriverCardEntityId = driverCardId,
                       VehicleIdentificationEntityId = vehicleCardActivity.VehicleIdentificationId,
                       Activity = (int)vehicleCardActivity.Activity,
                       Slot = (int)vehicleCardActivity.CardSlotNumber,
                       StartTime = vehicleCardActivity.StartTime,
                       EndTime = vehicleCardActivity.EndTime,
                   };
        }

        public static VehicleSourceCardActivity ConvertToBusinessObject(this VehicleCardActivityEntity entity)
        {
            var activity = new VehicleSourceCardActivity()
                           {
                               CardActivityId = entity.VehicleCardActivityEntityId,
                               Activity = (DriverCardActivity.ActivityType)entity.Activity,
                               CardSlotNumber = (DriverCardInsertionWithdrawal.SlotNumber)entity.Slot,
                               StartTime = entity.StartTime,
                               EndTime = entity.EndTime
                           };

        // The registration number is derived from the VehicleIdentification navigation and paired
        // with the id from the foreign-key column.
        var registrationNumber = VehicleIdentificationExtension.GetVehicleRegistrationNumber( entity.VehicleIdentification );
        var vihicleIdentificationId = entity.VehicleIdentificationEntityId;
        activity.SetRelatedVehicleIdentification(registrationNumber, vihicleIdentificationId);
        // The driver is attached only when the DriverCard navigation is loaded, so a row loaded
        // without it gets no driver even if DriverCardEntityId has a value.
        if (entity.DriverCard != null)
        {
            var driverCardNumber = new DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode);
            // A null card key becomes 0.
            var driverCardId = entity.DriverCardEntityId.HasValue ? entity.DriverCardEntityId.Value : 0;
            activity.SetRelatedDriver(driverCardNumber, driverCardId );
        }
            
            return activity;
        }

        public static List<VehicleCardActivityEntity> ConvertToEntity( this ICollection<VehicleSourceCardActivity> vehicleCardActivities )
        {
            return vehicleCardActivities.Select( ( activity ) => activity.ConvertToEntity() ).ToList();
        }

        /// <summary>
        /// One business object is produced per entity, in the same order.
        /// </summary>
        public static List<VehicleSourceCardActivity> ConvertToBusinessObject( this List<VehicleCardActivityEntity> entity )
        {
            return entity.Select( ( activityEntity ) => activityEntity.ConvertToBusinessObject() ).ToList();
        }

    }
}
