namespace ObvoRa.DataModel.Containers.Driver
{
	using ObvoRa.DataAccess.Entities;
	using System;

	/// <summary>
	/// Out-of-scope period recorded by a vehicle. Unlike OutOfScopeLightDto, card id and issuing
	/// nation are nullable, and it adds the vehicle identification id plus three forms of the
	/// registration number.
	/// </summary>
	public class VehicleSourceOutOfScopeLightDto
	{
		public int OutOfScopeId { get; set; }

		public SourceType Source { get; set; }

		public DateTime StartTime { get; set; }

		public DateTime EndTime { get; set; }

		public int DriverId { get; set; }

		public int? DriverCardId { get; set; }

		public string DriverCardNumber { get; set; }

		public int? CardIssuingNationCode { get; set; }

		public int VehicleIdentificationId { get; set; }

		public string RegistrationNumber { get; set; }

		public string NotNormalizedRegistrationNumber { get; set; }

		public string AliasOfRegistrationNumber { get; set; }
	}
}
