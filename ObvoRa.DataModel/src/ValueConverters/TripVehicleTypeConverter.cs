/*
 * Maps a TripVehicleType to a localized label for display. NotSet shows as empty text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataAccess.Entities;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ValueConverters
{
	public class TripVehicleTypeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a TripVehicleType, because unboxing null or another type throws.
			var vehicleType = (TripVehicleType) value;

			if (vehicleType == TripVehicleType.NotSet)
			{
				return string.Empty;
			}

			if (vehicleType == TripVehicleType.Below35Ton)
			{
				return Resources.VehicleTypeBelow35Ton;
			}

			if (vehicleType == TripVehicleType.Bus)
			{
				return Resources.VehicleTypeBus;
			}

			if (vehicleType == TripVehicleType.Ferry)
			{
				return Resources.TripVehicleTypeFerry;
			}

			if (vehicleType == TripVehicleType.Plane)
			{
				return Resources.TripVehicleTypePlane;
			}

			if (vehicleType == TripVehicleType.Train)
			{
				return Resources.TripVehicleTypeTrain;
			}

			// Every value not tested above gets the Resources.VehicleTypeAbove35Ton label, so that
			// label is the fallback and not a separate match.
			return Resources.VehicleTypeAbove35Ton;
		}

	    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	    {
	        throw new NotImplementedException();
	    }
	}
}
