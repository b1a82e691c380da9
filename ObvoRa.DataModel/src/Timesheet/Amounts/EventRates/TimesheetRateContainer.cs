/*
 * Collects the rates that make up one amount in insertion order. It exposes their sum, count,
 * indexed access and a readable formula. Equality is order-sensitive and compares element by
 * element, and the hash combines element hashes in the same order.
 */
using ObvoRa.DataModel.Timesheet.Interfaces;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
	public class TimesheetRateContainer : IEnumerable<ITimesheetRate>
	{
		private readonly List<ITimesheetRate> _rates;

		public TimesheetRateContainer()
		{
			_rates = new List<ITimesheetRate>();
		}

		public void AddRate(ITimesheetRate rate)
		{
			_rates.Add(rate);
		}

		public void ClearRates()
		{
			_rates.Clear();
		}

		public decimal RatesSum => _rates.Sum(x => x.RateValue);

		public int RatesCount => _rates.Count;

		public IEnumerator<ITimesheetRate> GetEnumerator() { return _rates.GetEnumerator(); }

		public ITimesheetRate this[int rateIndex] => _rates[rateIndex];

		public override string ToString()
		{
			// An empty container, or one whose rates all print empty text, yields an empty string;
			// otherwise rates are joined as "a + b".
			if(_rates.All(x => string.IsNullOrEmpty(x.ToString()))) { return string.Empty; }
			return string.Join(" + ", _rates);
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public override bool Equals(object obj) { return Equals(obj as TimesheetRateContainer); }
		public bool Equals(TimesheetRateContainer container)
		{
			if(container is null) return false;
			if(container.RatesCount != RatesCount) return false;
			for(int i = 0; i < container.RatesCount; i++)
			{
				// Each pair is compared with the element's own Equals, which casts to its own
				// type, so rates of different types do not match even with equal values.
				if(!(container[i].Equals(_rates[i])))
				{
					return false;
				}
			}

			return true;
		}

		public override int GetHashCode()
		{
			int hash = _rates.Count > 0 ? _rates.First().GetHashCode() : 0;
			for(int i = 1; i < _rates.Count; ++i)
			{
				// E.g. hashes 5 and 7 combine to 5*397 ^ 7; an empty container hashes to 0.
				hash = hash * 397 ^ _rates[i].GetHashCode();
			}

			return hash;
		}
	}
}
