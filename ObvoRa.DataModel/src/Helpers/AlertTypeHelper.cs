/*
 * Converts an alert type into its localized display text, taking one resource string per alert
 * type. Types without a case get a dash, so the method never returns null through its fallback.
 */
#region

using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.Localization.Properties;

#endregion

namespace ObvoRa.DataModel.Helpers
{
    /// <summary>
    /// Holds only a static method; instances carry no state.
    /// </summary>
    public class AlertTypeHelper
    {
        public static string ConvertTypeToText(AlertType alertType)
        {
            // Fallback text returned unchanged when the switch below has no case for the given
            // type.
            var textAlert = "-";

            switch (alertType)
            {
                case AlertType.DriverCardExpireAlert:
                   textAlert = Resources.DriverCardExpireAlert;
                    break;
                case AlertType.DriverCardReadingAlert:
                    textAlert = Resources.DriverCardReadingAlert;
                    break;
                case AlertType.VehicleCardReadingAlert:
                    textAlert = Resources.VehicleCardReadingAlert;
                    break;
                case AlertType.VehicleCalibrationAlert:
                    textAlert = Resources.VehicleCalibrationAlert;
                    break;
                case AlertType.VehicleInsuranceValidityDateAlert:
                    textAlert = Resources.VehicleInsuranceValidityDateAlert;
                    break;
                case AlertType.VehicleCheckupDateAlert:
                    textAlert = Resources.VehicleCheckupDateAlert;
                    break;
                case AlertType.UserAlert:
                    textAlert = Resources.UserAlert;
                    break;
                case AlertType.AustriaDeclarationAlert:
                    textAlert = Resources.AustriaDeclarationAlert;
                    break;
                case AlertType.GermanyDeclarationAlert:
                    textAlert = Resources.GermanyDeclarationAlert;
                    break;
                case AlertType.FranceDeclarationAlert:
                    textAlert = Resources.FranceDeclarationAlert;
                    break;
                case AlertType.DrivingLicenceValidToAlert:
                    textAlert = Resources.DrivingLicenceValidToAlert;
                    break;
            }

            return textAlert;
        }
    }
}
