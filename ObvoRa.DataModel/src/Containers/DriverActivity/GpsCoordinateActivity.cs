using System;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
	/// <summary>
	/// Card event holding a GPS position and a country name, with an id setter and two levels of
	/// comparison.
	/// </summary>
	public class GpsCoordinateActivity : DriverCardRelatedBaseEvent, IEquatable<GpsCoordinateActivity>, IContentComparable<GpsCoordinateActivity>
	{
		public override EventType EventType => EventType.GpsCoordinateActivity;

		public int GpsCoordinateActivityId { get; set; }

		public double Longitude { get; set; }

		public double Latitude { get; set; }

		public string Country { get; set; }

		/// <summary>
		/// Compares only what AreEqual checks; Longitude, Latitude and Country are not compared
		/// here or in ContentEquals.
		/// </summary>
		public bool Equals(GpsCoordinateActivity other)
		{
			return AreEqual(this, other);
		}

		public void SetId(GpsCoordinateActivity eventWithId)
		{
			GpsCoordinateActivityId = eventWithId.GpsCoordinateActivityId;
		}

		/// <summary>
		/// Beyond Equals, requires the same card number and card id; the static object.Equals
		/// treats two null card numbers as equal.
		/// </summary>
		public bool ContentEquals(GpsCoordinateActivity other)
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
