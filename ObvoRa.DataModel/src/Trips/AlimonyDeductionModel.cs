/*
 * Computes a 5% alimony deduction for a trip and for each of its parts. A part counts only if it
 * is dated on or after AlimonyDeductionStartDate and the driver's contract active on that date is
 * flagged for the deduction. RefreshDeduction first checks the trip's latest item date, then
 * divides qualifying amounts by 20.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Trips
{
	public class AlimonyDeductionModel
	{
		public static readonly DateTime AlimonyDeductionStartDate = new DateTime(2019, 1, 11);

		private readonly IModelCreator _modelCreator;

		public AlimonyDeductionModel(IModelCreator modelCreator)
		{
			_modelCreator = modelCreator;
		}

		public void RefreshDeduction(Trip trip)
		{
			if (trip == null)
				return;

			DateTime alimonyDeductionStart = AlimonyDeductionStartDate.ConvertToUniversalTime();

			DateTime? latest = trip.TripItems.OrderByDescending(x => x.EventDate).Select(x => x.EventDate).FirstOrDefault();
			// When the trip has no items, or its latest item is on or before the start, only the
			// trip total is zeroed and part deductions keep their old values.
			if (!latest.HasValue || latest.Value <= alimonyDeductionStart)
			{
				trip.AlimonyDeduction = 0.0m;
				return;
			}

			var tripPartArithmetic = new TripPartArithmetic();
			decimal totalAlimonyDeduction = 0.0m;
			foreach (TripPart tripPart in trip.TripParts)
			{
				if (IsAlimonyDeductionForDate(tripPart.PartDate, trip.Driver))
				{
					totalAlimonyDeduction += tripPartArithmetic.GetPartAmount(tripPart);
					// Parts use their own Amount, while the total divides the summed
					// TripPartArithmetic amounts, so rounded parts need not add up to the total;
					// e.g. Amount 123.45 / 20 = 6.1725, which rounds to 6.17.
					tripPart.AlimonyDeduction = Math.Round(tripPart.Amount / 20.0m, 2, MidpointRounding.AwayFromZero);
				}
				else
				{
					tripPart.AlimonyDeduction = 0m;
				}
			}

			trip.AlimonyDeduction = Math.Round(totalAlimonyDeduction / 20.0m, 2, MidpointRounding.AwayFromZero);
		}

		public bool IsAlimonyDeductionForDate(DateTime date, Driver driver)
		{
			DateTime alimonyDeductionStart = AlimonyDeductionStartDate.ConvertToUniversalTime();
			if (date < alimonyDeductionStart)
				return false;

			var driverContractReaderModel = _modelCreator.Create<DriverContractReaderModel, Driver>(driver);
			DriverContract fetch = driverContractReaderModel.FindActiveContract(date);
			// No active contract on the date yields false.
			return fetch?.AlimonyDeduction ?? false;
		}

	}
}
