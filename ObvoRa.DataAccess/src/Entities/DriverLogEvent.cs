/*
 * Lists four driver log event kinds, valued 0 to 3 in declaration order.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public enum DriverLogEvent
    {
        Activeness,
        Timesheet,
        BusinessTrip,
        Printout
    }
}
