/*
 * Entity row recording one stay in a country from EnterDate to LeaveDate; the country link is
 * optional because TargetCountryId is nullable.
 */
using System;


namespace ObvoRa.DataAccess.Entities
{
	public class TimesheetEventCountryVisitEntity
	{
		public long TimesheetEventCountryVisitEntityId { get; set; }

		public DateTime EnterDate { get; set; }

		public DateTime LeaveDate { get; set; }

		public int? TargetCountryId { get; set; }

		public virtual CountryDictionaryEntity TargetCountryEntity { get; set; }

		public TripCountryChangeSource Source { get; set; }
	}
}
