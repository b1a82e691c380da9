using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
	public class TimesheetFixedRate : ITimesheetRate
	{
		#region Properties

		public decimal RateValue { get { return _fixedRate; } }

		#endregion

		#region Private Fields

		private readonly decimal _fixedRate;

		#endregion

		#region Ctor

		/// <summary>
		/// precision is ignored when round is false.
		/// The rate is fixedRate / divider, e.g. 40 with divider 2 gives 20. withQuantityAmounts marks
		/// a rate paid per unit of the component's quantity (hours, days), which the component multiplies.
		/// </summary>
		public TimesheetFixedRate(decimal fixedRate, bool round = false, int precision = 2, bool withQuantityAmounts = false, int divider = 1)
		{
			if(divider != 1) fixedRate = fixedRate / divider;
			if(round)
			{
				_fixedRate = System.Math.Round(fixedRate, precision, System.MidpointRounding.AwayFromZero);
			}
			else
			{
				_fixedRate = fixedRate;
			}
		}

		#endregion

		#region String Conversion

		public override string ToString()
		{
			// No culture is given, so the current culture sets the separator. This shows two to
			// four decimals: 12.5 gives "12.50 zł" and 12.34567 gives "12.3457 zł".
			return _fixedRate.ToString("0.00##") + " zł";
		}

		#endregion

		#region Comparison

		public override bool Equals(object obj) { return Equals(obj as TimesheetFixedRate); }
		public bool Equals(TimesheetFixedRate constRate)
		{
			if(constRate is null) return false;
			return _fixedRate == constRate.RateValue;
		}

		public override int GetHashCode() { return _fixedRate.GetHashCode(); }

		#endregion

		#region Clonable

		public object Clone() { return this.MemberwiseClone(); }

		#endregion
	}
}
