/*
 * Loads card files by driver card numbers or by vehicle registration numbers, each Load returning
 * its own list type, and adds a card file under one of those keys.
 */
using ObvoRa.DataModel.Containers.CardReading;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface ICardFileStorage
    {
        /// <summary>
        /// A null list argument matches both Load overloads and needs a cast.
        /// </summary>
        List<DriverCardFile> Load(List<DriverCardNumber> driverCardNumbers);

        List<VehicleCardFile> Load(List<VehicleRegistrationNumber> vehicleRegistrationNumbers);

        void Add(CardFile cardFile, DriverCardNumber driverCardNumber);

        void Add(CardFile cardFile, VehicleRegistrationNumber vehicleRegistrationNumber);
    }
}
