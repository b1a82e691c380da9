/*
 * Copies every Trace field one-to-one to and from TraceEntity, with Id mapped to TraceEntityId, so
 * a round trip returns the same values.
 */
using ObvoRa.DataModel.Models.Trimble;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    ///     TraceModel extensions class for database entities and TraceModel models.
    /// </summary>
    public static class TraceExtension
    {
        /// <summary>
        ///     Converts TraceModel model to database entity.
        /// </summary>
        /// <param name="trace">TraceModel model.</param>
        /// <returns>Database entity.</returns>
        public static TraceEntity ConvertToEntity(this Trace trace)
        {
            // The HeadingSpecified, MileageSpecified and SpeedSpecified flags are copied alongside
            // their values, so whether an optional reading was set survives storage; a field added
            // to either type must be added to both methods or it is lost on that leg.
            return new TraceEntity
            {
                TraceEntityId = trace.Id,
                Heading = trace.Heading,
                HeadingSpecified = trace.HeadingSpecified,
                Latitude = trace.Latitude,
                Longitude = trace.Longitude,
                Mileage = trace.Mileage,
                MileageSpecified = trace.MileageSpecified,
                Source = trace.Source,
                Speed = trace.Speed,
                SpeedSpecified = trace.SpeedSpecified,
                Time = trace.Time,
                Type = trace.Type
            };
        }

        /// <summary>
        ///     Converts database entity to model.
        /// </summary>
        /// <param name="entity">Database entity.</param>
        /// <returns>TraceModel model.</returns>
        public static Trace ConvertToBusinessObject(this TraceEntity entity)
        {
            // Mirror of ConvertToEntity: the two assignment lists must stay in step for entity to
            // model to entity to be lossless.
            return new Trace
            {
                Id = entity.TraceEntityId,
                Heading = entity.Heading,
                HeadingSpecified = entity.HeadingSpecified,
                Latitude = entity.Latitude,
                Longitude = entity.Longitude,
                Mileage = entity.Mileage,
                MileageSpecified = entity.MileageSpecified,
                Source = entity.Source,
                Speed = entity.Speed,
                SpeedSpecified = entity.SpeedSpecified,
                Time = entity.Time,
                Type = entity.Type
            };
        }
    }
}
