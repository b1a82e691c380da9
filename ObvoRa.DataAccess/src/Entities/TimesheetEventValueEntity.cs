/*
 * Entity row holding one day's value for a timesheet event, stored in whichever of three typed
 * columns matches its kind. The constructor fills per-instance lookup tables keyed by type, and
 * SetValue<T> and GetValue<T> use them to route TimeSpan, DateTime and string values to and from
 * the matching column.
 */
using System;
using System.Collections.Generic;


namespace ObvoRa.DataAccess.Entities
{
	public class TimesheetEventValueEntity
	{
		private Dictionary<Type, Action<TimesheetEventValueEntity, object>> _valueSetters;
		private Dictionary<Type, Func<TimesheetEventValueEntity, object>> _valueGetters;

		public TimesheetEventValueEntity()
		{
			_valueSetters = new Dictionary<Type, Action<TimesheetEventValueEntity, object>>();
			_valueSetters.Add(typeof (TimeSpan), (x, y) => x.TimeSpanTicksValue = ((TimeSpan) y).Ticks);
			_valueSetters.Add(typeof (DateTime), (x, y) => x.DateTimeValue = (DateTime) y);
			_valueSetters.Add(typeof (string), (x, y) => x.StringValue = (string) y);

			_valueGetters = new Dictionary<Type, Func<TimesheetEventValueEntity, object>>();
			_valueGetters.Add(typeof (TimeSpan), (x) => TimeSpan.FromTicks(x.TimeSpanTicksValue));
			_valueGetters.Add(typeof (DateTime), (x) => x.DateTimeValue);
			_valueGetters.Add(typeof (string), (x) => x.StringValue);
		}

		public int TimesheetEventValueEntityId { get; set; }

		public DateTime EventDay { get; set; }

		/// <summary>
		/// TimeSpan values are kept as ticks; for example, 1.5 hours is stored as 54,000,000,000.
		/// </summary>
		public long TimeSpanTicksValue { get; set; }

		public DateTime DateTimeValue { get; set; }

		public string StringValue { get; set; }

		public void SetValue<T>(T value)
		{
			// Only TimeSpan, DateTime and string are registered, so any other T makes this
			// dictionary lookup throw KeyNotFoundException.
			_valueSetters[typeof (T)](this, value);
		}

		public T GetValue<T>()
		{
			// The getter already returns a value of type T, so ChangeType hands it back unchanged
			// and the cast then unboxes it.
			return (T) Convert.ChangeType(_valueGetters[typeof (T)](this), typeof (T));
		}

		public int TimesheetEventEntityId { get; set; }

		public virtual TimesheetEventEntity TimesheetEventEntity { get; set; }
	}
}
