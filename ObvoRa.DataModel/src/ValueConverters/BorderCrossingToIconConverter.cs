/*
 * Turns a GpsEventType value into the path of an icon image for a binding, in two steps:
 * DetermineImage maps the GPS event to a CalendarImageType, and ConvertImageTypeToPath maps that
 * image type to a file path under /Assets. DetermineImage is public and static, so other code can
 * get the image type without going through the path mapping. Binding back is not supported and
 * yields null.
 */
namespace ObvoRa.DataModel.ValueConverters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using ObvoRa.DataModel.Containers.Vehicle;
    using ObvoRa.DataModel.Enums;

    /// <summary>
    /// Konwerter zmienia wartość enum'a GpsEventsType na grafikę
    /// </summary>
    public class BorderCrossingToIconConverter : IValueConverter
    {
        /// <summary>
        /// Konwerter zmienia wartość enum'a GpsEventsType na grafikę
        /// </summary>
        /// <param name="value">przekazana wartość enuma.</param>
        /// <param name="targetType">typ docelowy.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays null for a null value, so the bound image gets no source.
            string icon = null;
            if (value != null)
            {
                // The cast expects the binding source to be a GpsEventType.
                var result = DetermineImage((GpsEventType)value);
                // An event type with no case in DetermineImage becomes None here and then gives a
                // null path.
                icon = ConvertImageTypeToPath(result);
            }

            return icon;
        }

        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="gpsEventType">typ GPS.</param>
        public static CalendarImageType DetermineImage(GpsEventType gpsEventType)
        {
            // None is the result for every GpsEventType not listed in the cases below.
            var imageType = CalendarImageType.None;

            // Vehicle and driver variants each map to their own image type; for example,
            // DriverInCountryProgress becomes GpsDriverInCountryProgress.
            switch (gpsEventType)
            {
                case GpsEventType.VehicleCrossingBorder:
                    imageType = CalendarImageType.GpsVehicleCrossingBorder;
                    break;
                case GpsEventType.DriverCrossingBorder:
                    imageType = CalendarImageType.GpsDriverCrossingBorder;
                    break;
                case GpsEventType.DriverInCountry:
                    imageType = CalendarImageType.GpsDriverInCountry;
                    break;
                case GpsEventType.VehicleInCountry:
                    imageType = CalendarImageType.GpsVehicleInCountry;
                    break;
                case GpsEventType.DriverInCountryProgress:
                    imageType = CalendarImageType.GpsDriverInCountryProgress;
                    break;
                case GpsEventType.VehicleInCountryProgress:
                    imageType = CalendarImageType.GpsVehicleInCountryProgress;
                    break;
            }

            return imageType;
        }

        /// <summary>
        /// Konwertuje wartość.
        /// </summary>
        /// <param name="calendarImageType">Typ grafiki.</param>
        private string ConvertImageTypeToPath(CalendarImageType calendarImageType)
        {
            // None and any image type not listed below leave the path null.
            string icon = null;

            // Driver variants use the '.driver' file names and progress variants add '.progress';
            // for example, GpsDriverInCountryProgress gives
            // /Assets/appbar.location.driver.progress.png.
            switch (calendarImageType)
            {
                case CalendarImageType.GpsVehicleCrossingBorder:
                    icon = @"/Assets/appbar.borderCrossing.png";
                    break;
                case CalendarImageType.GpsDriverCrossingBorder:
                    icon = @"/Assets/appbar.borderCrossing.driver.png";
                    break;
                case CalendarImageType.GpsDriverInCountry:
                    icon = @"/Assets/appbar.location.driver.png";
                    break;
                case CalendarImageType.GpsVehicleInCountry:
                    icon = @"/Assets/appbar.location.png";
                    break;
                case CalendarImageType.GpsDriverInCountryProgress:
                    icon = @"/Assets/appbar.location.driver.progress.png";
                    break;
                case CalendarImageType.GpsVehicleInCountryProgress:
                    icon = @"/Assets/appbar.location.progress.png";
                    break;
            }

            return icon;
        }

        /// <summary>
        /// Konwertuje wartość z powrotem.
        /// </summary>
        /// <param name="value">Nieobsługiwana wartość wejściowa.</param>
        /// <param name="targetType">Nieobsługiwany typ docelowy binding.</param>
        /// <param name="parameter">Nieobsługiwany parametr.</param>
        /// <param name="culture">Nieobsługiwana kultura.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way: an icon path cannot be turned back into an event type, so
            // null is returned.
            return null;
        }
    }
}
