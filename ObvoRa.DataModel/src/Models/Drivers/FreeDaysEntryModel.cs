/*
 * Holds one row of a driver's free-day summary, with the free periods kept as from–to ranges and
 * printed as short date spans.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Drivers {
	public class FreeDaysEntryModel {
		public FreeDaysEntryModel() {
			FreeDaysDates = new List<FreeDaysFromTo>();
		}

		public string DriverExternalId { get; set; }
		public string Driver { get; set; }
		public string DayTypeName { get; set; }
		public DriverDayType DayType { get; set; }
		public List<FreeDaysFromTo> FreeDaysDates { get; private set; }
		public int FreeDaysCounter { get; set; }
	}

	public class FreeDaysFromTo {
		public DateTime FreeDayFrom { get; set; }
		public DateTime FreeDayTo { get; set; }

		public override string ToString() {
			if (FreeDayFrom == FreeDayTo)
				return FreeDayFrom.ToString("dd.MM.yyyy");
			// A single day prints once and a span crossing years prints both full dates, while a
			// span within one year drops the year from its start, giving dd.MM-dd.MM.yyyy.
			if (FreeDayFrom.Year != FreeDayTo.Year)
				return FreeDayFrom.ToString("dd.MM.yyyy") + "-" + FreeDayTo.ToString("dd.MM.yyyy");
			return FreeDayFrom.ToString("dd.MM") + "-" + FreeDayTo.ToString("dd.MM.yyyy");
		}
	}
}
