namespace ObvoRa.DataModel.Models.OdometerValues
{
    /// <summary>
    /// Kind of odometer reading recorded.
    /// </summary>
    public enum OdometerValueType
    {
        VehicleUsed,
        Place,
        VehicleOdometer,
        /// <summary>
        /// Reading taken at midnight.
        /// </summary>
        Midnight,
        /// <summary>
        /// Reading at a driver card replacement.
        /// </summary>
        CardReplacement
    }
}
