/*
 * Holds a contract's leave settings: the day they start from, years of work, and day counts for
 * overdue, yearly, on-request and used leave. Each setter stores the value as given and raises a
 * change notice for binding; nothing here ties the counts to one another. Clone gives a shallow
 * copy, and since every field is a value type the copy's settings can change without touching the
 * original.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Containers.Driver
{
	public class DriverContractLeaveConfiguration : PropertyChangedBase, ICloneable
	{
		#region Fields

		private DateTime _initialLeaveConfigurationDay;
		private int _workYears;
		private int _daysOfOverdueLeave;
		private int _daysOfLeave;
		private int _daysOfLeaveAtRequest;
		private int _daysOfUsedLeave;

		#endregion

		#region Properties

		public DateTime InitialLeaveConfigurationDay
		{
			get { return _initialLeaveConfigurationDay; }
			set
			{
				_initialLeaveConfigurationDay = value;
				NotifyOfPropertyChange(() => InitialLeaveConfigurationDay);
			}
		}

		public int WorkYears
		{
			get { return _workYears; }
			set
			{
				_workYears = value;
				NotifyOfPropertyChange(() => WorkYears);
			}
		}

		public int DaysOfOverdueLeave
		{
			get { return _daysOfOverdueLeave; }
			set
			{
				_daysOfOverdueLeave = value;
				NotifyOfPropertyChange(() => DaysOfOverdueLeave);
			}
		}

		public int DaysOfLeave
		{
			get { return _daysOfLeave; }
			set
			{
				_daysOfLeave = value;
				NotifyOfPropertyChange(() => DaysOfLeave);
			}
		}

		public int DaysOfLeaveAtTheRequest
		{
			get { return _daysOfLeaveAtRequest; }
			set
			{
				_daysOfLeaveAtRequest = value;
				NotifyOfPropertyChange(() => DaysOfLeaveAtTheRequest);
			}
		}

		public int DaysOfUsedLeave
		{
			get { return _daysOfUsedLeave; }
			set
			{
				_daysOfUsedLeave = value;
				NotifyOfPropertyChange(() => DaysOfUsedLeave);
			}
		}

		#endregion

		#region Methods

		public object Clone() => MemberwiseClone();

		#endregion
	}
}
