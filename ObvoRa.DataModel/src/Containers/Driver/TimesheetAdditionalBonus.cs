using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Validation;

namespace ObvoRa.DataModel.Containers.Driver
{
	/// <summary>
	/// Editable timesheet bonus line made of a type, a name, a quantity and a unit rate, with
	/// BonusAmount derived from the last two. The Quantity and BonusRate setters also announce
	/// BonusAmount, so bound totals refresh.
	/// </summary>
	public class TimesheetAdditionalBonus : ModelErrorInfoBase
	{
		#region Fields

		private TimesheetAdditionalBonusType _bonusType;
		private string _bonusName;
		private int _quantity;
		private decimal _bonusRate;

		#endregion

		#region Properties

		public TimesheetAdditionalBonusType BonusType
		{
			get { return _bonusType; }
			set
			{
				_bonusType = value;
				NotifyOfPropertyChange(() => BonusType);
			}
		}

		public string BonusName
		{
			get { return _bonusName; }
			set
			{
				_bonusName = value;
				NotifyOfPropertyChange(() => BonusName);
			}
		}

		public int Quantity
		{
			get { return _quantity; }
			set
			{
				_quantity = value;
				NotifyOfPropertyChange(() => Quantity);
				NotifyOfPropertyChange(() => BonusAmount);
			}
		}

		public decimal BonusRate
		{
			get { return _bonusRate; }
			set
			{
				// Setting the same rate again returns early and raises nothing, whereas Quantity
				// has no such check and notifies every time.
				if (_bonusRate == value)
					return;

				_bonusRate = value;
				NotifyOfPropertyChange(() => BonusRate);
				NotifyOfPropertyChange(() => BonusAmount);
			}
		}

		/// <summary>
		/// Computed on each read and never stored, e.g. rate 25.50 and quantity 3 give 76.50.
		/// </summary>
		public decimal BonusAmount { get { return BonusRate * Quantity; } }

		#endregion

		#region Ctor

		public TimesheetAdditionalBonus Clone()
		{
			return (TimesheetAdditionalBonus)MemberwiseClone();
		}

		#endregion
	}
}
