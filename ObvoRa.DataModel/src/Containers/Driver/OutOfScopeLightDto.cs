namespace ObvoRa.DataModel.Containers.Driver
{
	using ObvoRa.DataAccess.Entities;
	using System;

	/// <summary>
	/// Flat record of one out-of-scope period: its start and end, the driver, and the id, number
	/// and issuing nation of the card it was recorded with.
	/// </summary>
	public class OutOfScopeLightDto
	{
		public int OutOfScopeId { get; set; }

		public DateTime StartTime { get; set; }

		public DateTime EndTime { get; set; }

		public int DriverId { get; set; }

		public int DriverCardId { get; set; }

		public string DriverCardNumber { get; set; }

		public int CardIssuingNationCode { get; set; }
	}
}
