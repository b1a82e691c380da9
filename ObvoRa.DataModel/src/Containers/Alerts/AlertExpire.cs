/*
 * Pairs an alert with its expiration state; ContentEquals checks the state first and then defers
 * to Alert.ContentEquals, so Alert must be set.
 */
namespace ObvoRa.DataModel.Containers.Alerts
{
	using ObvoRa.DataModel.Interfaces;

	public class AlertExpire : IContentComparable<AlertExpire>
	{
		public AlertExpirationType Expiration { get; set; }

		public Alert Alert { get; set; }

		public bool ContentEquals(AlertExpire other)
		{
			if (Expiration != other.Expiration) { return false; }

			return Alert.ContentEquals(other.Alert);
		}

		public enum AlertExpirationType
		{
			Expired,
			Approach,
			Future
		}
	}
}
