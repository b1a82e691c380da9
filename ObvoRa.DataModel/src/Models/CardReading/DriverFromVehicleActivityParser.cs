/*
 * Builds one Driver per distinct driver card number found in a vehicle's card insertion/withdrawal
 * records, taking the name, surname, expiry date and issuing nation from the first record that
 * carries that card number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Containers.DriverActivity;
using Driver = ObvoRa.DataModel.Containers.Driver.Driver;

namespace ObvoRa.DataModel.Models.CardReading
{
    public static class DriverFromVehicleActivityParser
    {

        /// <summary>
        /// Returns a new list on each call, so callers may change it freely; an input without
        /// insertion records yields an empty list rather than null.
        /// </summary>
        public static IEnumerable<Driver> GetActivityRelatedDrivers(this VehicleLarge vehicle)
        {
            List<Driver> drivers = new List<Driver>();
            if (vehicle.DriverCardInsertionWithdrawal == null) return drivers;
            foreach (DriverCardInsertionWithdrawal driverCardIw in vehicle.DriverCardInsertionWithdrawal)
            {
                // Records without a card number value are ignored, and a number already matched by
                // an earlier driver (compared with EqualsId) is skipped; for example, three
                // records for cards A, B and A produce two drivers.
                if (driverCardIw.CardNumber == null || String.IsNullOrEmpty(driverCardIw.CardNumber.Value) || drivers.Any((i) => (i.CardNumber.EqualsId(driverCardIw.CardNumber)))) continue; //skip exists
                // Each created driver holds exactly one card, built only from the fields of this
                // record.
                var driver = new Driver()
                {
                    DriverCards = new System.Collections.ObjectModel.ObservableCollection<DriverCardDetails>()
                    {
                        new DriverCardDetails()
                        {
                            CardNumber = driverCardIw.CardNumber,
                            CardValidTo = driverCardIw.CardExpiryDate,
                            CardIssuingNationCode = driverCardIw.CardIssuingNationCode
                        }
                    },
                    Name = driverCardIw.CardHolderFirstNames,
                    Surname = driverCardIw.CardHolderSurneme
                };
                drivers.Add(driver);
            }
            return drivers;
        }
    }
}
