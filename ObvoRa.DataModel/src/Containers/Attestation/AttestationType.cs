/*
 * Enumerates attestation kinds with explicit numbers 0 to 6, and every member except None carries
 * a LocalizedDescription naming its Resources entry.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Containers.Attestation
{
   public enum AttestationType
   {
      /// <summary>
      /// None is 0, so default(AttestationType) and any uninitialized field of this type hold it,
      /// and it has no localized description.
      /// </summary>
      None = 0,

      [LocalizedDescription(nameof(Resources.AttestationTypeDriving), typeof(Resources))]
      Driving = 1,

      [LocalizedDescription(nameof(Resources.AttestationTypeWork), typeof(Resources))]
      Work = 2,

      [LocalizedDescription(nameof(Resources.AttestationTypeAvailability), typeof(Resources))]
      Availability = 3,

      [LocalizedDescription(nameof(Resources.AttestationTypeRest), typeof(Resources))]
      Rest = 4,

      [LocalizedDescription(nameof(Resources.AttestationTypeTimeOff), typeof(Resources))]
      TimeOff = 5,

      [LocalizedDescription(nameof(Resources.AttestationTypeSickLeave), typeof(Resources))]
      SickLeave = 6,
   }
}
