/*
 * Persists the activities read from a tachograph chart, then refreshes the driver's violations
 * within a unit of work for the current thread. Within SaveNewActivities the chart record is
 * stored first, and its id is stamped onto every processed activity and vehicle-used entry before
 * those are added. Then the scanned chart with the same file name is removed and out-of-date
 * timesheet parts are updated. Afterwards the outer method stores the in-memory changes, runs the
 * violation update for the chart's driver with that unit of work, and commits.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.LoadedObjects;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Models.Activities
{
	public class ActivitiesFromTachographChartSaver : IActivitiesFromTachographChartSaver
	{
		private readonly IModelCreator _modelCreator;
		private readonly IUnitOfWorkFactory _unitOfWorkFactory;
		private readonly ILoggedUserService _loggedUser;
		private readonly IViolationUpdater violationUpdater;

		public ActivitiesFromTachographChartSaver(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory,
			ILoggedUserService loggedUser, IViolationUpdater violationUpdater)
		{
			_modelCreator = modelCreator;
			_unitOfWorkFactory = unitOfWorkFactory;
			_loggedUser = loggedUser;
			this.violationUpdater = violationUpdater;
		}

		public void SaveActivitiesFromTachographChart(LoadedTachoChartInfo loadedTachographChart)
		{
			// A chart with no processed activities writes nothing, and no violation update runs.
			if (loadedTachographChart.ProcessedActivities == null)
				return;
			using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
			{
				SaveNewActivities(loadedTachographChart);
				((IManagedUnitOfWork)unitOfWork).StoreInMemoryChanges();
				violationUpdater.Update(loadedTachographChart.Driver, true, true, unitOfWork);
				((IManagedUnitOfWork)unitOfWork).Commit();
			}
		}

		private void SaveNewActivities(LoadedTachoChartInfo chartInfo)
		{
			using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
			{
				var countriesDictionary = new CountriesDictionary(_unitOfWorkFactory);
				var chartStorage = new DriverTachographChartStorage(unitOfWork, _modelCreator, countriesDictionary);
				// The id must exist before the loops below, because each activity and vehicle-used
				// entry refers to this chart through it.
				long chartId = chartStorage.SaveNewTachographChart(chartInfo);
				foreach (var activity in chartInfo.ProcessedActivities)
					activity.DriverTachographChartId = chartId;
				var activityStorage = new TachographChartActivityStorage(unitOfWork, chartInfo.Driver);
				activityStorage.AddRange(chartInfo.ProcessedActivities);
				foreach (var vehicleUsed in chartInfo.ProcessedVehiclesUsed)
					vehicleUsed.DriverTachographChartId = chartId;
				var vehicleStorage = new VehiclesUsedStorage(unitOfWork);
				// The chart's driver is passed as a one-element list.
				vehicleStorage.AddNewVehiclesUsed(chartInfo.ProcessedVehiclesUsed, new List<Driver> { chartInfo.Driver });
				var scannedChartsStorage = new ScannedTachographChartsStorage(unitOfWork, _modelCreator, _loggedUser);
				// The scanned chart is looked up by the loaded chart's file name. The call is a
				// try-delete, and false is passed as its second argument.
				scannedChartsStorage.TryDeleteScannedCharts(chartInfo.FileName, false);
				var timesheetStorage = new TimesheetStorage(unitOfWork, _unitOfWorkFactory, _modelCreator, chartInfo.Driver);
				timesheetStorage.UpdateOutOfDateParts();
			}
		}
	}
}
