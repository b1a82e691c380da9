/*
 * Reads, adds and deletes vehicle-use records through the VehiclesUsed repository of an injected
 * unit of work, converting stored entities to business objects with ConvertToBusinessObject and
 * back with ConvertToEntity. Reads select records either by the identification ids of given
 * vehicles or by the card ids of given drivers, and each read runs inside a SetNoTracking scope
 * that is disposed when the method returns. Deletes take one driver or one vehicle and an optional
 * upper bound on EndTime.
 */
namespace ObvoRa.DataModel.Storage
{
    using ObvoRa.DataModel.Containers;
    using ObvoRa.DataModel.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DataModel.Containers.Driver;
    using DataModel.Containers.Vehicle;
    using DataAccess;
    using ObvoRa.DataModel.Containers.DriverActivity;

    public class VehiclesUsedStorage
    {
        /// <summary>
        /// Shared by every method; all queries and writes go through its VehiclesUsed repository.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public VehiclesUsedStorage(IUnitOfWork unitOfWork)
        {
            // Fails at construction so a missing unit of work is not first noticed on a later
            // query.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            this._unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Pobranie z bazy danych wszystkich pojazdów użytych pomiędzy daną datą.
        /// </summary>
        public List<VehiclesUsed> LoadVehiclesUsed(List<Vehicle> vehicles, DateTime dateFrom, DateTime dateTo)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Flattens the identifications of every vehicle into one id sequence; an empty
                // vehicle list yields no ids and so an empty result.
                var vehicleIdentificationsIds = vehicles.SelectMany(y => y.VehicleIdentifications, (v, z) => z.VehicleIdentificationId);
                // StartTime must fall in the half-open range from dateFrom up to but excluding
                // dateTo, while EndTime is not checked, so a use may run past dateTo. With
                // dateFrom 1 Mar 00:00 and dateTo 2 Mar 00:00, a use starting 1 Mar 23:59 is
                // included but one starting 2 Mar 00:00 is not. Results are ordered by start, then
                // by end.
                var listVehicleUsed =
                        this._unitOfWork.VehiclesUsed.IncludeRelation(x => x.DriverCard)
                                        .IncludeRelation(x => x.VehicleIdentification)
                                        .GetAll().Where(x => x.StartTime >= dateFrom && x.StartTime < dateTo && vehicleIdentificationsIds.Contains(x.VehicleIdentification.VehicleIdentificationEntityId)).OrderBy(x => x.StartTime)
                                                    .ThenBy(y => y.EndTime).ToList();

                if (listVehicleUsed.Count == 0)
                {
                    return new List<VehiclesUsed>();
                }

                return listVehicleUsed.Select(x => x.ConvertToBusinessObject()).ToList();
            }
            
        }

        /// <summary>
        /// Dodanie od bazy danych informacji o użyciu pojazdów
        /// </summary>
        public void AddNewVehiclesUsed(List<VehiclesUsed> newVehiclesUsed, List<DataModel.Containers.Driver.Driver> driversOnVehicles)
        {
            // A null or empty list does nothing. Driver ids are filled in from the card numbers
            // before conversion so the stored entities carry them.
            if (newVehiclesUsed != null && newVehiclesUsed.Any())
            {
                newVehiclesUsed.ActualizeDriverIdBasedOnDriverCardNumber(driversOnVehicles);
                this._unitOfWork.VehiclesUsed.Add(newVehiclesUsed.ConvertToEntity());
            }            
        }

        /// <summary>
        /// Usunięcie z bazy danych informacji o użyciu pojazdów
        /// </summary>
        public void DeleteOldVehiclesUsed(DataModel.Containers.Driver.Driver driver, DateTime? timeLimit)
        {
            // A driver without cards returns early and nothing is deleted.
            var cardIds = driver.DriverCards.Select(i => i.DriverCardId).ToList();

            if (!cardIds.Any())
            {
                return;
            }

            // Without a limit every record of the driver's cards is deleted; with one, only
            // records whose EndTime is at or before it, so uses ending later are kept.
            if (!timeLimit.HasValue)
            {
                this._unitOfWork.VehiclesUsed.DeleteByExpression(x => cardIds.Any(y => y == x.DriverCardEntityId));
            }
            else
            {
                this._unitOfWork.VehiclesUsed.DeleteByExpression(x => x.EndTime <= timeLimit && cardIds.Any(y => y == x.DriverCardEntityId));
            }
        }

