/*
 * Pairs a list of Violation objects with a list of DriverBaseEvent items. The parameterless
 * constructor starts both as empty lists, and the other constructor stores the given references as
 * passed, nulls included.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class ViolationsEvents
    {
        public IList<Violation> Violations { get; set; }
        public IList<DriverBaseEvent> Events { get; set; }

        public ViolationsEvents(IList<Violation> violations, IList<DriverBaseEvent> events)
        {
            Violations = violations;
            Events = events;
        }

        public ViolationsEvents()
        {
            Violations = new List<Violation>();
            Events=new List<DriverBaseEvent>();
        }
    }
}
