/*
 * Maps driver card activity records between the stored entity and the business object, one at a
 * time or as lists. The activity kind is stored as an int and cast back to the ActivityType enum.
 * Reading back also attaches the related card number, which is built from the entity's DriverCard
 * navigation.
 */
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverCardActivityExtension
    {
        /// <summary>
        /// Only the card id is written. The card number held on the business object is not stored
        /// on the activity row.
        /// </summary>
        public static DriverCardActivityEntity ConvertToEntity(this DriverCardActivity driverCardActivity)
        {
            var activityId = driverCardActivity.CardActivityId;
            var cardId = driverCardActivity.DriverCardId;
            
            return new DriverCardActivityEntity
            {
                DriverCardActivityEntityId = activityId,
                Activity = (int) driverCardActivity.Activity,
                StartTime = driverCardActivity.StartTime,
                EndTime = driverCardActivity.EndTime,
                DriverCardEntityId = cardId                
            };
        }

        public static DriverCardActivity ConvertToBusinessObject(this DriverCardActivityEntity entity)
        {
            var driverActivity = new DriverCardActivity()
            {
                CardActivityId = entity.DriverCardActivityEntityId,
                Activity = (DriverCardActivity.ActivityType)entity.Activity,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
            }; 
            
            // Reads the DriverCard navigation without a null check, so the related card must be
            // loaded with the activity. If DriverCard is null, this line throws a
            // NullReferenceException.
            var cardNumber = new DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode);
            var cardId = entity.DriverCardEntityId;
            driverActivity.SetRelatedDriver(cardNumber, cardId);

            return driverActivity;
        }

        public static List<DriverCardActivityEntity> ConvertToEntity(this ICollection<DriverCardActivity> driverCardActivities)
        {
            return driverCardActivities.Select(driverActivity => driverActivity.ConvertToEntity()).ToList();
        }

        /// <summary>
        /// Converts eagerly with ToList, so each element is converted once. Every entity in the
        /// list needs its DriverCard loaded.
        /// </summary>
        public static List<DriverCardActivity> ConvertToBusinessObject(this List<DriverCardActivityEntity> entity)
        {
            return entity.Select(activityEntity => activityEntity.ConvertToBusinessObject()).ToList();
        }
    }
}
