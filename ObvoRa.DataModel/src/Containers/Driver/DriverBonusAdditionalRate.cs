/*
 * Bonus rate that starts as a fixed amount and may also be set as a percent or a percent per
 * kilometre.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Containers.Driver
{
	public class DriverBonusAdditionalRate : DriverAdditionalRateBase
	{
		#region Properties

		/// <summary>
		/// A new list is built on each read, so a caller that changes it affects no other reader.
		/// </summary>
		public override List<DriverAdditionalRateEntity.RatesOptions> AvailableOptions
		{
			get
			{
				return new List<DriverAdditionalRateEntity.RatesOptions>() {
					DriverAdditionalRateEntity.RatesOptions.Amount,
					DriverAdditionalRateEntity.RatesOptions.Percent,
					DriverAdditionalRateEntity.RatesOptions.PercentPerKilometer,
				};
			}
		}

		#endregion

		#region Ctor

		public DriverBonusAdditionalRate() : base(DriverAdditionalRateEntity.RatesOptions.Amount)
		{
		}
		#endregion
	}//endOfClass
}
