/*
 * Translates trip event enum values to localized display labels for WPF bindings, and back.
 * Convert checks the event against nine named cases in turn and returns the matching resource
 * string, falling back to the ChangeCountry label. ConvertBack runs the same comparisons in
 * reverse over the incoming text. Because both directions fall back to ChangeCountry, an unlisted
 * event shows as a country change and is read back as ChangeCountry, not as its own value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ObvoRa.DataAccess.Entities;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ValueConverters
{
	public class TripEventToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null or non-TripEventEnum value throws on this cast.
			var tripEvent = (TripEventEnum) value;

			// A new enum member needs a branch here and a matching one in ConvertBack; without
			// them it displays as, and reads back as, ChangeCountry.
			if (tripEvent == TripEventEnum.Begin)
			{
				return Resources.Begin;
			}

			if (tripEvent == TripEventEnum.Finish)
			{
				return Resources.Finish;
			}

			if (tripEvent == TripEventEnum.ChangeCountry)
			{
				return Resources.ChangeCountry;
			}

			if (tripEvent == TripEventEnum.TripExclusionStart)
			{
				return Resources.TripExclusionStart;
			}

			if (tripEvent == TripEventEnum.TripExclusionEnd)
			{
				return Resources.TripExclusionEnd;
			}

			if (tripEvent == TripEventEnum.Arrive)
			{
				return Resources.Arrive;
			}
            
            if (tripEvent == TripEventEnum.Leave)
            {
                // Leave uses the LeaveTripEvent resource, and Loading and Unloading below use the
                // TMS date labels. Their display text is whatever those shared resources hold, and
                // ConvertBack must compare against the same keys.
                return Resources.LeaveTripEvent;
            }


            if (tripEvent == TripEventEnum.Loading)
            {
                return Resources.TmsLoadingDate;
            }


            if (tripEvent == TripEventEnum.Unloading)
            {
                return Resources.TmsUnloadingDate;
            }

            // Any enum value not listed above is displayed as a country change.
            return Resources.ChangeCountry;
		}

	    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	    {
            // Null and unknown text map back to ChangeCountry, mirroring the fallback in Convert.
            // Matching is exact against the localized resources, so only strings produced by
            // Convert round-trip.
            var text = value as string;
            if (text == null)
            {
                return TripEventEnum.ChangeCountry;
            }

            // If two resources ever hold identical text, the first matching branch wins, so Begin
            // takes precedence over every event checked after it.
            if (text == Resources.Begin)
            {
                return TripEventEnum.Begin;
            }

            if (text == Resources.Finish)
            {
                return TripEventEnum.Finish;
            }

            if (text == Resources.ChangeCountry)
            {
                return TripEventEnum.ChangeCountry;
            }

            if (text == Resources.TripExclusionStart)
            {
                return TripEventEnum.TripExclusionStart;
            }

            if (text == Resources.TripExclusionEnd)
            {
                return TripEventEnum.TripExclusionEnd;
            }

            if (text == Resources.Arrive)
            {
                return TripEventEnum.Arrive;
            }

            if (text == Resources.LeaveTripEvent)
            {
                return TripEventEnum.Leave;
            }


            if (text == Resources.TmsLoadingDate)
            {
                return TripEventEnum.Loading;
            }


            if (text == Resources.TmsUnloadingDate)
            {
                return TripEventEnum.Unloading;
            }

            return TripEventEnum.ChangeCountry;
        }
	}
}
