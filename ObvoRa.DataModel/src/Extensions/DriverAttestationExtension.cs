/*
 * Maps a driver attestation between its business object and its database entity, copying the
 * fields one by one in both directions. The attestation type is stored as an int. Going in, the
 * driver becomes a numeric key; coming out, it is rebuilt from the entity's loaded driver object.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Attestation;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverAttestationExtension
    {
        /// <summary>
        /// Needs a non-null Driver, because its DriverId is read directly. Only the foreign key
        /// DriverEntityId is filled, not a driver object. BirthDate is written to the entity's
        /// Birthday property.
        /// </summary>
        public static DriverAttestationEntity ConvertToEntity(this DriverAttestation driverAttestation)
        {
            return new DriverAttestationEntity
            {
                DriverAttestationEntityId = driverAttestation.Id,
                StartTime = driverAttestation.StartTime,
                EndTime = driverAttestation.EndTime,
                Type = (int)driverAttestation.Type,
                DriverEntityId = (int)driverAttestation.Driver.DriverId,
                AcceptedDate = driverAttestation.AcceptedDate,
                CreatedDate = driverAttestation.CreatedDate,
                AcceptedPlace = driverAttestation.AcceptedPlace,
                CreatedPlace = driverAttestation.CreatedPlace,
                ActivityStartTime = driverAttestation.ActivityStartTime,
                ActivityEndTime = driverAttestation.ActivityEndTime,
                Issuer = driverAttestation.Issuer,
                Position = driverAttestation.Position,
                UseLastActivity = driverAttestation.UseLastActivity,
                EnglishVersion = driverAttestation.EnglishVersion,
                Birthday  = driverAttestation.BirthDate,
                WorkStartDate = driverAttestation.WorkStartDate,
                DrivingLicenceNumber = driverAttestation.DrivingLicenceNumber
            };
        }

        /// <summary>
        /// The driver is rebuilt from entity.Driver rather than from DriverEntityId, so the entity
        /// has to be loaded together with its driver. Any stored int converts to AttestationType,
        /// even one that matches no named member.
        /// </summary>
        public static DriverAttestation ConvertToBusinessObject(this DriverAttestationEntity entity)
        {
            return new DriverAttestation
            {
                Id = entity.DriverAttestationEntityId,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                Type = (AttestationType)entity.Type,
                Driver = entity.Driver.ConvertToBusinessObject(),
                AcceptedDate = entity.AcceptedDate,
                CreatedDate = entity.CreatedDate,
                AcceptedPlace = entity.AcceptedPlace,
                CreatedPlace = entity.CreatedPlace,
                ActivityStartTime = entity.ActivityStartTime,
                ActivityEndTime = entity.ActivityEndTime,
                Issuer = entity.Issuer,
                Position = entity.Position,
                UseLastActivity = entity.UseLastActivity,
                EnglishVersion = entity.EnglishVersion,
                BirthDate = entity.Birthday,
                WorkStartDate = entity.WorkStartDate,
                DrivingLicenceNumber = entity.DrivingLicenceNumber
            };
        }
    }
}
