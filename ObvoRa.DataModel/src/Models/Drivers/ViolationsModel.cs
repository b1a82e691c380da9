/*
 * Wraps one driver for refresh and identity. Refreshing reruns the violation update for that
 * driver on a connection opened for the current thread and disposed afterwards.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Models.Drivers {
	public class ViolationsModel : IRefreshableWithId, IRefreshable, IIdentifiable<ViolationsModel, Driver> {
		private readonly IUnitOfWorkFactory _unitOfWorkFactory;
		private readonly IViolationUpdater _violationUpdater;

		public ViolationsModel(IUnitOfWorkFactory unitOfWorkFactory, IViolationUpdater violationUpdater,
			IMergedActivitiesSaver mergedActivitiesSaver, Driver driver) {
			_unitOfWorkFactory = unitOfWorkFactory;
			_violationUpdater = violationUpdater;

			Driver = driver;
		}

		public Driver Driver { get; private set; }

		public void RefreshModel() {
			using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true)) {
				_violationUpdater.Update(Driver, false, true, connection);
			}
		}

		public int GetModelId() {
			return GetId().DriverId.Value;
		}

		/// <summary>
		/// Identity is the driver: two models compare equal when their drivers' EqualsId says so,
		/// and the model id is that driver's DriverId value.
		/// </summary>
		public bool EqualsId(ViolationsModel other) {
			return other.GetId().EqualsId(GetId());
		}

		public Driver GetId() {
			return Driver;
		}
	}
}
