/*
 * Sets the related vehicle identification ID on activities or events by matching them on vehicle
 * registration number. One overload takes a ready map from registration-number text to ID. The
 * other builds its own map from the identifications of the given vehicles, using the two private
 * helpers, and falls back to 0 when nothing matches. In both, each item gets its own registration
 * number back, together with the ID found, through SetRelatedVehicleIdentification.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Extensions
{
    public static class RelatedVehicleIdentificationExtension
    {
        public static void ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(
            this IEnumerable<IRelatedVehicleIdentification> activities,
            Dictionary<string, int> vehicleRegistrationNumberToVehicleIdentificationId)
        {
            // If either input is null, the call ends with no item changed.
            if (activities == null || vehicleRegistrationNumberToVehicleIdentificationId == null)
            {
                return;
            }

            // Grouping by the registration text means the map is read once per distinct number.
            // The indexer throws KeyNotFoundException when a number has no entry.
            var groupedActivities = activities.GroupBy(i => i.VehicleRegistrationNumber.Value);

            foreach (var group in groupedActivities)
            {
                var vehicleIdentificationId = vehicleRegistrationNumberToVehicleIdentificationId[group.Key];
                foreach (var activity in group)
                {
                    activity.SetRelatedVehicleIdentification(activity.VehicleRegistrationNumber,
                        vehicleIdentificationId);
                }
            }
        }

        public static void ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(
            this IEnumerable<IRelatedVehicleIdentification> eventsToActualize,
            ICollection<Vehicle> vehiclesRelatedToEvents)
        {
            if (eventsToActualize == null)
            {
                return;
            }

            var allIdentifications = vehiclesRelatedToEvents.SelectMany(i => i.VehicleIdentifications).ToList();
            // With no identifications at all, the events are left as they are rather than reset to
            // 0.
            if (!allIdentifications.Any())
            {
                return;
            }

            // The entries added here repeat ones already in the list. The map below keeps the
            // first ID for each number, so they change no lookup.
            allIdentifications.AddRange(
                vehiclesRelatedToEvents.Where(x => x.VehicleIdentifications != null)
                    .SelectMany(x => x.VehicleIdentifications));

            var registrationNumberToIdentificationIdDictionary =
                CreateRegistrationNumberToIdentificationIdDictionary(allIdentifications);
            foreach (var eventToActualize in eventsToActualize)
            {
                var vehicleIdentificationId =
                    GetVehicleIdentificationIdBasedOnRegistrationNumber(eventToActualize.VehicleRegistrationNumber,
                        registrationNumberToIdentificationIdDictionary);
                eventToActualize.SetRelatedVehicleIdentification(eventToActualize.VehicleRegistrationNumber,
                    vehicleIdentificationId);
            }
        }

        /// <summary>
        /// Builds the lookup keyed by registration number. When a number appears more than once,
        /// the first identification in list order wins: A→5 followed by A→9 gives A→5. Key matching
        /// follows the equality of VehicleRegistrationNumber.
        /// </summary>
        private static Dictionary<VehicleRegistrationNumber, int> CreateRegistrationNumberToIdentificationIdDictionary(
            List<VehicleIdentification> allIdentifications)
        {
            var registrationNumberToIdentificationIdDictionary = new Dictionary<VehicleRegistrationNumber, int>();
            foreach (var identification in allIdentifications)
            {
                if (!registrationNumberToIdentificationIdDictionary.ContainsKey(identification.RegistrationNumber))
                {
                    registrationNumberToIdentificationIdDictionary[identification.RegistrationNumber] =
                        identification.VehicleIdentificationId;
                }
            }

            return registrationNumberToIdentificationIdDictionary;
        }

        private static int GetVehicleIdentificationIdBasedOnRegistrationNumber(
            VehicleRegistrationNumber vehicleRegistrationNumber,
            Dictionary<VehicleRegistrationNumber, int> registrationNumberToVehicleId)
        {
            // A missing registration number gives 0, the same value used when no identification
            // matches.
            if (vehicleRegistrationNumber == null)
            {
                return 0;
            }

            int vehicleIdentificationId;
            return registrationNumberToVehicleId.TryGetValue(vehicleRegistrationNumber, out vehicleIdentificationId)
                ? vehicleIdentificationId
                : 0;
        }
    }
}
