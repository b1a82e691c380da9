/*
 * Entity row recording an amount of overtime from OvertimeDate that was returned on ReturnedDate,
 * which carries a database index.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;


namespace ObvoRa.DataAccess.Entities
{
	public class TimesheetEventReturnedOvertimeDetailsEntity
	{
		public long TimesheetEventReturnedOvertimeDetailsEntityId { get; set; }

		public DateTime OvertimeDate { get; set; }

		[Index]
		public DateTime ReturnedDate { get; set; }

		public long ReturnedOvertimeValue { get; set; }

		public bool IsSetByUser { get; set; }
	}
}
