/*
 * Loads and deletes vehicle odometer records, selected either by driver card or by vehicle
 * identification. Loads run in a SetNoTracking scope and eagerly include the DriverCard and
 * VehicleIdentification relations. They filter by card insertion and withdrawal dates or, when
 * midnight is set, by MidnightDate, then materialize the rows and convert each with
 * ConvertToBusinessObject. The driver overload only flattens drivers to card ids and delegates to
 * the card-id overload, while deletion works on a vehicle's identification ids with an optional
 * date cutoff.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;
using Vehicle = ObvoRa.DataModel.Containers.Vehicle.Vehicle;

namespace ObvoRa.DataModel.Storage
{
    public class VehicleOdometerValuesStorage : IVehicleOdometerValuesStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public VehicleOdometerValuesStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                // Fails at construction rather than on the first query.
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        public List<VehicleOdometerValue> LoadOdometerValues(List<Driver> drivers, DateTime dateFrom, DateTime dateTo, bool midnight = false)
        {
            // Each driver contributes all its card ids; drivers without cards add none, and an
            // empty list yields no records.
            List<int> driverCardIds = drivers.SelectMany(x => x.DriverCards, (v, z) => z.DriverCardId).ToList();
            return LoadOdometerValues(driverCardIds, dateFrom, dateTo, midnight);
        }

        public List<VehicleOdometerValue> LoadOdometerValues(List<int> driverCardIds, DateTime dateFrom, DateTime dateTo, bool midnight = false)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var query = _unitOfWork.VehicleOdometerValues.IncludeRelation(x => x.DriverCard)
                    .IncludeRelation(x => x.VehicleIdentification)
                    .GetAll();

                if (!midnight)
                {
                    // A record qualifies when its insertion date or its withdrawal date lies in
                    // the inclusive range. For a 1–31 January range, a card inserted 30 December
                    // and withdrawn 2 January matches through its withdrawal date. Results are
                    // ordered by insertion, then withdrawal.
                    query = query.Where(
                        x =>
                        (x.CardInsertionDate >= dateFrom && x.CardInsertionDate <= dateTo || x.CardWithdrawalDate >= dateFrom && x.CardWithdrawalDate <= dateTo) &&
                        driverCardIds.Contains(x.DriverCardEntityId.Value))
                        .OrderBy(x => x.CardInsertionDate)
                        .ThenBy(y=>y.CardWithdrawalDate);
                }
                else
                {
                    // Midnight mode ignores insertion and withdrawal dates and filters and orders
                    // by MidnightDate alone, inclusive at both ends.
                    query = query.Where(x => x.MidnightDate >= dateFrom && x.MidnightDate <= dateTo && driverCardIds.Contains(x.DriverCardEntityId.Value))
                        .OrderBy(x => x.MidnightDate);
                }

               // ToList executes the query before conversion, so ConvertToBusinessObject runs on
               // loaded entities.
               return query.ToList().Select(entity => entity.ConvertToBusinessObject()).ToList();
            }
        }

        public List<VehicleOdometerValue> LoadOdometerValues(List<Vehicle> vehicles, DateTime dateFrom, DateTime dateTo, bool midnight = false)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Ids of every identification of every given vehicle; the filters below match the
                // card overload but are keyed on VehicleIdentificationEntityId.
                var vehicleIdentificationsIds = vehicles.SelectMany(y => y.VehicleIdentifications, (v, z) => z.VehicleIdentificationId);

                var query = _unitOfWork.VehicleOdometerValues.IncludeRelation(x => x.DriverCard)
                    .IncludeRelation(x => x.VehicleIdentification)
                    .GetAll();

                if (!midnight)
                {
                    query = query.Where(
                        x =>
                        (x.CardInsertionDate >= dateFrom && x.CardInsertionDate <= dateTo || x.CardWithdrawalDate >= dateFrom && x.CardWithdrawalDate <= dateTo) &&
                        vehicleIdentificationsIds.Contains(x.VehicleIdentificationEntityId))
                        .OrderBy(x => x.CardInsertionDate)
                        .ThenBy(y => y.CardWithdrawalDate);
                }
                else
                {
                    query = query.Where(x => x.MidnightDate >= dateFrom && x.MidnightDate <= dateTo && vehicleIdentificationsIds.Contains(x.VehicleIdentificationEntityId))
                        .OrderBy(x => x.MidnightDate);
                }

                return query.ToList().Select(entity => entity.ConvertToBusinessObject()).ToList();
            }
        }

        public void DeleteOldVehicleOdometers(Vehicle vehicle, DateTime? timeLimit)
        {
            List<int> vehicleIdentificationIds =
                vehicle.VehicleIdentifications.Select(i => i.VehicleIdentificationId).ToList();
            // A vehicle with no identifications has nothing to match, so no delete is issued.
            if (!vehicleIdentificationIds.Any())
            {
                return;
            }
            
            if (!timeLimit.HasValue)
            {
                // Without a cutoff, every odometer record of the vehicle's identifications is
                // removed.
                _unitOfWork.VehicleOdometerValues.DeleteByExpression(x => vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
            }
            else
            {
                // With a cutoff, a record goes if either date is at or before it: with a 1 March
                // limit, one inserted 20 February and withdrawn 5 March is deleted because of its
                // insertion date.
                _unitOfWork.VehicleOdometerValues.DeleteByExpression(x => (x.CardWithdrawalDate <= timeLimit || x.CardInsertionDate <= timeLimit) && vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
            }

        }
    }
}
