/*
 * Provides the full vehicle list, loaded once on first access with active vehicles ordered first,
 * and lookups by registration number over that cached list.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.Vehicles
{
    public class VehiclesModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        private List<Vehicle> _loadedVehicles;

        public VehiclesModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public List<Vehicle> Vehicles
        {
            get
            {
                if (_loadedVehicles == null)
                {
                    _loadedVehicles = GetVehicles();
                }

                return _loadedVehicles;
            }
        }

        /// <summary>
        /// Reloads only a list that was already loaded; before the first access it does nothing,
        /// since the getter loads on demand.
        /// </summary>
        public void RefreshModel()
        {
            if (_loadedVehicles == null)
                return;
            _loadedVehicles = GetVehicles();
        }

        public Vehicle GetVehicleByRegistrationNumber(string registrationNumber)
        {
            // Matches the argument exactly against either the Value or the NotNormalizedValue of
            // any identification; vehicles with null VehicleIdentifications are skipped.
            return Vehicles.FirstOrDefault(x =>
                x.VehicleIdentifications?.Any(y => y.RegistrationNumber.Value == registrationNumber || y.RegistrationNumber.NotNormalizedValue == registrationNumber) == true);
        }

        public Vehicle GetVehicleByTrimmedRegistrationNumber(string trimmedRegistrationNumber)
        {
            // Stored numbers have their spaces removed and are lower-cased and trimmed before
            // comparison, so "AB 123" becomes "ab123". The argument itself is not changed, so it
            // must already be in that form to match.
            return Vehicles.FirstOrDefault(x =>
                x.VehicleIdentifications?.Any(y => (y.RegistrationNumber.Value != null && y.RegistrationNumber.Value.Replace(" ", "").ToLower().Trim() == trimmedRegistrationNumber)
                    || (y.RegistrationNumber.NotNormalizedValue != null && y.RegistrationNumber.NotNormalizedValue.Replace(" ", "").ToLower().Trim() == trimmedRegistrationNumber)) == true);
        }

        private List<Vehicle> GetVehicles()
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                Storage.VehicleStorage storage = new Storage.VehicleStorage(unitOfWork);
                // OrderByDescending on IsActive puts true first, and because LINQ ordering is
                // stable, the storage order holds within each group.
                return storage.LoadAll(false).OrderByDescending(x => x.IsActive).ToList();
            }
        }
    }
}
