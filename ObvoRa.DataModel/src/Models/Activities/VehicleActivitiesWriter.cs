using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.Activities
{
    /// <summary>
    /// Vehicle activities writer class.
    /// </summary>
    public class VehicleActivitiesWriter
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="VehicleActivitiesWriter"/> class.
        /// </summary>
        /// <param name="unitOfWorkFactory">The unit of work factory.</param>
        public VehicleActivitiesWriter(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Saves the activities changes.
        /// </summary>
        /// <param name="activities">The activities.</param>
        public void SaveActivitiesChanges(IList<VehicleSourceDriverActivity> activities)
        {
            // All activities are added within one unit of work and committed together.
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                foreach (var activity in activities)
                {
                    unitOfWork.VehicleActivities.Add(activity.ConvertToVehicleActivityEntity(null));
                }
                // Commit is reached only if every conversion succeeds. An empty list still
                // commits.
                unitOfWork.Commit();
            }
        }
    }
}
