using ObvoRa.DataModel.Extensions;
using System;

namespace ObvoRa.DataModel.Containers.Driver
{
	/// <summary>
	/// Immutable position fix compared by value; Decode turns packed integer coordinates into
	/// decimal degrees and passes the timestamp through Truncate.
	/// </summary>
	public class GnssPlaceRecord
	{
		public float Latitude { get; private set; }
		public float Longitude { get; private set; }
		public DateTime TimeStamp { get; private set; }

		/// <summary>
		/// Returns an instance of the structure from the encoded values
		/// </summary>
		public static GnssPlaceRecord Decode(int latitude, int longitude, DateTime timeStamp)
		{
			return new GnssPlaceRecord(
				ConvertToFloat(latitude),
				ConvertToFloat(longitude),
				timeStamp.Truncate()
			);
		}

		public GnssPlaceRecord(float latitude, float longitude, DateTime timeStamp)
		{
			Latitude = latitude;
			Longitude = longitude;
			TimeStamp = timeStamp;
		}

		/// <summary>
		/// Records with the same coordinates and timestamp are equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is GnssPlaceRecord other && Latitude == other.Latitude && Longitude == other.Longitude && TimeStamp == other.TimeStamp;
		}

		/// <summary>
		/// Combines the same three fields Equals compares, multiplying by 397 inside unchecked so
		/// that overflow wraps instead of throwing.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = Latitude.GetHashCode();
				hashCode = (hashCode * 397) ^ Longitude.GetHashCode();
				return (hashCode * 397) ^ TimeStamp.GetHashCode();
			}
		}

		/// <summary>
		/// The last digit is tenths of a minute, the next two are whole minutes, and the rest are
		/// degrees; e.g. 52305 gives 30 seconds, 30 minutes and 52 degrees, so 52.5083. Since C# %
		/// keeps the sign, -52305 gives -52.5083.
		/// </summary>
		private static float ConvertToFloat(int value)
		{
			var seconds = ((value % 10) * 60.0) / 10.0;
			value = value / 10;

			var minutes = value % 100;
			value = value / 100;

			return (float)(value + minutes / 60.0 + seconds / 3600.0);
		}
	}
}
