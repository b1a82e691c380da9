namespace ObvoRa.DataAccess.Entities.Administration
{
    /// <summary>
    /// Values are explicit, so reordering the members keeps their numbers.
    /// </summary>
    public enum DriverLogEvent
    {
        /// <summary>
        /// Activeness
        /// </summary>
        Activeness = 0,
        /// <summary>
        /// Timesheet
        /// </summary>
        Timesheet = 1,
        /// <summary>
        /// Explicit value; keep 2 for this event.
        /// </summary>
        BusinessTrip = 2,
        Printout = 3
    }
}
