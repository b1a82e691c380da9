/*
 * Builds the alert models the program checks: one user model, eight driver models and four vehicle
 * models, each newly built from the same unit-of-work factory and model creator. GetAllModels
 * joins them into one list in that order: user, then driver, then vehicle. The optional driver
 * list goes only to the user model and the two driver card models. The other driver models and all
 * vehicle models are built without it.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class AlertModelFactory : IAlertModelFactory
    {
        public List<IPendingAlertModel> GetAllModels(IUnitOfWorkFactory unitOfWorkFactory,
            IModelCreator modelCreator, List<Driver> drivers = null, bool loadVehicle = true)
        {
            var userModelList = GetUserAlertModels(unitOfWorkFactory, modelCreator, drivers);
            var driverModelList = GetDriverModels(unitOfWorkFactory, modelCreator, drivers);

            var allModels = new List<IPendingAlertModel>();
            allModels.AddRange(userModelList);
            // Cast lets the list of driver models be added to a list of the wider
            // IPendingAlertModel element type.
            allModels.AddRange(driverModelList.Cast<IPendingAlertModel>());
            if (loadVehicle)
            {
                // Vehicle models are added when no driver list is given or when it holds at least
                // one driver. For example, null or three drivers both add the four vehicle models,
                // while an empty list adds none.
                if (drivers == null || (drivers != null && drivers.Count > 0))
                {
                    var vehiculeModelList = GetVehicleModels(unitOfWorkFactory, modelCreator);
                    allModels.AddRange(vehiculeModelList.Cast<IPendingAlertModel>());
                }
            }
            return allModels;
        }

        public List<IPendingAlertModel> GetUserAlertModels(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, List<Driver> drivers = null)
        {
            return new List<IPendingAlertModel>
            {
                new UserAlertModel(unitOfWorkFactory, modelCreator, drivers)
            };
        }

        /// <summary>
        /// Only the card expiry and card reading models receive the driver list. The six
        /// declaration and licence models always work without it.
        /// </summary>
        public List<IDriverAlertModel> GetDriverModels(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator, List<Driver> drivers = null)
        {
            return new List<IDriverAlertModel>
            {
                new DriverCardExpireAlertModel(unitOfWorkFactory, modelCreator, drivers),
                new DriverCardReadingAlertModel(unitOfWorkFactory, modelCreator, drivers),
                new DriverFranceDeclarationAlertModel(unitOfWorkFactory, modelCreator),
                new DriverGermanyDeclarationAlertModel(unitOfWorkFactory, modelCreator),
                new DriverAustriaDeclarationAlertModel(unitOfWorkFactory, modelCreator),
                new DrivingLicenceValidToAlertModel(unitOfWorkFactory, modelCreator),
                new DriverHollandDeclarationAlertModel(unitOfWorkFactory, modelCreator),
                new DriverImiDeclarationAlertModel(unitOfWorkFactory, modelCreator)
            };
        }

        /// <summary>
        /// Takes no driver list, so these vehicle models are built the same way on every call.
        /// </summary>
        public List<IVehicleAlertModel> GetVehicleModels(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            return new List<IVehicleAlertModel>
            {
                new VehicleCardReadingAlertModel(unitOfWorkFactory, modelCreator),
                new VehicleCalibrationAlertModel(unitOfWorkFactory, modelCreator),
                new VehicleCheckupDateAlertModel(unitOfWorkFactory, modelCreator),
                new VehicleInsuranceValidityDateAlertModel(unitOfWorkFactory, modelCreator)
            };
        }
    }
}
