/*
 * Holds the settlement period configuration, loaded in the constructor and reloadable, and turns a
 * list of months into ranges of consecutive months. GetPeriodsForMonths widens each month to its
 * whole settlement period, keeps one year, sorts, and merges adjacent months into start/end pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Models.Timesheet
{
    public class TimesheetSettlementPeriodConfigurationModel : IRefreshable
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Static, so loads from all instances are serialized against each other.
        /// </summary>
        private static readonly object _synchronizer = new object();
        private TimesheetSettlementPeriodConfiguration _settlementPeriodConfiguration;

        /// <summary>
        /// Creates new instance of <see cref="TimesheetSettlementPeriodConfigurationModel"/>.
        /// </summary>
        public TimesheetSettlementPeriodConfigurationModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            RefreshModel();
        }

        /// <summary>
        /// Gets timesheet settlement configuration
        /// </summary>
        public TimesheetSettlementPeriodConfiguration SettlementPeriodConfiguration => _settlementPeriodConfiguration;

        /// <summary>
        /// Updates <see cref="SettlementPeriodConfiguration"/>, loading it from database.
        /// If configuration is not present in database empty one will be created.
        /// </summary>
        public void RefreshModel()
        {
            lock (_synchronizer)
            {
                using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
                {
                    var storage = new TimesheetSettlementPeriodConfigurationStorage(uow);
                    _settlementPeriodConfiguration = storage.Load() ?? new TimesheetSettlementPeriodConfiguration();
                }
            }
        }

        /// <summary>
        /// Gets list of settlement periods for each month, distincts, sorts.
        /// </summary>
        public List<PeriodDatesModel> GetPeriodsForMonths(List<DateTime> months)
        {
            // Gathers each requested month together with every month of its settlement period,
            // before deduplication.
            var ret = new List<DateTime>();
            if (!months.Any())
                return new List<PeriodDatesModel>();

            foreach (var month in months)
            {
                ret.Add(month);
                var settCfg = SettlementPeriodConfiguration.GetPeriodConfigurationForDate(month);
                // Steps one month at a time from the period start through its end inclusive.
                // AddMonths keeps the start's day number, clamped at month end. If the start is
                // after the end, only the requested month is added.
                for (var i = settCfg.PeriodStartDate; i <= settCfg.PeriodEndDate; i = i.AddMonths(1))
                    ret.Add(i);
            }
            // Keeps only dates in the year of the first month in the input, not the earliest, so
            // months of periods crossing a year boundary are dropped. For example, March with a
            // January-to-March period gives January, February and March.
            ret = ret.Distinct().Where(x => x.Year == months.First().Year).OrderBy(x => x).ToList();

            DateTime? currentStartDate = null;
            DateTime? currentEndDate = null;
            var tmp = new List<PeriodDatesModel>();
            foreach (var item in ret)
            {
                if (!currentStartDate.HasValue)
                {
                    currentStartDate = item;
                    currentEndDate = item;
                    continue;
                }

                // Months are adjacent only if stepping back one month gives exactly the previous
                // end, so differing days or times of day start a new range.
                if (item.AddMonths(-1) == currentEndDate)
                    currentEndDate = item;
                else
                {
                    tmp.Add(new PeriodDatesModel{StartDate = currentStartDate.Value, EndDate = currentEndDate.Value});
                    currentStartDate = item;
                    currentEndDate = item;
                }
            }
            // Adds the range still open after the loop. In the example this yields a single range
            // from January to March.
            if (currentStartDate.HasValue)
                tmp.Add(new PeriodDatesModel {StartDate = currentStartDate.Value, EndDate = currentEndDate.Value});
            return tmp;
        }
    }
}
