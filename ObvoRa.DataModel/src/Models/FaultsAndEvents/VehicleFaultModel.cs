/*
 * Loads vehicle faults in a date range, selected either by vehicles or by drivers. Each overload
 * opens a read-only unit of work for the current thread from the factory, builds a
 * VehicleFaultStorage on it and returns that storage's list. The unit of work is disposed when the
 * method returns.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.FaultsAndEvents
{
    public class VehicleFaultModel : IVehicleFaultModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public VehicleFaultModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<VehicleFault> LoadFaults(List<Vehicle> vehicles, DateTime dateFrom, DateTime dateTo)
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(readOnly:true))
            {
                VehicleFaultStorage vesStorage = new VehicleFaultStorage(uow);
                return vesStorage.LoadFaults(vehicles, dateFrom, dateTo);
            }
        }

        /// <summary>
        /// Same steps as the vehicle overload, with drivers as the filter instead of vehicles.
        /// </summary>
        public List<VehicleFault> LoadFaults(List<Driver> drivers, DateTime dateFrom, DateTime dateTo)
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(readOnly: true))
            {
                VehicleFaultStorage vesStorage = new VehicleFaultStorage(uow);
                return vesStorage.LoadFaults(drivers, dateFrom, dateTo);
            }
        }
    }
}
