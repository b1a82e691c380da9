/*
 * Stores foreign work declarations after converting them to entities, deletes all declarations of
 * a driver, and, for a given declaration type, returns each driver's declaration with the latest
 * DateTo, keyed by driver id.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using Driver = ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Storage for DriverForeignWorkDeclarations.
    /// </summary>
    public class ForeignWorkDeclarationStorage
    {
        private readonly IUnitOfWork _unitOfWork;
        
        public ForeignWorkDeclarationStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
        
        public void AddDeclaration(DriverForeignWorkDeclaration foreignWorkDeclaration)
        {
            _unitOfWork.ForeignWorkDeclarations.Add(foreignWorkDeclaration.ConvertToEntity());
        }

        public void AddDeclarations(List<DriverForeignWorkDeclaration> foreignWorkDeclaration)
        {
            var droplets = foreignWorkDeclaration.ConvertAll(x => x.ConvertToEntity());
            _unitOfWork.ForeignWorkDeclarations.Add(droplets);
        }

        public void DeleteAllForDriver(Driver.Driver driver)
        {
            // DriverId.Value throws InvalidOperationException when the driver has no id, so only
            // persisted drivers can be passed.
            var driverId = driver.DriverId.Value;
            _unitOfWork.ForeignWorkDeclarations.DeleteByExpression(x => x.DriverEntityId == driverId);
        }

        public Dictionary<int, DriverForeignWorkDeclaration> GetLastDeclarationForDrivers(DataAccess.Entities.ForeignWorkDeclarationType type)
        {
            // The enum values are compared as ints. Within each driver's group the declaration
            // with the greatest DateTo is taken. For example, if a driver has DateTo values d1 <
            // d2, the declaration with d2 is returned.
            var maxDeclarations = _unitOfWork.ForeignWorkDeclarations.GetAll()
                .Where(x => (int)x.DeclarationType == (int)type)
                .GroupBy(x => x.DriverEntityId)
                .Select(grp => grp.OrderByDescending(mr => mr.DateTo).FirstOrDefault()).ToList();

            // Drivers with no declaration of this type are absent from the dictionary. Each key
            // occurs once because the query grouped by driver.
            return maxDeclarations.ToDictionary(x => x.DriverEntityId, y => y.ConvertToBusinessObject());

        }

    }
}
