/*
 * Entity row for one timesheet event of a named type, owned by a timesheet part and optionally
 * linked to a country. Its child lists hold per-day values, returned and postponed overtime, free
 * days given for holiday work, and country visits, each exposed as a virtual navigation property.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;


namespace ObvoRa.DataAccess.Entities
{
	public class TimesheetEventEntity
	{
		public int TimesheetEventEntityId { get; set; }

		/// <summary>
		/// Required and indexed, capped at 255 characters.
		/// </summary>
		[StringLength(255)]
		[Required]
		[Index]
		public string EventTypeName { get; set; }

		public bool IsParentEvent { get; set; }

		public TimesheeteEventForeignWorkTimeSourceType TimesheeteEventForeignWorkTimeSource { get; set; }

		public int TimesheetPartEntityId { get; set; }

		public virtual TimesheetPartEntity TimesheetPartEntity { get; set; }

		public int? CountryDictionaryEntityId { get; set; }

		public virtual CountryDictionaryEntity CountryDictionaryEntity { get; set; }

		public bool? PersonalScheduleModeForEventTurnOn { get; set; }

		/// <summary>
		/// Marked NotMapped, so this flag lives only on the in-memory object and is never written
		/// to or read from the database.
		/// </summary>
		[NotMapped]
		public bool IsModifiedByPreviousPart { get; set; }

		public virtual List<TimesheetEventValueEntity> Values { get; set; }

		public virtual List<TimesheetEventReturnedOvertimeDetailsEntity> ReturnedOvertime { get; set; }

		public virtual List<TimesheetEventPostponedOvertimeEntity> PostponedOvertime { get; set; }

		public virtual List<TimesheetEventFreeDaysForHolidayWorkTimeEntity> FreeDaysForHoliday { get; set; }

		public virtual List<TimesheetEventCountryVisitEntity> CountryVisits { get; set; }
	}
}
