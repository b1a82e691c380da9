namespace ObvoRa.DataModel.Containers.Driver
{
	using ObvoRa.DataAccess.Entities;
	using System;

	/// <summary>
	/// Place entry recorded by a vehicle, carrying a deletion flag, nullable card id and issuing
	/// nation, and a link to the vehicle identification entity by id and by reference.
	/// </summary>
	public class VehicleSourcePlaceLightDto
	{
		public int PlaceId { get; set; }

		public int NationCode { get; set; }

		public DriverPlace.PlaceEntryType EntryType { get; set; }

		public int DriverId { get; set; }

		/// <summary>
		/// Unlike DriverPlaceLightDto, this record has no odometer value but carries DriverId and
		/// this deletion flag.
		/// </summary>
		public bool IsDeleted { get; set; }

		public int? DriverCardId { get; set; }

		public string DriverCardNumber { get; set; }

		public int? CardIssuingNationCode { get; set; }

		public DateTime StartTime { get; set; }

		public DateTime EndTime { get; set; }

		public DateTime? GnssTimeStamp { get; set; }

		public float? GnssLatitude { get; set; }

		public float? GnssLongitude { get; set; }

		public DateTime? Modified { get; set; }

		public int VehicleIdentificationEntityId { get; set; }
		public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }
	}
}
