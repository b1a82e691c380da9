/*
 * Turns stored per-driver day details into digital tachograph chart rows, one row per vehicle for
 * each driver day. GetData asks the day-details retriever for all given drivers over the date
 * range. For each driver it builds a day model through the model creator, refreshes it and indexes
 * its days by local date. Each vehicle detail then becomes one record, whose day type comes from
 * the recorded times unless the indexed day holds a stored type.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Models.Drivers;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.TachographChartImport
{
  public class DigitalTachographDataProvider
  {
    private readonly IModelCreator _modelCreator;
    private readonly IUnitOfWorkFactory _unitOfWorkFactory;
    /// <summary>
    /// Built in the constructor from the same factory, creator and loader; it is the only source of
    /// day details here.
    /// </summary>
    private readonly DataModel.Models.Activities.DriverDayDetailsRetriever _driverDayDetailsRetriever;

    public DigitalTachographDataProvider(
        IUnitOfWorkFactory unitOfWorkFactory,
        IModelCreator modelCreator,
        IActivitiesLoader activitiesLoader)
    {
      _unitOfWorkFactory = unitOfWorkFactory;
      _modelCreator = modelCreator;
      _driverDayDetailsRetriever = new DataModel.Models.Activities.DriverDayDetailsRetriever(unitOfWorkFactory, modelCreator, activitiesLoader);
    }

    /// <summary>
    /// Builds one chart record per driver, day and vehicle; a null or empty driver list gives an
    /// empty list.
    /// </summary>
    public List<TachographChartDetailsModel> GetData(DateTime startDate, DateTime endDate, List<Driver> drivers)
    {
      var result = new List<TachographChartDetailsModel>();
      if (drivers == null || drivers.Count == 0)
      {
        // Returning early means the retriever is never called for an empty selection.
        return result;
      }

      var driverDayDetailModels = _driverDayDetailsRetriever.GetDayDetails(startDate, endDate, drivers);
      foreach (var driverDayDetailModel in driverDayDetailModels)
      {
        var driverDays = _modelCreator.Create<DriverDaysModel, Driver>(driverDayDetailModel.Driver);
        var tmpDays = new Dictionary<DateTime, DriverDay>();
        // Without a day model, only the recorded times decide the day type.
        if (driverDays != null)
        {
          // Days are read only after RefreshModel has run on the model.
          driverDays.RefreshModel();
          // ToDictionary throws if two days share a DayLocalDate, and lookups below match only on
          // an exact date-and-time key.
          tmpDays = driverDays.Days.ToDictionary(x => x.DayLocalDate);
        }
        foreach (var driverDayDetail in driverDayDetailModel.DayDetails)
        {
          foreach (var vehicleDayDetail in driverDayDetail.VehiclesDetails)
          {
            // A day is Ok only when all four times are set and add up to more than one minute; a
            // stored day type other than NotSet overrides this.
            var dayType = (vehicleDayDetail.WorkTime != TimeSpan.MinValue && vehicleDayDetail.OtherWorkTime != TimeSpan.MinValue && vehicleDayDetail.DrivingTime != TimeSpan.MinValue && vehicleDayDetail.AvailabilityTime != TimeSpan.MinValue
                && (vehicleDayDetail.WorkTime + vehicleDayDetail.OtherWorkTime + vehicleDayDetail.DrivingTime + vehicleDayDetail.AvailabilityTime).TotalMinutes > 1) ? DriverDayType.Ok : DriverDayType.Error;
            // The lookup uses the driver-day date, not the vehicle's. For example, work 30 minutes
            // plus driving 45 minutes gives 75 minutes and Ok, but a stored type other than None
            // replaces it.
            if (tmpDays.ContainsKey(driverDayDetail.DayDate) && tmpDays[driverDayDetail.DayDate].DayType != DriverDayType.None)
            {
              dayType = tmpDays[driverDayDetail.DayDate].DayType;
            }
            // TimeSpan.MinValue marks an unset start or end time and gives null. Otherwise the
            // time is added to the day date and converted to universal time.
            var countryChange = new TachographChartDetailsModel()
            {
                ChartDate = vehicleDayDetail.DayDate,
                DayStartDate = vehicleDayDetail.StartTime != TimeSpan.MinValue ? (vehicleDayDetail.DayDate + vehicleDayDetail.StartTime).ConvertToUniversalTime() : new DateTime?(),
                DayEndDate = vehicleDayDetail.EndTime != TimeSpan.MinValue ? (vehicleDayDetail.DayDate + vehicleDayDetail.EndTime).ConvertToUniversalTime() : new DateTime?(),
                Driver = driverDayDetailModel.Driver,
                NoonShift = TimeSpan.Zero,
                Vehicle = vehicleDayDetail.VehicleRegistrationNumber,
                VehicleOdometerBegin = vehicleDayDetail.OdometerBegin,
                VehicleOdometerEnd = vehicleDayDetail.OdometerEnd,
                TachographStatus = TachographStatus.NotSet,
                TachographType = TachographType.Digital,
                DayType = dayType,
                CreatedDate = vehicleDayDetail.CreatedDate,
                ModifiedDate =  vehicleDayDetail.ModifiedDate,
           };

            result.Add(countryChange);
          }
        }
      }
      

      // Records follow the retriever's driver order, then day order, then vehicle order.
      return result;
    }
  }
}
