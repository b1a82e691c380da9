/*
 * Turns imported tachograph chart check results and a driver's day model into violation objects
 * for one driver. Processs resets the per-run state, keeps only the chart result events from the
 * ordered event list, sorts them by start time and expands each into one violation per raised
 * flag. While doing so it records which local days already got a chart switch violation and which
 * got a missing start/end place violation. The final pass over the driver's days reads the first
 * set so that a day's switch violation is not added a second time. Violations stays null until
 * Processs has run at least once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Enums;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.TachographChartImport;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationsCharges;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    /// <summary>
    /// Produces violations but no events of its own, so AlgorithmEvents is always null.
    /// </summary>
    public class TachographChartsViolationAlgo : IDriverViolationAlgo
    {
        private readonly IModelCreator _modelCreator;
        /// <summary>
        /// May be null; Processs then returns with an empty violation list.
        /// </summary>
        private readonly Driver _driver;
        // Ticket 2018-41 - Marker for existing StartEndPlaceViolation per day
        HashSet<DateTime> _existingStartEndPlaceViolations;
        /// <summary>
        /// Rebuilt on each Processs call and handed out directly through Violations.
        /// </summary>
        private List<IDriverViolation> _violation;

        /// <summary>
        /// Local calendar dates that received a TachographChartSwitchViolation from a chart in the
        /// current run; filled by CreateViolationsFromTachographChart and read by
        /// CreateSwitchViolationFromDriverDay.
        /// </summary>
        private HashSet<DateTime> _daysWithTachographChartSwitchViolations;

        public TachographChartsViolationAlgo(Driver driver, IModelCreator modelCreator)
        {
            _driver = driver;
            _modelCreator = modelCreator;
        }

        /// <summary>
        /// Yields one new condition instance on every enumeration.
        /// </summary>
        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get { yield return new TachographChartViolationsCondition(); }
        }

        public IEnumerable<IDriverViolation> Violations => _violation;
        public IEnumerable<BaseEvent> AlgorithmEvents => null;

        /// <summary>
        /// The three collections are reset before the null-driver check, so a call without a driver
        /// still leaves Violations empty rather than stale or null. The chart loop must run before
        /// CreateSwitchViolationFromDriverDay, because that method skips the days the loop recorded
        /// as already having a switch violation.
        /// </summary>
        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();
            _daysWithTachographChartSwitchViolations = new HashSet<DateTime>();
            _existingStartEndPlaceViolations = new HashSet<DateTime>();

            if (_driver == null)
                return;

            // The exact type comparison leaves out subclasses of
            // TachographChartViolationsLightDto. Ordering by StartTime decides which chart of a
            // day creates the once-per-day missing place violation.
            var tachographChartViolations = algorithmEventsOrdered.FindAll(i => i.GetType() == typeof(TachographChartViolationsLightDto)).Cast<TachographChartViolationsLightDto>().OrderBy(x=>x.StartTime).ToList();

            foreach (var chartViolations in tachographChartViolations)
            {
                _violation.AddRange(CreateViolationsFromTachographChart(chartViolations));
            }

            _violation.AddRange(CreateSwitchViolationFromDriverDay());
        }

        /// <summary>
        /// Each true flag adds its own violation covering DayStartDate to DayEndDate, so a chart
        /// with three flags yields three violations and a chart with none yields an empty list.
        /// </summary>
        private List<BaseViolation> CreateViolationsFromTachographChart(TachographChartViolationsLightDto violations)
        {
            var createViolation = new List<BaseViolation>();

            if (violations.SwitchViolation)
            {
                // Recorded as a local date without time so it can be matched against
                // DriverDay.DayLocalDate later.
                _daysWithTachographChartSwitchViolations.Add(violations.DayStartDate.ConvertToLocalTime().Date);
                createViolation.Add(new TachographChartSwitchViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.MultipleChartsUsed)
            {
                createViolation.Add(new TachographChartMultipleChartsUsed
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.DayExceededViolation)
            {
                createViolation.Add(new TachographChartDayExceededViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.NotSupportedChart)
            {
                createViolation.Add(new TachographChartNotSupportedChart
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.DirtyChart)
            {
                createViolation.Add(new TachographChartDirtyChart
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.ActivitiesPeriodViolation)
            {
                createViolation.Add(new TachographChartActivitiesPeriodViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.NameOrSurnameViolation)
            {
                createViolation.Add(new TachographChartNameOrSurnameViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.RegistrationNumberViolation)
            {
                createViolation.Add(new TachographChartRegistrationNumberViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.StartDateViolation)
            {
                createViolation.Add(new TachographChartStartDateViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.EndDateViolation)
            {
                createViolation.Add(new TachographChartEndDateViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.OdometerStartViolation)
            {
                createViolation.Add(new TachographChartOdometerStartViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.OdometerEndViolation)
            {
                createViolation.Add(new TachographChartOdometerEndViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.TimeMismatchViolation)
            {
                createViolation.Add(new TachographChartTimeMismatchViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.StartPlaceViolation)
            {
                createViolation.Add(new TachographChartStartPlaceViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.EndPlaceViolation)
            {
                createViolation.Add(new TachographChartEndPlaceViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            // The begin-country flag maps to the StartCountry violation type.
            if (violations.BeginCountryViolation)
            {
                createViolation.Add(new TachographChartStartCountryViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            if (violations.EndCountryViolation)
            {
                createViolation.Add(new TachographChartEndCountryViolation()
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate
                });
            }

            if (violations.MissingActivitiesViolation)
            {
                createViolation.Add(new TachographChartMissingActivitiesViolation
                {
                    ViolationStartTime = violations.DayStartDate,
                    ViolationEndTime   = violations.DayEndDate,
                });
            }

            // Only charts whose local start lies strictly after
            // ViolationAmountsChangesHistory.MobilityPackage qualify. Either country flag is
            // enough.
            if ((violations.BeginCountryViolation || violations.EndCountryViolation) &&
                violations.DayStartDate.ConvertToLocalTime() > ViolationAmountsChangesHistory.MobilityPackage )
            {
                //Ticket 2018-41 Mark missing Start/EndPlaceViolation only once per day
                if (!_existingStartEndPlaceViolations.Contains(violations.DayStartDate.ConvertToLocalTime().Date))
                {
                    // The set is cleared only in Processs, so this check spans all charts in one
                    // run. For example, if two charts start on the same local day and both have
                    // EndCountryViolation, only the one with the earlier StartTime adds the
                    // violation.
                    _existingStartEndPlaceViolations.Add(violations.DayStartDate.ConvertToLocalTime().Date);
                    // ViolationSize is the chart's span. A day from 06:00 to 18:30 gives 12 hours
                    // 30 minutes.
                    createViolation.Add(new MissingDataStartEndPlaceViolation
                    {
                        ViolationStartTime = violations.DayStartDate,
                        ViolationEndTime = violations.DayEndDate,
                        ViolationSize = violations.DayEndDate - violations.DayStartDate,
                    });
                }
            }

            return createViolation;
        }

        /// <summary>
        /// Builds a fresh DriverDaysModel for the driver and adds a switch violation for each day
        /// flagged SwitchViolation that no chart in this run already covered. Returns an empty list
        /// when no day is flagged.
        /// </summary>
        private List<BaseViolation> CreateSwitchViolationFromDriverDay()
        {
            var createViolation = new List<BaseViolation>();
            var driverDaysModel = _modelCreator.Create<DriverDaysModel, Driver>(_driver);
            // Days is read only after RefreshModel has been called on the newly created model.
            driverDaysModel.RefreshModel();

            var switchDays = driverDaysModel.Days.Where(x => x.SwitchViolation).ToList();
            foreach(DriverDay day in switchDays)
            {
                // A day is skipped only when its DayLocalDate equals a date stored from a chart,
                // which holds only the date part.
                if (!_daysWithTachographChartSwitchViolations.Contains(day.DayLocalDate))
                {
                    // Unlike chart-based violations, these span the whole local day: local
                    // midnight to ToDayLastTime of the same date, both converted to universal
                    // time.
                    var start = day.DayLocalDate.ConvertToUniversalTime();
                    var end   = day.DayLocalDate.ToDayLastTime().ConvertToUniversalTime();

                    createViolation.Add(new TachographChartSwitchViolation
                    {
                        ViolationStartTime = start,
                        ViolationEndTime   = end,
                    });
                }
            }

            return createViolation;
        }
    }
}
