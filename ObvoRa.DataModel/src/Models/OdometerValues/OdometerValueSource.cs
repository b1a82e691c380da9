namespace ObvoRa.DataModel.Models.OdometerValues
{
    /// <summary>
    /// Where an odometer value came from.
    /// </summary>
    public enum OdometerValueSource
    {
        /// <summary>
        /// Value is generated from card reading
        /// </summary>
        Card,
        /// <summary>
        /// Value is generated from tachograph chart
        /// </summary>
        TachographChart
    }
}
