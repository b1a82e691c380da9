/*
 * Loads vehicle events in a date range, selected either by vehicles or by drivers. Each overload
 * opens a read-only unit of work for the current thread from the factory, builds a
 * VehicleEventStorage on it and returns that storage's list. The unit of work is disposed when the
 * method returns.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Storage;
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Models.FaultsAndEvents
{
    public class VehicleEventModel : IVehicleEventModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public VehicleEventModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<VehicleEvent> LoadEvents(List<Vehicle> vehicles, DateTime dateFrom, DateTime dateTo)
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(readOnly:true))
            {
                VehicleEventStorage vesStorage = new VehicleEventStorage(uow);
                return vesStorage.LoadEvents(vehicles, dateFrom, dateTo);
            }
        }

        /// <summary>
        /// Same steps as the vehicle overload, with drivers as the filter instead of vehicles.
        /// </summary>
        public List<VehicleEvent> LoadEvents(List<Driver> drivers, DateTime dateFrom, DateTime dateTo)
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(readOnly:true))
            {
                VehicleEventStorage vesStorage = new VehicleEventStorage(uow);
                return vesStorage.LoadEvents(drivers, dateFrom, dateTo);
            }
        }
    }
}
