/*
 * Maps driver activity types to display values: colours, brushes, bar heights and localized names.
 * GetBrush wraps GetColor's full palette, GetGrayScaleColor gives a muted palette, and GetHeight
 * scales a per-type percentage of a small or large base height. Each switch falls back to a
 * default for any type it does not list, so a new enum value needs a case in every method that
 * should treat it specially.
 */
#region

using System.Windows.Media;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.Localization.Properties;

#endregion

namespace ObvoRa.DataModel.Helpers
{
    public static class ActivityTypeHelper
    {
        /// <summary>
        /// Always uses the full palette, because it passes false for enableOpacity, and builds a
        /// new brush on every call.
        /// </summary>
        public static SolidColorBrush GetBrush(DriverActivity.ActivityTypes activityType)
        {
            return new SolidColorBrush(GetColor(activityType, false));
        }

        /// <summary>
        /// With enableOpacity the alpha stays 255 and only the RGB switches to a paler tone for
        /// each listed type; Artificial gets the same colour either way.
        /// </summary>
        public static Color GetColor(DriverActivity.ActivityTypes activityType, bool enableOpacity = false)
        {
            // Light gray fallback for types with no case below, such as NoData.
            var color = Color.FromRgb(210, 210, 210);
            byte opacity = 255;

            switch (activityType)
            {
                case DriverActivity.ActivityTypes.Availability:
                    if (enableOpacity)
                        color = Color.FromArgb(opacity, 240, 239, 178);
                    else
                        color = Color.FromRgb(255, 245, 0);
                    break;
                case DriverActivity.ActivityTypes.Driving:
                    if (enableOpacity)
                        color = Color.FromArgb(opacity, 244, 123, 135);
                    else
                        color = Color.FromRgb(253, 92, 84);
                    break;
                case DriverActivity.ActivityTypes.Rest:
                    if (enableOpacity)
                        color = Color.FromArgb(opacity, 180, 219, 251);
                    else
                        color = Color.FromRgb(117, 197, 240);
                    break;
                case DriverActivity.ActivityTypes.Work:
                    if (enableOpacity)
                        color = Color.FromArgb(opacity, 247, 195, 154);
                    else
                        color = Color.FromRgb(245, 174, 49);
                    break;
                case DriverActivity.ActivityTypes.Artificial:
                    if (enableOpacity)
                        color = Color.FromArgb(opacity, 133, 130, 104);
                    else
                        color = Color.FromRgb(133, 130, 104);
                    break;
            }

            return color;
        }

        /// <summary>
        /// Gray shades run from light Availability to dark Driving; with enableOpacity the listed
        /// types get alpha 60 instead of 255, while unlisted types keep the opaque 190 gray
        /// fallback whatever the flag. Artificial keeps its tinted colour rather than a gray.
        /// </summary>
        public static Color GetGrayScaleColor(DriverActivity.ActivityTypes activityType, bool enableOpacity = false)
        {
            Color color = Color.FromRgb(190, 190, 190);
            byte opacity = enableOpacity ? (byte)60 : (byte)255;

            switch (activityType)
            {
                case DriverActivity.ActivityTypes.Availability:
                    color = Color.FromArgb(opacity, 220, 220, 220);
                    break;
                case DriverActivity.ActivityTypes.Driving:
                    color = Color.FromArgb(opacity, 90, 90, 90);
                    break;
                case DriverActivity.ActivityTypes.Rest:
                    color = Color.FromArgb(opacity, 177, 177, 177);
                    break;
                case DriverActivity.ActivityTypes.Work:
                    color = Color.FromArgb(opacity, 142, 142, 142);
                    break;
                case DriverActivity.ActivityTypes.Artificial:
                    color = Color.FromArgb(opacity, 133, 130, 104);
                    break;
            }

            return color;
        }

        /// <summary>
        /// Returns a percentage of a base height, 25 when small and 55 otherwise, using integer
        /// arithmetic: Driving large is 55*40/100 = 22, Driving small is 1000/100 = 10, and Rest
        /// large is 5775/100 = 57 after truncation.
        /// </summary>
        public static double GetHeight(DriverActivity.ActivityTypes activityType, bool isSmall)
        {
            // 105 is also the value for types with no case, so NoData is drawn as tall as Rest.
            int proportion = 105;
            switch (activityType)
            {
                case DriverActivity.ActivityTypes.Availability:
                    proportion = 55;
                    break;
                case DriverActivity.ActivityTypes.Driving:
                    proportion = 40;
                    break;
                case DriverActivity.ActivityTypes.Rest:
                    proportion = 105;
                    break;
                case DriverActivity.ActivityTypes.Work:
                    proportion = 75;
                    break;
                case DriverActivity.ActivityTypes.Artificial:
                    proportion = 55;
                    break;
            }

            int height = isSmall ? 25 : 55;
            // Multiplying before dividing keeps the percentage from truncating to zero; the result
            // becomes a double only after the integer division has dropped the fraction.
            return (height * proportion / 100);
        }

        /// <summary>
        /// NoData maps to the generic "other" resource; Artificial and any other unlisted type
        /// yield an empty string.
        /// </summary>
        public static string TranslateActivity(DriverActivity.ActivityTypes value)
        {
            switch (value)
            {
                case DriverActivity.ActivityTypes.Availability:
                    return Resources.ActivityAvailability;
                case DriverActivity.ActivityTypes.Driving:
                    return Resources.ActivityDriving;
                case DriverActivity.ActivityTypes.NoData:
                    return Resources.ActivityOther;
                case DriverActivity.ActivityTypes.Rest:
                    return Resources.ActivityRest;
                case DriverActivity.ActivityTypes.Work:
                    return Resources.ActivityWork;
                default:
                    return string.Empty;
            }
        }
    }
}
