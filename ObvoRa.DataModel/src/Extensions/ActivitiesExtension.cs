/*
 * Converts driver activity records between stored entities or lightweight query DTOs and the
 * business objects, in both directions. Conversions toward an entity turn a vehicle identification
 * id into a nullable foreign key, which is set only when the id is positive, and cast the enum
 * fields to numeric columns. Conversions toward a business object pass start and end times through
 * Truncate, cast the stored numbers back to enums, and attach vehicle and driver card identity
 * with setter methods once the object exists. The two list overloads at the end run the
 * single-item conversions element by element.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Extensions
{
    public static class ActivitiesExtension
    {
        /// <summary>
        /// Maps a RelatedDriverActivity, including Slot and the driver card id the activity already
        /// holds. The DriverActivity overload below instead takes the card id as an argument and
        /// does not map Slot.
        /// </summary>
        public static DriverActivityEntity ConvertToEntity(this RelatedDriverActivity driverActivity)
        {
            // A non-positive id means no vehicle is linked, so the column stays null instead of
            // holding 0. For example, VehicleIdentificationId 0 gives null and 17 gives 17.
            int? vehicleIdentificationEntityId = null;
            if (driverActivity.VehicleIdentificationId > 0)
                vehicleIdentificationEntityId = driverActivity.VehicleIdentificationId;
            int driverCardEntityId = driverActivity.DriverCardId;
            return new DriverActivityEntity
            {
                DriverActivityEntityId = driverActivity.ActivityId,
                StartTime = driverActivity.StartTime,
                EndTime = driverActivity.EndTime,
                Type = (int)driverActivity.Type,
                Slot = (int)driverActivity.Slot,
                Crew = driverActivity.Crew,
                FerryTrainCrossing = driverActivity.FerryTrainCrossing,
                ManualEntry = driverActivity.ManualEntry,
                VehicleIdentificationEntityId = vehicleIdentificationEntityId,
                DriverCardEntityId = driverCardEntityId,
                Source = (int)driverActivity.Source
            };
        }

        /// <summary>
        /// Builds a RelatedDriverActivity from a query DTO and keeps the row's Changed and
        /// IsModifiedByUser flags and both presence flags. It is the per-item step of the list
        /// conversion at the end of the class.
        /// </summary>
        public static RelatedDriverActivity ConvertToBusinessObject(this DriverActivityLightDto entity) 
        {
            RelatedDriverActivity tempActivity = new RelatedDriverActivity()
            {
                ActivityId = entity.DriverActivityEntityId,
                UserModifiedActivityId = entity.UserModifiedActivityId,
                StartTime = entity.StartTime.Truncate(),
                EndTime = entity.EndTime.Truncate(),
                Changed = entity.Changed,
                IsModifiedByUser = entity.IsModifiedByUser,
                Type = (DriverActivity.ActivityTypes)(entity.Type),
                Slot = (DriverActivity.TachoSlot)(entity.Slot),
                Source = (DriverActivity.SourceType)(entity.Source),
                Crew = entity.Crew,
                DriverId = entity.DriverId,
                FerryTrainCrossing = entity.FerryTrainCrossing,
                ManualEntry = entity.ManualEntry,
                DriverCardActivityPresent = entity.DriverCardActivityPresent,
                VehicleActivityPresent = entity.VehicleActivityPresent,
                DriverTachographChartId = entity.TachographChartEntityId,
                OutOfScopeDriving = entity.OutOfScopeDriving,
                Created = entity.Created,
                Modified = entity.Modified
            };
            // The registration number is rebuilt from the three plain DTO columns rather than from
            // a loaded entity. A null vehicle identification id is passed as 0.
            tempActivity.SetRelatedVehicleIdentification(new VehicleRegistrationNumber(entity.RegistrationNumber, entity.NotNormalizedRegistrationNumber, entity.AliasOfRegistrationNumber), entity.VehicleIdentificationEntityId ?? 0);
            // The driver card is identified by card number plus issuing nation, and linked by its
            // entity id.
            tempActivity.SetRelatedDriver(new DriverCardNumber(entity.CardNumber, entity.CardIssuingNationCode), entity.DriverCardEntityId);
            return tempActivity;
        }

        /// <summary>
        /// The key comes from UserModifiedActivityId, not ActivityId. Slot and driver card are not
        /// mapped, so this row holds only the user's edited interval, type and vehicle.
        /// </summary>
        public static UserModifiedDriverActivityEntity ConvertToUserModifiedEntity(this DriverActivity driverActivity)
        {
            int? vehicleIdentificationEntityId = null;
            if (driverActivity.VehicleIdentificationId > 0)
                vehicleIdentificationEntityId = driverActivity.VehicleIdentificationId;
            return new UserModifiedDriverActivityEntity
            {
                UserModifiedDriverActivityEntityId = driverActivity.UserModifiedActivityId,
                StartTime = driverActivity.StartTime,
                EndTime = driverActivity.EndTime,
                Type = (int)driverActivity.Type,
                Crew = driverActivity.Crew,
                Source = (int)driverActivity.Source,
                FerryTrainCrossing = driverActivity.FerryTrainCrossing,
                ManualEntry = driverActivity.ManualEntry,
                VehicleIdentificationEntityId = vehicleIdentificationEntityId
            };
        }

        /// <summary>
        /// The caller supplies the driver card foreign key, because this DriverActivity overload
        /// does not read one from the activity. Slot is not mapped here.
        /// </summary>
        public static DriverActivityEntity ConvertToEntity(this DriverActivity driverActivity, int driverCardEntityId)
        {
            int? vehicleIdentificationEntityId = null;
            if (driverActivity.VehicleIdentificationId > 0)
                vehicleIdentificationEntityId = driverActivity.VehicleIdentificationId;
            return new DriverActivityEntity
            {
                DriverActivityEntityId = driverActivity.ActivityId,
                DriverCardEntityId = driverCardEntityId,
                StartTime = driverActivity.StartTime,
                EndTime = driverActivity.EndTime,
                Type = (int)driverActivity.Type,
                Crew = driverActivity.Crew,
                FerryTrainCrossing = driverActivity.FerryTrainCrossing,
                ManualEntry = driverActivity.ManualEntry,
                VehicleIdentificationEntityId = vehicleIdentificationEntityId,
                Source = (int)driverActivity.Source
            };
        }

        /// <summary>
        /// Carries the most fields of any entity conversion, including the user-modification link,
        /// change flags, slot, chart id and out-of-scope flag. Type is cast to short, and Source
        /// and Slot to byte, so their enum values must fit those column types.
        /// </summary>
        public static MergedDriverActivityEntity ConvertToMergedEntity(this DriverActivity driverActivity, int driverCardEntityId)
        {
            int? vehicleIdentificationEntityId = null;
            if (driverActivity.VehicleIdentificationId > 0)
                vehicleIdentificationEntityId = driverActivity.VehicleIdentificationId;
            return new MergedDriverActivityEntity
            {
                MergedDriverActivityEntityId = driverActivity.ActivityId,
                DriverCardEntityId = driverCardEntityId,
                UserModifiedActivityId = driverActivity.UserModifiedActivityId,
                StartTime = driverActivity.StartTime,
                EndTime = driverActivity.EndTime,
                Type = (short)driverActivity.Type,
                Crew = driverActivity.Crew,
                FerryTrainCrossing = driverActivity.FerryTrainCrossing,
                ManualEntry = driverActivity.ManualEntry,
                VehicleIdentificationEntityId = vehicleIdentificationEntityId,
                Source = (byte)driverActivity.Source,
                Changed = driverActivity.Changed,
                IsModifiedByUser = driverActivity.IsModifiedByUser,
                Slot = (byte)driverActivity.Slot,
                DriverTachographChartId = driverActivity.DriverTachographChartId,
                OutOfScopeDriving = driverActivity.OutOfScopeDriving
            };
        }

        /// <summary>
        /// Changed is forced to false, so a freshly loaded activity starts unmodified. The driver
        /// card id is not carried over.
        /// </summary>
        public static DriverActivity ConvertToBusinessObject(this DriverActivityEntity entity)
        {
            DriverActivity tempActivity = new DriverActivity
            {
                ActivityId = entity.DriverActivityEntityId,
                StartTime = entity.StartTime.Truncate(),
                EndTime = entity.EndTime.Truncate(),
                Changed = false,
                Type = (DriverActivity.ActivityTypes)(entity.Type),
                Slot = (DriverActivity.TachoSlot)(entity.Slot),
                Source = (DriverActivity.SourceType)(entity.Source),
                Crew = entity.Crew,
                FerryTrainCrossing = entity.FerryTrainCrossing,
                ManualEntry = entity.ManualEntry,
                Created = entity.Created,
                Modified = entity.Modified
            };
            // The vehicle is attached only when the VehicleIdentification navigation property is
            // loaded. Otherwise the activity keeps no vehicle.
            if (entity.VehicleIdentification != null)
            {
                // Both the registration number and the id come from the loaded navigation object,
                // not from the foreign key column.
                tempActivity.SetRelatedVehicleIdentification(entity.VehicleIdentification.GetVehicleRegistrationNumber(), entity.VehicleIdentification.VehicleIdentificationEntityId);
            }

            return tempActivity;
        }

        /// <summary>
        /// Writes a tachograph chart activity row, linked to its chart through
        /// DriverTachographChartId. This row has no Source, Slot or driver card columns.
        /// </summary>
        public static TachographChartActivityEntity ConvertToTachographChartActivityEntity(this DriverActivity driverActivity)
        {
            int? vehicleIdentificationEntityId = null;
            if (driverActivity.VehicleIdentificationId > 0)
                vehicleIdentificationEntityId = driverActivity.VehicleIdentificationId;
            return new TachographChartActivityEntity
            {
                TachographChartActivityEntityId = driverActivity.ActivityId,
                StartTime = driverActivity.StartTime,
                EndTime = driverActivity.EndTime,
                Type = (int)driverActivity.Type,
                Crew = driverActivity.Crew,
                ManualEntry = driverActivity.ManualEntry,
                FerryTrainCrossing = driverActivity.FerryTrainCrossing,
                VehicleIdentificationEntityId = vehicleIdentificationEntityId,
                DriverTachographChartEntityId = driverActivity.DriverTachographChartId
            };
        }

        /// <summary>
        /// Both ActivityId and UserModifiedActivityId take the DTO's DriverActivityEntityId.
        /// Changed and IsModifiedByUser are both forced to true because the row comes from user
        /// edits. Slot is not mapped.
        /// </summary>
        public static DriverActivity ConvertToUserModifiedBusinessObject(this UserModifiedActivityLightDto entity)
        {
            DriverActivity tempActivity = new DriverActivity
            {
                ActivityId = entity.DriverActivityEntityId,
                UserModifiedActivityId = entity.DriverActivityEntityId,
                StartTime = entity.StartTime.Truncate(),
                EndTime = entity.EndTime.Truncate(),
                Changed = true,
                IsModifiedByUser = true,
                DriverId = entity.DriverId,
                Type = (DriverActivity.ActivityTypes)(entity.Type),
                Source = (DriverActivity.SourceType)(entity.Source),
                Crew = entity.Crew,
                FerryTrainCrossing = entity.FerryTrainCrossing,
                ManualEntry = entity.ManualEntry,
                DriverCardActivityPresent = entity.DriverCardActivityPresent,
                Created = entity.Created,
                Modified = entity.Modified,
            };
            // A null vehicle identification id becomes 0.
            tempActivity.SetRelatedVehicleIdentification(new VehicleRegistrationNumber(entity.RegistrationNumber, entity.NotNormalizedRegistrationNumber, entity.AliasOfRegistrationNumber), entity.VehicleIdentificationEntityId ?? 0);

            return tempActivity;
        }

        /// <summary>
        /// The entity stores no source, so Source is fixed to TachographChart and Changed is set to
        /// true.
        /// </summary>
        public static DriverActivity ConvertToBusinessObject(this TachographChartActivityEntity entity)
        {
            DriverActivity tempActivity = new DriverActivity
            {
                ActivityId = entity.TachographChartActivityEntityId,
                StartTime = entity.StartTime.Truncate(),
                EndTime = entity.EndTime.Truncate(),
                Changed = true,
                Type = (DriverActivity.ActivityTypes)(entity.Type),
                Source = DriverActivity.SourceType.TachographChart,
                Crew = entity.Crew,
                ManualEntry = entity.ManualEntry,
                FerryTrainCrossing = entity.FerryTrainCrossing,
                DriverTachographChartId = entity.DriverTachographChartEntityId,
                Created = entity.Created,
                Modified = entity.Modified
            };
            // Requires the VehicleIdentification navigation property to be loaded, because it is
            // read without a null check. The id comes from the nullable foreign key, with null
            // becoming 0.
            tempActivity.SetRelatedVehicleIdentification(entity.VehicleIdentification.GetVehicleRegistrationNumber(), entity.VehicleIdentificationEntityId ?? 0);

            return tempActivity;
        }

        /// <summary>
        /// Reads the same query DTO as a chart activity. Source is fixed to TachographChart and the
        /// chart id comes from TachographChartEntityId, whatever source the row records.
        /// </summary>
        public static DriverActivity ConvertToTachographChartBusinessObject(this DriverActivityLightDto entity)
        {
            DriverActivity tempActivity = new DriverActivity
            {
                ActivityId = entity.DriverActivityEntityId,
                StartTime = entity.StartTime.Truncate(),
                EndTime = entity.EndTime.Truncate(),
                Changed = true,
                Type = (DriverActivity.ActivityTypes)(entity.Type),
                Source = DriverActivity.SourceType.TachographChart,
                Crew = entity.Crew,
                ManualEntry = entity.ManualEntry,
                DriverId = entity.DriverId,
                FerryTrainCrossing = entity.FerryTrainCrossing,
                DriverTachographChartId = entity.TachographChartEntityId,
                DriverCardActivityPresent = entity.DriverCardActivityPresent,
                Created = entity.Created,
                Modified = entity.Modified
            };
            tempActivity.SetRelatedVehicleIdentification(new VehicleRegistrationNumber(entity.RegistrationNumber, entity.NotNormalizedRegistrationNumber, entity.AliasOfRegistrationNumber), entity.VehicleIdentificationEntityId ?? 0);

            return tempActivity;
        }

        /// <summary>
        /// Like the conversion above, but it produces a VehicleSourceDriverActivity that also
        /// carries the driver's name, the vehicle presence flag and the driver card link.
        /// </summary>
        public static VehicleSourceDriverActivity ConvertToVehicleTachographChartBusinessObject(this DriverActivityLightDto entity)
        {
            VehicleSourceDriverActivity tempActivity = new VehicleSourceDriverActivity
            {
                ActivityId = entity.DriverActivityEntityId,
                StartTime = entity.StartTime.Truncate(),
                EndTime = entity.EndTime.Truncate(),
                Changed = true,
                Type = (DriverActivity.ActivityTypes)(entity.Type),
                Source = DriverActivity.SourceType.TachographChart,
                Crew = entity.Crew,
                ManualEntry = entity.ManualEntry,
                FerryTrainCrossing = entity.FerryTrainCrossing,
                DriverTachographChartId = entity.TachographChartEntityId,
                DriverId = entity.DriverId,
                VehicleActivityPresent = entity.VehicleActivityPresent,
                DriverCardActivityPresent = entity.DriverCardActivityPresent,
                Created = entity.Created,
                Modified = entity.Modified
            };
            // Attaches the driver's first name and surname from the DTO before the vehicle and
            // card links are set.
            tempActivity.SetReleatedDriver(entity.DriverName, entity.DriverSurname);
            tempActivity.SetRelatedVehicleIdentification(new VehicleRegistrationNumber(entity.RegistrationNumber, entity.NotNormalizedRegistrationNumber, entity.AliasOfRegistrationNumber), entity.VehicleIdentificationEntityId ?? 0);
            tempActivity.SetRelatedDriver(new DriverCardNumber(entity.CardNumber, entity.CardIssuingNationCode), entity.DriverCardEntityId);

            return tempActivity;
        }

        /// <summary>
        /// Builds a new list by applying the RelatedDriverActivity-to-entity conversion to each
        /// element, in input order.
        /// </summary>
        public static List<DriverActivityEntity> ConvertToEntity(this ICollection<RelatedDriverActivity> driverActivities)
        {
            return driverActivities
                .Select(driverActivity => driverActivity.ConvertToEntity())
                .ToList();
        }

        /// <summary>
        /// Applies the DTO-to-RelatedDriverActivity conversion to each row. The result is a new
        /// List exposed as ICollection, in the same order.
        /// </summary>
        public static ICollection<RelatedDriverActivity> ConvertToBusinessObject(this List<DriverActivityLightDto> entity)
        {
            return entity.Select(activityEntity => activityEntity.ConvertToBusinessObject())
                .ToList();
        }
    }
}
