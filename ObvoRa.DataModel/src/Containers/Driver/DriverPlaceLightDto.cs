namespace ObvoRa.DataModel.Containers.Driver
{
	using ObvoRa.DataAccess.Entities;
	using System;

	/// <summary>
	/// Flat record of one place entry: place id, nation code, entry type, odometer reading, the
	/// card it was recorded on, its time span, an optional GNSS fix and an optional modification
	/// time.
	/// </summary>
	public class DriverPlaceLightDto
	{
		public int PlaceId { get; set; }

		public int NationCode { get; set; }

		public DriverPlace.PlaceEntryType EntryType { get; set; }

		public int OdometerValue { get; set; }

		public int DriverCardId { get; set; }

		public string DriverCardNumber { get; set; }

		public int CardIssuingNationCode { get; set; }

		public DateTime StartTime { get; set; }

		public DateTime EndTime { get; set; }

		public DateTime? GnssTimeStamp { get; set; }

		public float? GnssLatitude { get; set; }

		public float? GnssLongitude { get; set; }

		public DateTime? Modified { get; set; }
	}
}
