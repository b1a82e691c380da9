using ObvoRa.DataAccess.Entities;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Containers.Driver
{
	/// <summary>
	/// Reward rate that allows only a fixed amount: both its single available option and its
	/// starting option are Amount.
	/// </summary>
	public class DriverRewardAdditionalRate : DriverAdditionalRateBase
	{
		#region Properties

		/// <summary>
		/// A one-element list, so a picker bound to it offers no other choice.
		/// </summary>
		public override List<DriverAdditionalRateEntity.RatesOptions> AvailableOptions
		{
			get
			{
				return new List<DriverAdditionalRateEntity.RatesOptions>() {
					DriverAdditionalRateEntity.RatesOptions.Amount,
				};
			}
		}

		#endregion

		#region Ctor

		public DriverRewardAdditionalRate() : base(DriverAdditionalRateEntity.RatesOptions.Amount)
		{
		}
		#endregion
	}//endOfClass
}
