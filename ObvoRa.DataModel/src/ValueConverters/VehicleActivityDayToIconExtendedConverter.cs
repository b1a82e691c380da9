/*
 * Picks a calendar icon path for one vehicle day. Convert casts the bound value to
 * VehicleDayActivity, DetermineImage reduces its presence and completeness flags to a
 * CalendarImageType, and ConvertImageTypeToPath maps that type to an asset path string.
 * DetermineImage is public and static, so other code can call it without a converter instance. Any
 * case it does not name stays CalendarImageType.None, and None has no path, so such days show no
 * icon.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Enums;

namespace ObvoRa.DataModel.ValueConverters
{
    /// <summary>
    /// Used only for one-way display. ConvertBack returns null rather than throwing, so a binding
    /// that writes back gets null instead of an exception.
    /// </summary>
    public class VehicleActivityDayToIconExtendedConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        ///     Convert value to the result.
        ///     String is converted to uri, else can not create icon.
        /// </summary>
        /// <param name="value">Value with actives.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Uri with calendar day status image, else null.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays null when the value is not a VehicleDayActivity, so null, other types and
            // unmatched days all give a null binding result.
            string returnValue = null;

            var vehicelDayActivity = value as VehicleDayActivity;
            if (vehicelDayActivity != null)
            {
                // Example: a crew day with the driver card present, the co-driver card absent and
                // vehicle data present fails the first four crew tests and matches the fifth. That
                // gives VehicleWithOneDriverMissing and "/Assets/vehicle-1-driver-missing.png".
                var imageType = DetermineImage(vehicelDayActivity);
                // The path is returned as a plain string, not as a Uri or image object.
                returnValue = ConvertImageTypeToPath(imageType);
            }

            return returnValue;
        }

        /// <summary>
        ///     Determine what image to show.
        /// </summary>
        /// <param name="vehicleDayActivity">Driver day activity own model.</param>
        /// <returns>Image which to show.</returns>
        public static CalendarImageType DetermineImage(VehicleDayActivity vehicleDayActivity)
        {
            var imageType = CalendarImageType.None;

            // Days flagged BeyondScope get no icon, whatever their other flags are.
            if (vehicleDayActivity != null && !vehicleDayActivity.BeyondScope)
            {
                if (vehicleDayActivity.IsCrew)
                {
                    // The crew branches are tested in order and the first match wins. The first
                    // two both give the one-driver-in-crew image, whichever of the two cards is
                    // the present one.
                    if (vehicleDayActivity.DriverCardActivityPresent && !vehicleDayActivity.CoDriverCardActivityPresent &&
                        !vehicleDayActivity.VehicleActivityPresent)
                    {
                        imageType = CalendarImageType.DataAvailabilityOneDriverInCrew;
                    }
                    else if (!vehicleDayActivity.DriverCardActivityPresent && vehicleDayActivity.CoDriverCardActivityPresent &&
                             !vehicleDayActivity.VehicleActivityPresent)
                    {
                        imageType = CalendarImageType.DataAvailabilityOneDriverInCrew;
                    }
                    else if (vehicleDayActivity.DriverCardActivityPresent && vehicleDayActivity.CoDriverCardActivityPresent &&
                             !vehicleDayActivity.VehicleActivityPresent)
                    {
                        imageType = CalendarImageType.DataAvailabilityTwoDriversInCrew;
                    }
                    else if (!vehicleDayActivity.DriverCardActivityPresent && !vehicleDayActivity.CoDriverCardActivityPresent &&
                             vehicleDayActivity.VehicleActivityPresent)
                    {
                        imageType = CalendarImageType.DataAvailabilityVehicleWithTwoDriversMissing;
                    }
                    else if ((!vehicleDayActivity.DriverCardActivityPresent || !vehicleDayActivity.CoDriverCardActivityPresent) &&
                             vehicleDayActivity.VehicleActivityPresent)
                    {
                        // This branch is reached only after the neither-card case above, so with
                        // vehicle data present it matches exactly one missing card.
                        imageType = CalendarImageType.DataAvailabilityVehicleWithOneDriverMissing;
                    }
                    else if (vehicleDayActivity.DriverCardActivityPresent && vehicleDayActivity.CoDriverCardActivityPresent &&
                             vehicleDayActivity.VehicleActivityPresent &&
                             (!vehicleDayActivity.CompleteDriverCardActivity || !vehicleDayActivity.CompleteVehicleActivity ||
                              !vehicleDayActivity.CompleteCoDriverActivity))
                    {
                        // This needs all three sources present and at least one incomplete. All
                        // three present and complete, or nothing present at all, leaves None.
                        imageType = CalendarImageType.DataAvailabilityVehicleWithTwoDrivers;
                    }
                }
                else
                {
                    // For non-crew days the co-driver flags are not read.
                    if (vehicleDayActivity.DriverCardActivityPresent && !vehicleDayActivity.VehicleActivityPresent)
                    {
                        imageType = CalendarImageType.DataAvailabilityDriver;
                    }
                    else if (!vehicleDayActivity.DriverCardActivityPresent && vehicleDayActivity.VehicleActivityPresent)
                    {
                        imageType = CalendarImageType.DataAvailabilityVehicle;
                    }
                    else if (vehicleDayActivity.DriverCardActivityPresent && vehicleDayActivity.VehicleActivityPresent &&
                             (!vehicleDayActivity.CompleteDriverCardActivity || !vehicleDayActivity.CompleteVehicleActivity))
                    {
                        // Driver and vehicle both present and complete leaves None, as does
                        // neither present.
                        imageType = CalendarImageType.DataAvailabilityDriverAndVehicle;
                    }
                }
            }

            return imageType;
        }

        /// <summary>
        ///     Convert Calendar image type to data application path.
        /// </summary>
        /// <param name="calendarImageType">Image for day.</param>
        /// <returns>Data application path.</returns>
        private string ConvertImageTypeToPath(CalendarImageType calendarImageType)
        {
            string returnValue = null;

            // There is no case for None or any other value, so those leave the path null.
            switch (calendarImageType)
            {
                case CalendarImageType.DataAvailabilityDriver:
                    returnValue = "/Assets/driver.png";
                    break;
                case CalendarImageType.DataAvailabilityVehicle:
                    returnValue = "/Assets/vehicle.png";
                    break;
                case CalendarImageType.DataAvailabilityDriverAndVehicle:
                    returnValue = "/Assets/driver-vehicle.png";
                    break;
                case CalendarImageType.DataAvailabilityOneDriverInCrew:
                    returnValue = "/Assets/driver-crew-one.png";
                    break;
                case CalendarImageType.DataAvailabilityTwoDriversInCrew:
                    returnValue = "/Assets/driver-crew.png";
                    break;
                case CalendarImageType.DataAvailabilityVehicleWithOneDriverMissing:
                    returnValue = "/Assets/vehicle-1-driver-missing.png";
                    break;
                case CalendarImageType.DataAvailabilityVehicleWithTwoDriversMissing:
                    returnValue = "/Assets/vehicle-2-drivers-missing.png";
                    break;
                case CalendarImageType.DataAvailabilityVehicleWithTwoDrivers:
                    returnValue = "/Assets/vehicle-2-drivers.png";
                    break;
            }

            return returnValue;
        }

        /// <summary>
        ///     Convert value back to source. Not implemented.
        /// </summary>
        /// <param name="value">Null.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Null.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
