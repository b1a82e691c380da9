/*
 * Activity kinds the timesheet configuration maps from: rest, availability, crew availability,
 * work.
 */
namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public enum ActivityToMapType
    {
        Rest,
        Availability,
        AvailabilityInCrew,
        Work
    }
}
