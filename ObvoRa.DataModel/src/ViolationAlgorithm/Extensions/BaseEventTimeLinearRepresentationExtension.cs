namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    using System.Collections.Generic;
    using System.Linq;

    using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
    using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;

    /// <summary>
    /// The base event time linear representation extension.
    /// </summary>
    public static class BaseEventTimeLinearRepresentationExtension
    {
        /// <summary>
        /// The to time linear representation.
        /// </summary>
        /// <param name="baseEvents">
        /// The base events.
        /// </param>
        /// <returns>
        /// The <see cref="BaseEventTimeLinearRepresentation"/>.
        /// </returns>
        public static BaseEventTimeLinearRepresentation ToTimeLinearRepresentation(this List<RestEvent> baseEvents)
        {
            // Events are added in order of start time, with ties broken by end time. The input
            // list itself is not reordered.
            var orderedEvents = baseEvents.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime);

            var linearRepresentation = new BaseEventTimeLinearRepresentation();

            foreach (var baseEvent in orderedEvents)
            {
                linearRepresentation.AddEvent(baseEvent);
            }

            return linearRepresentation;
        }
    }
}
