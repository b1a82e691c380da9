/*
 * Describes one logged access to driver data: the operation, the modified fields, the driver, the
 * time, and the login.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.DataAccessLog
{
	public class DataAccessEvent
	{
		public DataAccessOperation Operation { get; set; }
		public DataModification Modification { get; set; }
		public Driver Driver { get; set; }
		public DateTime EventTime { get; set; }
		public string Login { get; set; }
	}
}
