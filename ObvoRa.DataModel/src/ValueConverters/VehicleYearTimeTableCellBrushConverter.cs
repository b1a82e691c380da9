/*
 * Chooses a background colour string for one cell of a vehicle year timetable. Convert takes the
 * DataGridCell itself, reads the row data as VehicleDayOfMonthRow and picks the day by the
 * column's position. DayActivityToColor then applies ordered rules where the first match decides
 * the colour. Each rule gives a separate shade when ActivityDayLocalTimeDate falls on a Saturday
 * or Sunday.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using ObvoRa.DataModel.Containers.Calendar;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.ValueConverters
{
    /// <summary>
    ///     Converter for <see cref="VehicleDayOfMonthRow"/> to DataGridCell background color string.
    /// </summary>
    public class VehicleYearTimeTableCellBrushConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        ///     Converts <see cref="VehicleDayOfMonthRow"/> to DataGridCell background color string.
        /// </summary>
        /// <param name="value">Processed cell content.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Parameter.</param>
        /// <param name="culture">Culture.</param>
        /// <returns>Brush for setted day.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var dataGridCell = value as DataGridCell;
            // A cell without a column yields null rather than a colour.
            if (dataGridCell == null || dataGridCell.Column == null)
            {
                return null;
            }
            var dayOfMonthRow = dataGridCell.DataContext as VehicleDayOfMonthRow;

            if (dayOfMonthRow != null && dataGridCell.Column != null && dataGridCell.Column.Header != null)
            {
                // DisplayIndex is the column's current on-screen position, so the chosen day
                // follows the displayed column order. It must be a valid index into DayActivities.
                return DayActivityToColor(dayOfMonthRow.DayActivities[dataGridCell.Column.DisplayIndex]);
            }

            // Cells whose row is not a VehicleDayOfMonthRow, or whose column has no header, get
            // this fixed colour.
            return "#FDFDFD";
        }

        /// <summary>
        ///     Getting color for days in month for vehicle.
        /// </summary>
        /// <param name="dayActivity">Driver day activity for certain day.</param>
        /// <returns>Color for certain day.</returns>
        public static string DayActivityToColor(VehicleDayActivity dayActivity)
        {
            // A missing day gets the same colour as a weekday beyond scope.
            if (dayActivity == null)
            {
                return "#F2F2F2";
            }
            if (dayActivity.BeyondScope)
            {
                if (dayActivity.ActivityDayLocalTimeDate.DayOfWeek == DayOfWeek.Saturday ||
                    dayActivity.ActivityDayLocalTimeDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    return "#E6E6E6";
                }
                return "#F2F2F2";
            }
            // Driver card data and vehicle data are both absent.
            if (!dayActivity.DriverCardActivityPresent && !dayActivity.VehicleActivityPresent)
            {
                // This parses as (IsCrew && !CoDriverCardActivityPresent) || !IsCrew. So a crew
                // day whose co-driver card alone is present skips this colour and goes on to the
                // rest test.
                if (dayActivity.IsCrew && !dayActivity.CoDriverCardActivityPresent || !dayActivity.IsCrew)
                {
                    if (dayActivity.ActivityDayLocalTimeDate.DayOfWeek == DayOfWeek.Saturday ||
                        dayActivity.ActivityDayLocalTimeDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        return "#E8C2BE";
                    }
                    return "#F7D6CD";
                }
            }
            // All returns true for an empty list, so a non-null, empty ActivitiesInDay is coloured
            // as an all-rest day. A null list skips this test.
            if (dayActivity.ActivitiesInDay != null && dayActivity.ActivitiesInDay.All(a => a.Type == DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.Rest))
            {
                if (dayActivity.ActivityDayLocalTimeDate.DayOfWeek == DayOfWeek.Saturday ||
                    dayActivity.ActivityDayLocalTimeDate.DayOfWeek == DayOfWeek.Sunday)
                {
                    return "#C3DEE8";
                }
                return "#D6F4FF";
            }
            // Any remaining day, one with some non-rest activity, gets the plain weekday or
            // weekend shade.
            if (dayActivity.ActivityDayLocalTimeDate.DayOfWeek == DayOfWeek.Saturday ||
                dayActivity.ActivityDayLocalTimeDate.DayOfWeek == DayOfWeek.Sunday)
            {
                return "#DEDEDE";
            }
            return "#F4F4F4";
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
            // This throws, so the converter only fits one-way bindings.
            throw new NotImplementedException();
        }

        #endregion
    }
}
