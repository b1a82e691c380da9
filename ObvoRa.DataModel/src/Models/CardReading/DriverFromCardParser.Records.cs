using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Converters.CardReading;
using ObvoRa.TALBEZOFileReader;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;

namespace ObvoRa.DataModel.Models.CardReading
{
    /// <summary>
    /// The vehicles, activities, places and out of scope periods of a driver card (first generation
    /// files; the second generation places only add GNSS positions).
    /// </summary>
    public partial class DriverFromCardParser
    {
        private List<VehiclesUsed> GetVehicleUsed(DriverCard driverCard)
        {
            var vehiclesUsed = (Vehicles_Used)driverCard[typeof(Vehicles_Used)];
            return vehiclesUsed == null ? new List<VehiclesUsed>() : vehiclesUsed.fileStructure.cardVehicleRecords.ToVehiclesUsed();
        }

        /// <summary>
        /// Null without activity data. An activity done with the card in a vehicle gets the vehicle
        /// used at its start; manual entries (card not inserted) get none.
        /// </summary>
        private List<RelatedDriverActivity> GetDriverActivities(List<DriverActivityChangeInfo> activityChangeInfos, List<VehiclesUsed> vehiclesUsed, DriverCard driverCard)
        {
            if (activityChangeInfos == null)
            {
                return null;
            }
            var identification = (Identification)driverCard[typeof(Identification)];
            var specificConditions = (Specific_Conditions)driverCard[typeof(Specific_Conditions)];
            var activities = activityChangeInfos.ToDriverActivity(specificConditions?.fileStructure, identification.fileStructure.cardValidityBegin.RawDate);
            foreach (var activity in activities.Where(a => !a.ManualEntry))
            {
                var vehicle = vehiclesUsed.LastOrDefault(v => v.StartTime <= activity.StartTime && activity.StartTime < v.EndTime);
                if (vehicle != null)
                {
                    activity.SetRelatedVehicleIdentification(vehicle.VehicleRegistrationNumber, 0);
                }
            }
            return activities;
        }

        private List<DriverPlace> GetStartEndPlaces(DriverCard driverCard)
        {
            var places = (Places)driverCard[typeof(Places)];
            var driverPlaces = places == null ? new List<DriverPlace>() : places.fileStructure.placeRecords.ToPlace();
            FillStartEndPlaceWithGnssData(driverCard, driverPlaces);
            return driverPlaces;
        }

        private List<RelatedOutOfScope> GetOutOfScope(DriverCard driverCard)
        {
            var specificConditions = (Specific_Conditions)driverCard[typeof(Specific_Conditions)];
            return specificConditions == null ? new List<RelatedOutOfScope>() : specificConditions.fileStructure.ToOutOfScope();
        }
    }
}
