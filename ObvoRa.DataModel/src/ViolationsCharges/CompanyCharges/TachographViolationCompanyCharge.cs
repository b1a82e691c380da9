/*
 * Sets company fines for tachograph chart faults. Most members compare
 * Violation.ViolationStartTime with ViolationAmountsChangesHistory.FirstAmountsChangeDate. A start
 * on or after that date can give a different symbol, weight and amount than an earlier one, and a
 * start exactly on the date counts as after. The violation's size plays no part, so each outcome
 * is one of two fixed values. Violation must be set before these date-based members are read,
 * since they dereference it.
 */
namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
	/// <summary>
	/// For a chart used past its day, starts from the change date cost 3000 with symbol 6.3.6 and
	/// weight BPN. Earlier starts cost nothing and get symbol "-".
	/// </summary>
	public class TachographChartDayExceededViolationCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "6.3.6"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.BPN
				: ViolationWeights.None;

		public decimal CalculatePenalty() =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? 3000M
				: 0M;
	}

	/// <summary>
	/// Here later starts cost less: 100 from the change date and 300 before it. The symbol 6.3.7
	/// and weight BPN apply only to later starts.
	/// </summary>
	public class TachographChartDirtyChartCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "6.3.7"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.BPN
				: ViolationWeights.None;

		public decimal CalculatePenalty() =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? 100M
				: 300M;
	}

	/// <summary>
	/// This charge has no symbol in either period. Only starts before the change date are fined, at
	/// 200; from that date the amount is 0.
	/// </summary>
	public class TachographChartMultipleChartsUsedCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			"-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.None
				: ViolationWeights.None;

		public decimal CalculatePenalty() =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? 0M
				: 200;
	}

	/// <summary>
	/// The amount is 50 whatever the date; only the symbol switches, to 6.3.8 from the change date.
	/// The odometer start and end, registration number and start date charges below follow the same
	/// pattern with the same symbol.
	/// </summary>
	public class TachographChartNameOrSurnameViolationCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "6.3.8"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.None
				: ViolationWeights.None;

		/// <summary>
		/// Does not read Violation, so the amount can be computed even before a violation is
		/// assigned.
		/// </summary>
		public decimal CalculatePenalty() => 50;
	}

	/// <summary>
	/// As with the multiple-charts charge, only starts before the change date are fined, here at
	/// 100.
	/// </summary>
	public class TachographChartNotSupportedChartCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "-"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.None
				: ViolationWeights.None;

		public decimal CalculatePenalty() =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? 0M
				: 100;
	}

	public class TachographChartOdometerEndViolationCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "6.3.8"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.None
				: ViolationWeights.None;

		public decimal CalculatePenalty() => 50;
	}

	public class TachographChartOdometerStartViolationCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "6.3.8"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.None
				: ViolationWeights.None;

		public decimal CalculatePenalty() => 50;
	}

	public class TachographChartRegistrationNumberViolationCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "6.3.8"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.None
				: ViolationWeights.None;

		public decimal CalculatePenalty() => 50;
	}

	public class TachographChartStartDateViolationCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "6.3.8"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.None
				: ViolationWeights.None;

		public decimal CalculatePenalty() => 50;
	}

	/// <summary>
	/// From the change date the amount is 100, with symbol 6.3.11 and weight BPN. Earlier starts
	/// cost 0 and get symbol "-".
	/// </summary>
	public class TachographChartSwitchViolationCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "6.3.11"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.BPN
				: ViolationWeights.None;

		private static readonly decimal DefaultPenaltyAmount = 100;

		public decimal CalculatePenalty() =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? 100M
				: 0;
	}

	/// <summary>
	/// Both branches of each member give "-", None and 0, so this charge yields no fine for any
	/// start time.
	/// </summary>
	public class TachographChartTimeMismatchViolationCompanyCharge : Interfaces.IViolationCharge
	{
		public Containers.DriverViolation.IDriverViolation Violation { get; set; }
		public bool CombinePenalties { get; set; }

		public string ChargeSymbol =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? "-"
				: "-";

		public ViolationWeights ViolationWeight =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? ViolationWeights.None
				: ViolationWeights.None;

		public decimal CalculatePenalty() =>
			Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
				? 0M
				: 0M;
	}
}
