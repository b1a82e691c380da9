/*
 * Decides whether a delegation marker type may be added more than once: true for the seven listed
 * types and false for every other value.
 */
namespace ObvoRa.DataModel.Helpers
{
    public class DelegationMarkerQuantityVerifier : IDelegationMarkerQuantityVerifier
    {
        public bool CanAddMultiple(DelegationMarkerType delegationMarkerType)
        {
            switch (delegationMarkerType)
            {
                case DelegationMarkerType.Boot:
                case DelegationMarkerType.CardSlotCExtendedInsertion:
                case DelegationMarkerType.CardInsertionUnexpectedRemoval:
                case DelegationMarkerType.PositionGPSManual:
                case DelegationMarkerType.LoadUnloadOperation:
                case DelegationMarkerType.BeforeOrAfterFerryTrainCrossing:
                case DelegationMarkerType.VehiclesUsedOdometerCorrection:
                    return true;
                // Any marker type not listed above, including enum values added later, is treated
                // as allowed only once.
                default:
                    return false;
            }
        }

    }
}
