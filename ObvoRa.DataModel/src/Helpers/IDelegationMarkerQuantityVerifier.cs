/*
 * Says whether a given delegation marker type may be added more than once.
 */
namespace ObvoRa.DataModel.Helpers
{
    public interface IDelegationMarkerQuantityVerifier
    {
        bool CanAddMultiple(DelegationMarkerType delegationMarkerType);
    }
}
