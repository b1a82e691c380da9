/*
 * Reads and writes the last import date for one vehicle, fixed at construction, through the unit
 * of work. Reading uses an untracked query and falls back to a constant date when the vehicle has
 * no record yet. Writing either adds a new record or changes the tracked one in place.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Storage
{
    public class VehicleImportInformationStorage
    {

        #region Properties

        private readonly IUnitOfWork _unitOfWork;
        private readonly Vehicle _vehicle;

        #endregion

        #region Constructor

        public VehicleImportInformationStorage(IUnitOfWork unitOfWork, Vehicle vehicle)
        {
            this._unitOfWork = unitOfWork;
            this._vehicle = vehicle;
        }

        #endregion

        #region Public Methods

        public DateTime GetLastImportDate()
        {
            VehicleImportInfomationEntity vehicleImportInfomation = this._unitOfWork.VehicleImportInformations.GetAll()
                .FirstOrDefault(x => x.VehicleEntityId == this._vehicle.VehicleId);

            if (vehicleImportInfomation == null)
            {
                // Fixed fallback returned when no import record exists for this vehicle.
                return new DateTime(1900, 1, 1);
            }
            return vehicleImportInfomation.LastImportDate;
        }

        /// <summary>
        /// This method never calls SaveChanges. The added or modified record persists only when the
        /// caller saves through the same unit of work.
        /// </summary>
        public void SetLastImportDate(DateTime importDate)
        {
            VehicleImportInfomationEntity vehicleImportInfomation = this._unitOfWork.VehicleImportInformations
                .FindWithTracking(x => x.VehicleEntityId == this._vehicle.VehicleId).FirstOrDefault();

            if (vehicleImportInfomation == null)
            {
                this._unitOfWork.VehicleImportInformations.Add(new VehicleImportInfomationEntity()
                {
                    LastImportDate = importDate,
                    VehicleEntityId = this._vehicle.VehicleId,
                });
                return;
            }

            // The entity is tracked, so this assignment is written on the next SaveChanges.
            vehicleImportInfomation.LastImportDate = importDate;
        }

        #endregion
    }

}
