/*
 * Marker kinds placed on a delegation timeline, from begin and end through border changes,
 * loading, ferry crossings and card events.
 */
namespace ObvoRa.DataModel.Helpers
{
    public enum DelegationMarkerType
    {
        /// <summary>
        /// Every member has an explicit number, so reordering members does not change their values.
        /// </summary>
        None = 0,
        Begin = 1,
        End = 2,
        CountryChange = 3,
        ExcludeBegin = 4,
        ExcludeEnd = 5,
        Arrive = 6,
        Leave = 7,
        Loading = 8,
        Unloading = 9,
        Boot = 10,
        CardSlotCExtendedInsertion = 11,
        CardInsertionUnexpectedRemoval = 12,
        PositionGPSManual = 13,
        LoadUnloadOperation = 14,
        BeforeOrAfterFerryTrainCrossing = 15,
        VehiclesUsedOdometerCorrection = 16
    }
}
