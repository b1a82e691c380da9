/*
 * Permits every delegation marker type to be added multiple times, since CanAddMultiple always
 * returns true.
 */
namespace ObvoRa.DataModel.Helpers
{
	public class GroupDelegationMarkerQuantityVerifier : IDelegationMarkerQuantityVerifier
	{
		#region Implementation of IDelegationMarkerQuantityVerifier

		public bool CanAddMultiple( DelegationMarkerType delegationMarkerType )
		{
			return true;
		}

		#endregion
	}
}
