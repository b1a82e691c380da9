/*
 * Maps a row of the DriverLumpSumOption table that links one lump-sum option type to a driver
 * contract.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
	[Table("DriverLumpSumOption")]
	public class DriverLumpSumOptionEntity
	{
		/// <summary>
		/// Each member has an explicit number, so reordering members leaves every name's numeric
		/// value unchanged.
		/// </summary>
		public enum LumpSumOptionsTypes
		{
			ReduceRateOfAbsenceForSickLeave = 0,
			ReduceRateOfAbsenceForLeave = 1,
			ReduceRateOfAbsenceForNotPaidLeave = 2,
			ReduceAdditionForEuWork = 3,
			ReduceAllRates = 4,
			ReduceOverhoures = 5,
			ReduceNightWork = 6,
			ReduceDuty = 7
		}

		public int DriverLumpSumOptionEntityId { get; set; }

		public LumpSumOptionsTypes Type { get; set; }

		public long DriverContractEntityId { get; set; }

		public virtual DriverContractEntity Contract { get; set; }
	}
}
