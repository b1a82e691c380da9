/*
 * Computes company fines for driver working-time and rest violations. Each class implements
 * IViolationCharge: it takes a violation through the Violation setter and reads the
 * CombinePenalties flag. It then turns the violation's ViolationSize into a charge symbol, a
 * weight and a decimal amount. The after-first-change classes use banded amounts that rise when
 * CombinePenalties is set, and the week-rest ones first branch on whether the violation's
 * MaxDistanceBetweenWeekRests equals the bus-service determinants' value. The other classes charge
 * a base amount plus a fixed sum per started hour or half-hour beyond it. Violation must be
 * assigned before any calculation is run, since every calculation dereferences it.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
	public class TwoWeekDrivingTimeViolationAfterFirstChangeCompanyCharge : IViolationCharge
	{
		public IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol => "5.4.";
		
		/// <summary>
		/// Weight bands on ViolationSize are: under 10 h None, 10 to 15 h PN, 15 to 22.5 h BPN, and
		/// 22.5 h and above NN. Each lower bound is inclusive.
		/// </summary>
		public ViolationWeights ViolationWeight
		{
			get
			{
				if (Violation.ViolationSize >= new TimeSpan(0, 10, 0, 0) &&
				    Violation.ViolationSize < new TimeSpan(0, 15, 0, 0))
					return ViolationWeights.PN;
				if (Violation.ViolationSize >= new TimeSpan(0, 15, 0, 0) &&
				    Violation.ViolationSize < new TimeSpan(0, 22, 30, 0))
					return ViolationWeights.BPN;
				if (Violation.ViolationSize >= new TimeSpan(0, 22, 30, 0))
					return ViolationWeights.NN;
				return ViolationWeights.None;
			}
		}

		/// <summary>
		/// The penalty bands match the ones in ViolationWeight. Below 10 h the flat 250 ignores
		/// CombinePenalties.
		/// </summary>
		public decimal CalculatePenalty()
		{
			if (Violation.ViolationSize < new TimeSpan(0, 10, 0, 0))
				return 250m;
			if (Violation.ViolationSize >= new TimeSpan(0, 10, 0, 0) &&
			    Violation.ViolationSize < new TimeSpan(0, 15, 0, 0))
				return CombinePenalties ? 600 : 350;
			if (Violation.ViolationSize >= new TimeSpan(0, 15, 0, 0) &&
			    Violation.ViolationSize < new TimeSpan(0, 22, 30, 0))
				return CombinePenalties ? 1150 : 550;
			// From 22.5 h, each started hour of excess costs 700, plus 1150 when combined. The
			// .001 makes exactly 22.5 h still count as one hour. Example: 24 h gives 1.5 + .001,
			// ceiling 2, so 1400, or 2550 combined.
			return (int)Math.Ceiling(
					       (Violation.ViolationSize
					        - new TimeSpan(0, 22, 30, 0)).TotalHours + .001) * 700m +
			       (CombinePenalties ? 1150m : 0);
		}
	}

	public class WeekRestTimeDistanceViolationAfterFirstChangeCompanyCharge : IViolationCharge
	{
		/// <summary>
		/// Typed copy of the violation, so that MaxDistanceBetweenWeekRests and
		/// ExpectedRestDuration can be read without casting each time.
		/// </summary>
		private WeekRestTimeViolation _violation;

		public bool CombinePenalties { get; set; }

		public IDriverViolation Violation
		{
			get => _violation;
			// The cast runs on assignment, so a violation of another type throws
			// InvalidCastException here rather than in a later calculation.
			set => _violation = (WeekRestTimeViolation)value;
		}

		public string ChargeSymbol
		{
			get
			{
				// A violation whose MaxDistanceBetweenWeekRests equals that of a new
				// WeekRestViolationBusServiceDeviationDeterminants is handled as the bus-service
				// case, with its own symbol and tariff.
				if (_violation.MaxDistanceBetweenWeekRests ==
				    new WeekRestViolationBusServiceDeviationDeterminants().MaxDistanceBetweenWeekRests)
					return "5.14";
				return "5.10.";
			}
		}

		public ViolationWeights ViolationWeight
		{
			get
			{
				if (Violation.ViolationSize >= new TimeSpan(0, 3, 0, 0) &&
				    Violation.ViolationSize < new TimeSpan(0, 12, 0, 0))
					return ViolationWeights.PN;
				if (Violation.ViolationSize >= new TimeSpan(0, 12, 0, 0))
					return ViolationWeights.BPN;
				return ViolationWeights.None;
			}
		}

		public decimal CalculatePenalty()
		{
			if (_violation.MaxDistanceBetweenWeekRests ==
			    new WeekRestViolationBusServiceDeviationDeterminants().MaxDistanceBetweenWeekRests)
			{
				if (Violation.ViolationSize < new TimeSpan(0, 3, 0, 0))
					return 150;
				if (Violation.ViolationSize >= new TimeSpan(0, 3, 0, 0) &&
				    Violation.ViolationSize < new TimeSpan(0, 12, 0, 0))
					return CombinePenalties ? 450 : 300;
				// From 12 h in the bus case, each started hour over 12 adds 400 on top of 450,
				// whether or not penalties are combined. Example: 13.5 h gives ceiling(1.5001) =
				// 2, so 1250.
				return (int)Math.Ceiling(
					       Violation.ViolationSize.TotalHours + .0001 - 12) * 400m + 450;
			}

			// The non-bus case does not grow per hour: from 12 h the amount stays at 550, or 1350
			// combined.
			if (Violation.ViolationSize < new TimeSpan(0, 3, 0, 0))
				return 350;
			if (Violation.ViolationSize >= new TimeSpan(0, 3, 0, 0) &&
			    Violation.ViolationSize < new TimeSpan(0, 12, 0, 0))
				return CombinePenalties ? 800 : 450;
			return CombinePenalties ? 1350 : 550;
		}
	}

	public class WeekRestTimeViolationAfterFirstChangeCompanyCharge : IViolationCharge
	{
		private WeekRestTimeViolation _violation;

		public bool CombinePenalties { get; set; }

		public IDriverViolation Violation
		{
			get => _violation;
			set => _violation = (WeekRestTimeViolation)value;
		}

		public string ChargeSymbol
		{
			get
			{
				// The order of checks is bus case first, then regular versus reduced rest by
				// comparing ExpectedRestDuration with
				// WeeklyRegularRestActivity.WeeklyRegularRestTime. ViolationWeight and
				// CalculatePenalty branch in the same order, so the three must change together.
				if (_violation.MaxDistanceBetweenWeekRests ==
				    new WeekRestViolationBusServiceDeviationDeterminants().MaxDistanceBetweenWeekRests)
					return "5.13";
				if (_violation.ExpectedRestDuration >=
				    WeeklyRegularRestActivity.WeeklyRegularRestTime)
					return "5.8.";
				return "5.9.";
			}
		}

		public ViolationWeights ViolationWeight
		{
			get
			{
				if (_violation.MaxDistanceBetweenWeekRests ==
				    new WeekRestViolationBusServiceDeviationDeterminants().MaxDistanceBetweenWeekRests)
				{
					if (_violation.ViolationSize >= new TimeSpan(0, 2, 0, 0) &&
					    _violation.ViolationSize < new TimeSpan(0, 4, 0, 0))
						return ViolationWeights.PN;
					if (_violation.ViolationSize >= new TimeSpan(0, 4, 0, 0))
						return ViolationWeights.BPN;
					return ViolationWeights.None;
				}

				// A regular expected rest uses wider bands (3 h and 9 h) than the bus and reduced
				// cases (2 h and 4 h).
				if (_violation.ExpectedRestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime)
				{
					if (_violation.ViolationSize >= new TimeSpan(0, 3, 0, 0) &&
					    _violation.ViolationSize < new TimeSpan(0, 9, 0, 0))
						return ViolationWeights.PN;
					if (_violation.ViolationSize >= new TimeSpan(0, 9, 0, 0))
						return ViolationWeights.BPN;
					return ViolationWeights.None;
				}

				if (_violation.ViolationSize >= new TimeSpan(0, 2, 0, 0) &&
				    _violation.ViolationSize < new TimeSpan(0, 4, 0, 0))
					return ViolationWeights.PN;
				if (_violation.ViolationSize >= new TimeSpan(0, 4, 0, 0))
					return ViolationWeights.BPN;
				return ViolationWeights.None;
			}
		}

		public decimal CalculatePenalty()
		{
			if (_violation.MaxDistanceBetweenWeekRests ==
			    new WeekRestViolationBusServiceDeviationDeterminants().MaxDistanceBetweenWeekRests)
			{
				if (_violation.ViolationSize < new TimeSpan(0, 2, 0, 0))
					return 150;
				if (_violation.ViolationSize >= new TimeSpan(0, 2, 0, 0) &&
				    _violation.ViolationSize < new TimeSpan(0, 4, 0, 0))
					return CombinePenalties ? 450 : 300;
				return (int)Math.Ceiling(
					       Violation.ViolationSize.TotalHours + .0001 - 4) * 400m + 450;
			}

			if (_violation.ExpectedRestDuration >= WeeklyRegularRestActivity.WeeklyRegularRestTime)
			{
				if (_violation.ViolationSize < new TimeSpan(0, 3, 0, 0))
					return 150;
				if (_violation.ViolationSize >= new TimeSpan(0, 3, 0, 0) &&
				    _violation.ViolationSize < new TimeSpan(0, 9, 0, 0))
					return CombinePenalties ? 450 : 300;
				// Example: 10 h short of a regular rest gives ceiling(1.0001) = 2, so 800, or 1250
				// combined. Unlike the bus branch, the 450 base is added only when penalties are
				// combined.
				return (int)Math.Ceiling(
					       Violation.ViolationSize.TotalHours + .0001 - 9) * 400m +
				       (CombinePenalties ? 450m : 0);
			}

			if (_violation.ViolationSize < new TimeSpan(0, 2, 0, 0))
				return 200;
			if (_violation.ViolationSize >= new TimeSpan(0, 2, 0, 0) &&
			    _violation.ViolationSize < new TimeSpan(0, 4, 0, 0))
				return CombinePenalties ? 550 : 350;
			// The reduced-rest case charges 450 per started hour over 4 h. Example: 5 h gives 900,
			// or 1450 combined.
			return (int)Math.Ceiling(
					Violation.ViolationSize.TotalHours + .0001 - 4) * 450m + (CombinePenalties ? 550 : 0);
		}
	}

	public class WeekRestTimeViolationCompanyCharge : IViolationCharge
	{
		private static readonly decimal BasicPenaltyAmount = 50;
		private static readonly decimal NextHourPenaltyAmount = 100;

		public IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol => "5.4.";

		public ViolationWeights ViolationWeight => ViolationWeights.None;

		public decimal CalculatePenalty()
		{
			// Up to and including one hour, zero included, the flat 50 applies. Beyond that, each
			// started hour over the first adds 100, so 2.5 h gives ceiling(1.5) = 2 and a total of
			// 250.
			if (Violation.ViolationSize <= TimeSpan.FromHours(1))
				return BasicPenaltyAmount;
			return (int)Math.Ceiling(Violation.ViolationSize.TotalHours - 1)
			       * NextHourPenaltyAmount
			       + BasicPenaltyAmount;
		}
	}

	public class TwoWeekDrivingTimeViolationCompanyCharge : IViolationCharge
	{
		private static readonly decimal BasicPenaltyAmount = 100;
		private static readonly decimal NextHourPenaltyAmount = 150;

		public IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol => "5.6.";

		public ViolationWeights ViolationWeight => ViolationWeights.None;

		public decimal CalculatePenalty()
		{
			// Up to 1 h there is no fine, and up to 4 h the base of 100 applies. From there, each
			// started hour over 4 adds 150, so 5.5 h gives 400.
			if (Violation.ViolationSize <= TimeSpan.FromHours(1))
				return 0;
			if (Violation.ViolationSize <= TimeSpan.FromHours(4))
				return BasicPenaltyAmount;
			return (int)Math.Ceiling(Violation.ViolationSize.TotalHours - 4)
			       * NextHourPenaltyAmount
			       + BasicPenaltyAmount;
		}
	}

	public class DrivingWithoutBreakViolationCompanyCharge : IViolationCharge
	{
		private static readonly decimal BasicPenaltyAmount = 150;
		private static readonly decimal NextHourPenaltyAmount = 200;

		public IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol => "5.2.";

		public ViolationWeights ViolationWeight => ViolationWeights.None;

		public decimal CalculatePenalty()
		{
			if (Violation.ViolationSize <= TimeSpan.FromMinutes(15))
				return 0;
			if (Violation.ViolationSize <= TimeSpan.FromMinutes(30))
				return BasicPenaltyAmount;
			// The amount is counted in 30-minute blocks: each started block beyond the first adds
			// NextHourPenaltyAmount. Example: 50 min gives ceiling(50/30 − 1) = 1, so 350.
			return (int)Math.Ceiling(Violation.ViolationSize.TotalMinutes / 30d - 1)
			       * NextHourPenaltyAmount
			       + BasicPenaltyAmount;
		}
	}

	public class DailyRestReceivedTooLateViolationCompanyCharge : IViolationCharge
	{
		/// <summary>
		/// Owns a private DailyRestToShortViolationCompanyCharge and forwards Violation,
		/// CombinePenalties, the symbol and the penalty to it. As a result, a late daily rest is
		/// fined exactly like a too-short one.
		/// </summary>
		private readonly IViolationCharge _baseViolationCharge = new DailyRestToShortViolationCompanyCharge();

		public IDriverViolation Violation
		{
			get => _baseViolationCharge.Violation;
			set => _baseViolationCharge.Violation = value;
		}

		public bool CombinePenalties
		{
			get => _baseViolationCharge.CombinePenalties;
			set => _baseViolationCharge.CombinePenalties = value;
		}

		/// <summary>
		/// The weight is fixed here and is not read from the wrapped charge.
		/// </summary>
		public ViolationWeights ViolationWeight => ViolationWeights.None;

		public string ChargeSymbol => _baseViolationCharge.ChargeSymbol;

		public decimal CalculatePenalty() => _baseViolationCharge.CalculatePenalty();
	}

	public class DailyRestToShortViolationCompanyCharge : IViolationCharge
	{
		private static readonly decimal BasicPenaltyAmount = 100;
		private static readonly decimal NextHourPenaltyAmount = 200;

		public IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol => "5.3.";

		public ViolationWeights ViolationWeight => ViolationWeights.None;

		public decimal CalculatePenalty()
		{
			// Up to 15 min there is no fine, and up to 1 h the base of 100 applies. After that,
			// each started hour over 1 h adds 200, so 2.5 h gives 500.
			if (Violation.ViolationSize <= TimeSpan.FromMinutes(15))
				return 0;
			if (Violation.ViolationSize <= TimeSpan.FromHours(1))
				return BasicPenaltyAmount;
			return (int)Math.Ceiling(Violation.ViolationSize.TotalHours - 1)
			       * NextHourPenaltyAmount
			       + BasicPenaltyAmount;
		}
	}

	public class DailyDrivingTimeViolationCompanyCharge : IViolationCharge
	{
		private static readonly decimal BasicPenaltyAmount = 100;
		private static readonly decimal NextHourPenaltyAmount = 200;

		public IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol => "5.1.";

		public ViolationWeights ViolationWeight => ViolationWeights.None;

		public decimal CalculatePenalty()
		{
			// Uses the same tariff as DailyRestToShortViolationCompanyCharge, under symbol 5.1.
			if (Violation.ViolationSize <= TimeSpan.FromMinutes(15))
				return 0;
			if (Violation.ViolationSize <= TimeSpan.FromHours(1))
				return BasicPenaltyAmount;
			return (int)Math.Ceiling(Violation.ViolationSize.TotalHours - 1)
			       * NextHourPenaltyAmount
			       + BasicPenaltyAmount;
		}
	}
}
