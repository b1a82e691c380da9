/*
 * Turns a violation object into its localized display name. Convert tests the value against a
 * fixed sequence of violation types and returns the Resources string for the first match, or "-"
 * when nothing matches. Most tests use is, which also accepts derived types, so a subclass is
 * named by the first listed type it derives from. Three tests compare the exact runtime type
 * instead. The culture argument is not read, so the text comes from the Resources class's own
 * culture lookup.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ValueConverters
{
    /// <summary>
    /// Display-only converter: ConvertBack throws, so it fits one-way bindings only.
    /// </summary>
    public class ViolationItemTypeToTextConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        ///     Converter for violation.
        /// </summary>
        /// <param name="value">Violation for conversion.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>String for violation.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is the result for null, for a value that is not a violation, and for any
            // violation type not listed below.
            string returnValue = "-";

            // Order matters: the chain stops at the first type test that succeeds. Moving a base
            // type above one of its subclasses would change the text shown for that subclass.
            if (value is DrivingWithoutBreakViolation)
            {
                returnValue = Resources.DrivingWithoutBreakViolationTypeName;
            }
            else if (value is OneWeekDrivingTimeViolation)
            {
                returnValue = Resources.OneWeekDrivingTimeViolationTypeName;
            }
            else if (value is TwoWeekDrivingTimeViolation)
            {
                returnValue = Resources.TwoWeekDrivingTimeViolationTypeName;
            }
            else if (value is DailyDrivingTimeViolation)
            {
                returnValue = Resources.DailyDrivingTimeViolationTypeName;
            }
            else if (value is DayliRestReceivedTooLateViolation)
            {
                returnValue = Resources.DayliRestReceivedTooLateViolationTypeName;
            }
            else if (value is DailyRestToShortViolation)
            {
                returnValue = Resources.DailyRestToShortViolationTypeName;
            }
            else if (value != null && value.GetType() == typeof (WeekRestTimeDistanceViolation))
            {
                // This branch matches only the exact runtime type, so an instance of a class
                // derived from WeekRestTimeDistanceViolation continues down the chain. The null
                // check comes first because GetType on null throws.
                returnValue = Resources.WeekRestTimeDistanceViolationTypeName;
            }
            else if (value != null && value.GetType() == typeof (WeekRestTimeViolation))
            {
                // Also an exact type match, so a derived WeekRestTimeViolation instance is not
                // named by this branch.
                returnValue = Resources.WeekRestTimeViolationTypeName;
            }
            else if (value != null && value.GetType() == typeof (NoWeekRestRecompenseViolation))
            {
                // Exact match as well; derived types fall through to the remaining is tests or to
                // "-".
                returnValue = Resources.NoWeekRestRecompenseViolationTypeName;
            }
            else if (value is DailyWorkingTimeWithTooShortBreak)
            {
                // From here the tests go back to is, which accepts derived types again.
                returnValue = Resources.DailyWorkingTimeWithTooShortBreakTypeName;
            }
            else if (value is DailyWorkingTimeWithoutBreakViolation)
            {
                returnValue = Resources.DailyWorkingTimeWithoutBreakViolationTypeName;
            }
            else if (value is TachographChartSwitchViolation)
            {
                // Each of the tachograph chart checks in this run reads its own resource entry
                // ending in TypeName.
                returnValue = Resources.TachographChartSwitchViolationTypeName;
            }
            else if (value is TachographChartMultipleChartsUsed)
            {
                returnValue = Resources.TachographChartMultipleChartsUsedTypeName;
            }
            else if (value is TachographChartDayExceededViolation)
            {
                returnValue = Resources.TachographChartDayExceededViolationTypeName;
            }
            else if (value is TachographChartNotSupportedChart)
            {
                returnValue = Resources.TachographChartNotSupportedChartTypeName;
            }
            else if (value is TachographChartDirtyChart)
            {
                returnValue = Resources.TachographChartDirtyChartTypeName;
            }
            else if (value is TachographChartActivitiesPeriodViolation)
            {
                returnValue = Resources.TachographChartActivitiesPeriodViolationTypeName;
            }
            else if (value is TachographChartNameOrSurnameViolation)
            {
                returnValue = Resources.TachographChartNameOrSurnameViolationTypeName;
            }
            else if (value is TachographChartRegistrationNumberViolation)
            {
                returnValue = Resources.TachographChartRegistrationNumberViolationTypeName;
            }
            else if (value is TachographChartStartDateViolation)
            {
                returnValue = Resources.TachographChartStartDateViolationTypeName;
            }
            else if (value is TachographChartEndDateViolation)
            {
                returnValue = Resources.TachographChartEndDateViolationTypeName;
            }
            else if (value is TachographChartOdometerStartViolation)
            {
                returnValue = Resources.TachographChartOdometerStartViolationTypeName;
            }
            else if (value is TachographChartOdometerEndViolation)
            {
                returnValue = Resources.TachographChartOdometerEndViolationTypeName;
            }
            else if (value is TachographChartTimeMismatchViolation)
            {
                returnValue = Resources.TachographChartTimeMismatchViolationTypeName;
            }
            else if (value is TachographChartStartPlaceViolation)
            {
                returnValue = Resources.TachographChartStartPlaceViolationTypeName;
            }
            else if (value is TachographChartEndPlaceViolation)
            {
                returnValue = Resources.TachographChartEndPlaceViolationTypeName;
            }
            else if (value is MissingDataStartEndPlaceViolation)
            {
                // This type reads the StartPlaceViolationTypeName entry, whose key does not repeat
                // the class name.
                returnValue = Resources.StartPlaceViolationTypeName;
            }
            else if (value is MissingDataNoDataViolation)
            {
                // Here, and for MissingManualEntryPlaceViolation, NoHomeReturnViolation and
                // InvalidFerryTrainViolation, the resource key is the class name without the
                // TypeName suffix.
                returnValue = Resources.MissingDataNoDataViolation;
            }
            else if (value is MissingDataStartEndPlaceNoDataViolation)
            {
                // This type is tested after MissingDataStartEndPlaceViolation and
                // MissingDataNoDataViolation. If it derives from either, the earlier branch wins.
                returnValue = Resources.MissingDataStartEndPlaceNoDataViolationTypeName;
            }
            else if (value is NightTimeWorkViolation)
            {
                returnValue = Resources.NightTimeWorkViolationTypeName;
            }
            else if (value is NoDataActivityViolation)
            {
                returnValue = Resources.NoDataActivityViolationTypeName;
            }
            else if (value is MissingManualEntryPlaceViolation)
            {
                returnValue = Resources.MissingManualEntryPlaceViolation;
            }
            else if (value is ExtendedWeekWorkTimeExceededViolation)
            {
                returnValue = Resources.ExtendedWeekWorkTimeExceededViolationTypeName;
            }
            else if (value is AverageWeekWorkTimeExceededViolation)
            {
                returnValue = Resources.AverageWeekWorkTimeExceededViolationTypeName;
            }
            else if (value is ManualDrivingViolation)
            {
                returnValue = Resources.ManualDrivingViolationTypeName;
            }
            else if (value is TachographChartStartCountryViolation)
            {
                returnValue = Resources.TachographChartStartCountryViolationTypeName;
            }
            else if (value is TachographChartEndCountryViolation)
            {
                returnValue = Resources.TachographChartEndCountryViolationTypeName;
            }
            else if (value is TachographChartMissingActivitiesViolation)
            {
                returnValue = Resources.TachographChartMissingActivitiesViolationTypeName;
            }
            else if (value is NoHomeReturnViolation)
            {
                returnValue = Resources.NoHomeReturnViolation;
            }
            else if (value is InvalidFerryTrainViolation)
            {
                // This is the last listed type; any violation class not in this chain falls
                // through to "-".
                returnValue = Resources.InvalidFerryTrainViolation;
            }

            // The resource text is returned as it is; no culture-specific formatting is applied
            // here.
            return returnValue;
        }

        /// <summary>
        ///     Convert value back to source. Not implemented.
        /// </summary>
        /// <param name="value">Null.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A two-way binding that tries to write back fails here with NotImplementedException.
            throw new NotImplementedException();
        }

        #endregion
    }
}
