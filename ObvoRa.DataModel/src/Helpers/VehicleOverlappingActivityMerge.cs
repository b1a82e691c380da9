namespace ObvoRa.DataModel.Helpers
{
    /// <summary>
    /// Overlap resolution for activities of one vehicle slot (VehicleSourceDriverActivity); the
    /// rules are those of OverlappingActivityMerge.
    /// </summary>
    public class VehicleOverlappingActivityMerge : OverlappingActivityMerge
    {
    }
}
