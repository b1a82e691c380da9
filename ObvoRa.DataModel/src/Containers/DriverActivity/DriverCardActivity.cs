using System;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
	/// <summary>
	/// Card event recording whether a driver card was inserted or not, with an id setter and two
	/// levels of comparison.
	/// </summary>
	public class DriverCardActivity : DriverCardRelatedBaseEvent, IEquatable<DriverCardActivity>, IContentComparable<DriverCardActivity>
	{
		#region enums

		public enum ActivityType
		{
			NotInserted,
			Inserted,
		}

        #endregion

        public override EventType EventType => EventType.DriverCardActivity;

		public int CardActivityId { get; set; }

		public ActivityType Activity { get; set; }

		public bool Equals(DriverCardActivity other)
		{
			return AreEqual(this, other) && Activity == other.Activity;
		}

		/// <summary>
		/// Copies only the stored id from a matching event and leaves every other field as it is.
		/// </summary>
		public void SetId(DriverCardActivity eventWithId)
		{
			CardActivityId = eventWithId.CardActivityId;
		}

		/// <summary>
		/// Beyond Equals, requires the same card number and card id. The two-argument Equals is the
		/// static object.Equals, so two null card numbers count as equal.
		/// </summary>
		public bool ContentEquals(DriverCardActivity other)
		{
			if (!Equals(other))
				return false;

			if (!Equals(DriverCardNumber, other.DriverCardNumber))
				return false;

			if (DriverCardId != other.DriverCardId)
				return false;

			return true;
		}
	}
}