        /// <summary>
        /// Usunięcie z bazy danych informacji o użyciu pojazdu
        /// </summary>
        public void DeleteOldVehiclesUsed(Vehicle vehicle, DateTime? timeLimit)
        {
            // Same rules as the driver overload, keyed on the vehicle's identification ids instead
            // of card ids.
            var vehicleIdentificationIds = vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId).ToList();

            if (!vehicleIdentificationIds.Any())
            {
                return;
            }

            if (!timeLimit.HasValue)
            {
                this._unitOfWork.VehiclesUsed.DeleteByExpression(x => vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
            }
            else
            {
                this._unitOfWork.VehiclesUsed.DeleteByExpression(x => x.EndTime <= timeLimit && vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
            }
        }

        /// <summary>
        /// Pobranie z bazy danych wszystkich pojazdów użytych pomiędzy daną datą.
        /// </summary>
        public List<VehiclesUsed> LoadVehiclesUsed(List<DataModel.Containers.Driver.Driver> drivers, DateTime dateFrom, DateTime dateTo)
        {
            // Collects the card ids of all drivers and hands them to the id-based overload, which
            // owns the date handling.
            var driverCardIds = drivers.SelectMany(x => x.DriverCards, (v, z) => z.DriverCardId).ToList();

            return LoadVehiclesUsed(driverCardIds, dateFrom, dateTo);
        }

        /// <summary>
        /// Pobranie z bazy danych wszystkich pojazdów użytych pomiędzy daną datą.
        /// </summary>
        public List<VehiclesUsed> LoadVehiclesUsed(List<int> driverCardIds, DateTime dateFrom, DateTime dateTo)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Extends dateTo by one day so its whole day is included: dateTo 5 Mar 00:00
                // admits starts up to just before 6 Mar 00:00. DateTime.MaxValue is left unchanged
                // because AddDays on it would throw ArgumentOutOfRangeException.
                dateTo = dateTo < DateTime.MaxValue ? dateTo.AddDays(1) : dateTo;

                var listVehicleUsed =
                        this._unitOfWork.VehiclesUsed.IncludeRelation(x => x.DriverCard)
                                        .IncludeRelation(x => x.VehicleIdentification)
                                        .GetAll().Where(x => x.StartTime >= dateFrom && x.StartTime < dateTo && driverCardIds.Contains(x.DriverCardEntityId)).OrderBy(x => x.StartTime)
                                        .ThenBy(y => y.EndTime)
                                        .ToList();

                if (listVehicleUsed.Count == 0)
                {
                    return new List<VehiclesUsed>();
                }

                return listVehicleUsed.Select(x => x.ConvertToBusinessObject()).ToList();
            }

        }

        /// <summary>
        /// Returns the single latest use that ended at or before date, taking the largest StartTime
        /// and breaking ties by the largest EndTime; returns null when no such use exists.
        /// </summary>
        public VehiclesUsed GetPreviousVehiclesUsedForDate(Vehicle vehicle, DateTime date)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var vehicleIdentificationsIds = vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId);
                var listVehicleUsed =
                    this._unitOfWork.VehiclesUsed.IncludeRelation(x => x.DriverCard)
                                    .IncludeRelation(x => x.VehicleIdentification)
                                    .GetAll().Where(x => x.EndTime <= date && vehicleIdentificationsIds.Contains(x.VehicleIdentification.VehicleIdentificationEntityId)).OrderByDescending(x => x.StartTime)
                        .ThenByDescending(y => y.EndTime)
                        .FirstOrDefault();

                return listVehicleUsed?.ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Pobranie listy użyć pojazdu, które obowiązywały w danym dniu.
        /// </summary>
        public List<VehiclesUsed> GetVehiclesUsedForDate(Vehicle vehicle, DateTime dateInUtc)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var vehicleIdentificationsIds = vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId);

                // Matches uses whose interval contains dateInUtc with both ends inclusive: a use
                // from 08:00 to 10:00 matches at 08:00, 09:00 and 10:00. Unlike the other reads,
                // the result is not sorted.
                var listVehicleUsed =
                    this._unitOfWork.VehiclesUsed.IncludeRelation(x => x.DriverCard)
                        .IncludeRelation(x => x.VehicleIdentification)
                        .GetAll().Where(x => x.EndTime >= dateInUtc && x.StartTime <= dateInUtc
                                             && vehicleIdentificationsIds.Contains(
                                                 x.VehicleIdentification.VehicleIdentificationEntityId)).ToList();

                if (!listVehicleUsed.Any())
                {
                    return new List<VehiclesUsed>();
                }

                return listVehicleUsed.ConvertAll(x => x.ConvertToBusinessObject());
            }
        }
    }
}
