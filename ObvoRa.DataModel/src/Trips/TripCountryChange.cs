/*
 * Describes one trip country change: from Country to TargetCountry at ChangeTime, whether it is
 * transit, and its Source, typed by the data-access entity.
 */
using System;
using ObvoRa.DataModel.Containers.Dictionaries;
using TripCountryChangeSource = ObvoRa.DataAccess.Entities.TripCountryChangeSource;

namespace ObvoRa.DataModel.Trips
{
	public class TripCountryChange
	{
		public Country Country { get; set; }

		public Country TargetCountry { get; set; }

		public DateTime ChangeTime { get; set; }

		public bool IsTransit { get; set; }

		public TripCountryChangeSource Source { get; set; }
	}
}
