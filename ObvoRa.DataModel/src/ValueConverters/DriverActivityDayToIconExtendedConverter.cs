/*
 * Turns a DriverDayActivity into the path of a calendar icon for a WPF binding. Convert narrows
 * the bound value, DetermineImage sorts the day by which data sources are present and complete,
 * and ConvertImageTypeToPath maps that class to an asset path. A null result means no icon is
 * shown.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace ObvoRa.DataModel.ValueConverters
{
	public class DriverActivityDayToIconExtendedConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string returnObject = null;
			DriverDayActivity driverDayActivity = value as DriverDayActivity;

			if (driverDayActivity != null)
			{
				var calendarImageType = DetermineImage(driverDayActivity);
				returnObject = ConvertImageTypeToPath(calendarImageType);
			}

			return returnObject;
		}

		/// <summary>
		/// Returns None for a null or BeyondScope day, when neither source is present, and when
		/// both are present and both complete. It returns the combined type only if both are
		/// present and at least one is incomplete. Example: card present and complete, vehicle
		/// present but incomplete gives DataAvailabilityDriverAndVehicle.
		/// </summary>
		public static CalendarImageType DetermineImage(DriverDayActivity driverDayActivity)
		{
			CalendarImageType calendarImageType = CalendarImageType.None;

			if (driverDayActivity != null && !driverDayActivity.BeyondScope)
			{
				if (driverDayActivity.DriverCardActivityPresent && !driverDayActivity.VehicleActivityPresent)
				{
					calendarImageType = CalendarImageType.DataAvailabilityDriver;
				}
				else if (!driverDayActivity.DriverCardActivityPresent && driverDayActivity.VehicleActivityPresent)
				{
					calendarImageType = CalendarImageType.DataAvailabilityVehicle;
				}
				else if (driverDayActivity.DriverCardActivityPresent && driverDayActivity.VehicleActivityPresent)
				{
					if (!driverDayActivity.CompleteDriverCardActivity || !driverDayActivity.CompleteVehicleActivity)
					{
						calendarImageType = CalendarImageType.DataAvailabilityDriverAndVehicle;
					}
				}
			}

			return calendarImageType;
		}

		private string ConvertImageTypeToPath(CalendarImageType calendarImageType)
		{
			string path = null;
			switch (calendarImageType)
			{
				case CalendarImageType.DataAvailabilityDriver:
					path = "/Assets/driver.png";
                    break;
				case CalendarImageType.DataAvailabilityVehicle:
					path = "/Assets/vehicle.png";
					break;
				case CalendarImageType.DataAvailabilityDriverAndVehicle:
					path = "/Assets/driver-vehicle.png";
					break;
				// None and any other value leave the path null.
				default:
					break;
			}
			return path;
		}

		/// <summary>
		/// Returns null instead of throwing, so a two-way binding does not fail here.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
