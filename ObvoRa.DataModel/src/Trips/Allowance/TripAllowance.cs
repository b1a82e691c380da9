using System;
using System.Linq;
using JetBrains.Annotations;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Trips.Allowance
{
	public class AllowanceWithFactor
	{
		public AllowanceWithFactor()
		{
			Factor = new TripFactor();
		}
		public decimal Allowance { get; set; }
		public TripFactor Factor { get; set; }
	}

	// ReSharper disable once ClassNeverInstantiated.Global
	public class TripAllowanceCalculator
	{
		/// <summary>
		/// Each rate covers DurationForRate days in list order, and the last rate absorbs whatever
		/// remains, e.g. 1.5 days with rates of 1 day at 40 and then 30 gives 40 + 0.5*30 = 55.
		/// </summary>
		public decimal CalculateAllowance([NotNull] TripPart tripPart, TripFactor factor)
		{
			var allowance = 0.0m;
			var partSizeRemaining = factor.ToDecimal();

			foreach (var rate in tripPart.PartRates)
			{
				if (partSizeRemaining <= new decimal(0.0))
					return allowance;

				// if this is the last rate, just calculate the remaining allowance
				if (rate == tripPart.PartRates.Last() || (decimal)rate.DurationForRate.TotalDays >= partSizeRemaining)
				{
					// Each step is rounded to two places on its own, so the total can differ from
					// rounding the unrounded sum.
					allowance += Math.Round(partSizeRemaining * rate.RateValue, 2, MidpointRounding.AwayFromZero);
					return allowance;
				}

				// we cannot calculate allowance for whole length of this rate, try the next one
				allowance += Math.Round((decimal)rate.DurationForRate.TotalDays * rate.RateValue, 2, MidpointRounding.AwayFromZero);
				partSizeRemaining -= (decimal)rate.DurationForRate.TotalDays;
			}

			return allowance;
		}
	}
}
