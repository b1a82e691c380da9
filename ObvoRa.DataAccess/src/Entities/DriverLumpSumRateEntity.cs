/*
 * Maps a row of the DriverLumpSumRate table, giving a driver contract one lump-sum rate type with
 * an optional amount and time.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
	[Table("DriverLumpSumRate")]
	public class DriverLumpSumRateEntity
	{
		public enum LumpSumTypes
		{
			AllRates = 0,
			OvertimeRate = 1,
			OvertimeFiftyPercentRate = 2,
			OvertimeOneHundredPercentRate = 3,
			TaskOvertimeRate = 4,
			NightRate = 5,
			DutyRate = 6,
			DutyFiftyPercentRate = 7,
			DutyOneHundredRate = 8,
			NightHourRate = 9
		}

		public int DriverLumpSumRateEntityId { get; set; }

		public LumpSumTypes Type { get; set; }

		/// <summary>
		/// Both values are nullable, so a row may hold an amount, a time, both or neither.
		/// </summary>
		public decimal? AmountValue { get; set; }

		public long? TimeValue { get; set; }

		public long DriverContractEntityId { get; set; }

		public virtual DriverContractEntity Contract { get; set; }
	}
}
