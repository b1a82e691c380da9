/*
 * Reads timesheet data for a set of drivers from the unit of work's repositories and returns it
 * per driver, wrapped in DriverWithResult. Each query method collects the drivers' ids, filters
 * timesheet parts or their amount components by those ids and by month or year, and builds one
 * result per matching row. Most methods run inside a SetNoTracking scope, project into anonymous
 * types, materialise with ToList and then convert entities to models in memory.
 * GetLastCalculationDate is the exception: it groups in the query and opens no SetNoTracking
 * scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Storage
{
    public class TimesheetGroupStorage
    {
        /// <summary>
        /// Shared by every query method; the constructor guarantees it is never null.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        public TimesheetGroupStorage(IUnitOfWork unitOfWork)
        {
            // A null unit of work is rejected here with a plain Exception, so later methods use
            // the field without checks.
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        public List<DriverWithResult<DateTime>> GetCalculatedTimesheetDates(List<Driver> drivers, int year)
        {
            // For year Y the range is Y-01-01 to Y-12-01 inclusive; because parts are keyed by
            // MonthFirstDay, this bound takes in all twelve months, December included.
            return GetCalculatedTimesheetDates(drivers, new DateTime(year, 1, 1), new DateTime(year, 12, 1));
        }

        public List<DriverWithResult<DateTime>> GetCalculatedTimesheetDates(List<Driver> drivers, DateTime periodFirstDate, DateTime periodLastDate)
        {
            var driverIds = drivers.Select(x => x.DriverId.Value).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                var query = _unitOfWork.TimesheetPartRepository.IncludeRelation(x=>x.TimesheetEntity).GetAll();

                // Only prepared parts count, and each matching part yields its own entry, so a
                // driver prepared for three months gets three dates and a driver with none is
                // absent from the list.
                return query
                    .Where(
                        x =>
                            driverIds.Contains(x.TimesheetEntity.DriverEntityId) && x.IsPrepared &&
                            x.MonthFirstDay >= periodFirstDate && x.MonthFirstDay <= periodLastDate)
                    .Select(x => new DriverWithResult<DateTime>
                    {
                        DriverId = x.TimesheetEntity.DriverEntityId,
                        Result = x.MonthFirstDay
                    }).ToList();
            }
        }

        public List<DriverWithResult<TimesheetAmountComponentBase>> GetBonusAndRewardsForDrivers(List<Driver> drivers, DateTime month)
        {
            // Normalising to the month's first day lets any day of the month match the stored
            // MonthFirstDay by equality.
            var monthFirstDay = month.ToMonthFirstDay();
            var driverIds = drivers.Select(x => x.DriverId.Value).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                var query = _unitOfWork.TimesheetAmountsComponentRepository.IncludeRelation(x => x.Rates).GetAll();

                // Only Bonus, Reward and AdditionForLeaveComponent rows pass the filter, matching
                // the three cases CreateAmountComponent handles. The first ToList ends the
                // database query, so CreateAmountComponent, a private method, runs in memory on
                // the projected entities. ResultDate is the amounts entity's PeriodStartDate, not
                // the part's month.
                return query
                    .Where(
                        x =>
                            driverIds.Contains(x.TimesheetAmountsEntity.TimesheetPartEntity.TimesheetEntity.DriverEntityId) &&
                            x.TimesheetAmountsEntity.TimesheetPartEntity.MonthFirstDay == monthFirstDay && 
                            (x.AmountComponentType == TimesheetAmountComponentType.Bonus || x.AmountComponentType == TimesheetAmountComponentType.Reward || x.AmountComponentType == TimesheetAmountComponentType.AdditionForLeaveComponent))
                    .Select(x => new
                    {
                        DriverId = x.TimesheetAmountsEntity.TimesheetPartEntity.TimesheetEntity.DriverEntityId,
                        Component = x,
                        Date = x.TimesheetAmountsEntity.PeriodStartDate,
                        Rates = x.Rates
                    })
                    .ToList()
                    .Select(x => new DriverWithResult<TimesheetAmountComponentBase>
                    {
                        DriverId = x.DriverId,
                        Result = CreateAmountComponent(x.Component, x.Rates),
                        ResultDate = x.Date
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Picks the model class by AmountComponentType and gives each the converted rates, the
        /// calculation unit and a TimeSpan built from Duration as a tick count. Any other type
        /// returns null; the filter in GetBonusAndRewardsForDrivers keeps such rows out.
        /// </summary>
        private TimesheetAmountComponentBase CreateAmountComponent(TimesheetAmountComponentEntity component, List<TimesheetAmountRateEntity> rates)
        {
            if (component.AmountComponentType == TimesheetAmountComponentType.Reward)
            {
                return new TimesheetRewardAmountComponent(rates.ConvertAll(y => y.ConvertToModel()), component.CalculationUnit, new TimeSpan(component.Duration));
            }

            if (component.AmountComponentType == TimesheetAmountComponentType.Bonus)
            {
                return new TimesheetBonusAmountComponent(rates.ConvertAll(y => y.ConvertToModel()), component.CalculationUnit, new TimeSpan(component.Duration));
            }

            if (component.AmountComponentType == TimesheetAmountComponentType.AdditionForLeaveComponent)
            {
                return new TimesheetAdditionForLeaveComponent(rates.ConvertAll(x => x.ConvertToModel()), component.CalculationUnit, new TimeSpan(component.Duration))
                {
                    // ComponentType is cast straight to DriverDayType, so the stored number must
                    // be a value of that enum for the day type to make sense.
                    DayType = (DriverDayType)component.ComponentType
                };
            }

            return null;
        }

        public List<DriverWithResult<TimesheetPartModel>> GetTiemsheetPartsBasicDataForDrivers(List<Driver> drivers, DateTime month)
        {
            var monthFirstDay = month.ToMonthFirstDay();
            var driverIds = drivers.Select(x => x.DriverId.Value).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                var query =
                    _unitOfWork.TimesheetPartRepository.IncludeRelation(x => x.TimesheetEntity)
                        .IncludeRelation(x => x.TimesheetNettoAmountComponent).GetAll();

                // The netto component is projected beside the part, not only reached through the
                // include, so it is loaded with each row.
                var tmp =
                    query.Where(x => driverIds.Contains(x.TimesheetEntity.DriverEntityId) && x.MonthFirstDay == monthFirstDay)
                        .Select(x => new
                        {
                            DriverId = x.TimesheetEntity.DriverEntityId,
                            TimesheetPart = x,
                            NettoComponent = x.TimesheetNettoAmountComponent
                        }).ToList();

                // Copies the projected netto component back onto the part's navigation property,
                // so ConvertToModel finds it set even if the include was not applied to the
                // projected entity.
                foreach (var x in tmp)
                {
                    x.TimesheetPart.TimesheetNettoAmountComponent = x.NettoComponent;
                }

                // Drivers with no part in the month are absent from the result; a driver with
                // several parts in that month gets several entries.
                return tmp.Select(x =>
                    new DriverWithResult<TimesheetPartModel>
                    {
                        DriverId = x.DriverId,
                        Result = x.TimesheetPart.ConvertToModel()
                    }).ToList();
            }
        }

        public List<DriverWithResult<List<UserModifiedAdditionalRates>>> GetUserModifiedRatesForDrivers(List<Driver> drivers, DateTime month)
        {
            var monthFirstDay = month.ToMonthFirstDay();
            var driverIds = drivers.Select(x => x.DriverId.Value).ToList();

            using (_unitOfWork.SetNoTracking())
            {
                var query =
                    _unitOfWork.TimesheetPartRepository.IncludeRelation(x => x.UserModifiedAdditionalRates)
                        .GetAll();

                // The null check runs after ToList, in memory; a part whose
                // UserModifiedAdditionalRates is null yields no entry, so its driver is left out,
                // not returned with an empty list.
                return query
                    .Where(x => driverIds.Contains(x.TimesheetEntity.DriverEntityId) && x.MonthFirstDay == monthFirstDay)
                    .Select(x =>
                        new
                        {
                            x.TimesheetEntity.DriverEntityId,
                            x.UserModifiedAdditionalRates
                        }).ToList()
                    .Where(x => x.UserModifiedAdditionalRates != null)
                    .Select(x =>
                        new DriverWithResult<List<UserModifiedAdditionalRates>>
                        {
                            DriverId = x.DriverEntityId,
                            Result = x.UserModifiedAdditionalRates.Select(y => y.ConvertToModel()).ToList()
                        }).ToList();
            }
        }

        public List<DriverWithResult<DateTime?>> GetLastCalculationDate(List<Driver> drivers, int year)
        {
            // Left as a deferred sequence over drivers; it is enumerated when the query below
            // runs.
            var driverIds = drivers.Select(x => x.DriverId.Value);

            var yearFirstDate = new DateTime(year, 1, 1);
            var yearLastDate = new DateTime(year, 12, 1);

            // Unlike GetCalculatedTimesheetDates, unprepared parts are included here. Parts are
            // grouped by driver and the latest CalculationDate wins; a driver with no parts in the
            // year gets no group and so no entry.
            return _unitOfWork.TimesheetPartRepository.IncludeRelation(x => x.TimesheetEntity).GetAll().Where(
                        x => driverIds.Contains(x.TimesheetEntity.DriverEntityId) && x.MonthFirstDay >= yearFirstDate && x.MonthFirstDay <= yearLastDate).GroupBy(
                            x => x.TimesheetEntity.DriverEntityId).Select(
                                x =>
                                    new DriverWithResult<DateTime?>
                                    {
                                        DriverId = x.Key,
                                        Result = x.Max(y => y.CalculationDate)
                                    }).ToList();
        }
    }
}
