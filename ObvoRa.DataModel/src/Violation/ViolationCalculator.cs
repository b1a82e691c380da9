/*
 * Computes a driver's rule violations and events in one pass, and pairs each violation with a
 * driver charge and a company charge. The constructor creates every configuration object once
 * through the model creator. InitializeDrivingAnalizator copies their values into a
 * ViolationAlgorithmFactory, whose algorithms drive a DrivingAnalizator. Calculate loads the
 * driver's activities, the places derived from them and the tachograph chart violations, then runs
 * the analysis. It turns each resulting violation into a DriverViolation with symbols, weights and
 * penalty amounts, and returns these with the analyzer's events wrapped with the driver's id.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.ViolationAlgorithm;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationsCharges;
using ObvoRa.DataModel.ViolationsCharges.Factories;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Violation
{
    public class ViolationCalculator : IViolationCalculator
    {
        /// <summary>
        /// Passed to the algorithm factory, and also used to open the unit of work that reads chart
        /// violations.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Supplies the activity list that both the places loader and the analysis consume.
        /// </summary>
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IDriverPlacesLoader _driverPlacesLoader;
        /// <summary>
        /// Builds the configuration objects here, and is also handed to the algorithm factory and
        /// the company charge factory.
        /// </summary>
        private readonly IModelCreator _modelCreator;
        //configuration
        private readonly MinimalDailyRestDurationConfiguration _minimalDailyRestDurationConfiguration;
        /// <summary>
        /// Each configuration object is created once in the constructor and kept for the lifetime
        /// of this calculator. Its Value is read on every Calculate call, when the analyzer and the
        /// charge factories are built.
        /// </summary>
        private readonly GITDguidelinesConfiguration _GITDguidelinesConfiguration;
        private readonly OutOfScopeWorkConfiguration _outOfScopeWorkConfiguration;
        private readonly RequierDrivingBeforeCrewWorkConfiguration _requierDrivingBeforeCrewWorkConfiguration;
        private readonly BusServiceDeviationConfiguration _busServiceDeviationConfiguration;
        private readonly MinimalWeekRestDurationConfiguration _minimalWeekRestDurationConfiguration;
        private readonly StartPlaceHoursShiftConfiguration _startPlaceHoursShiftConfiguration;
        private readonly EndPlaceHoursShiftConfiguration _endPlaceHoursShiftConfiguration;
        private readonly IgnoreOneMinuteDrivingOnCrewDetectionConfiguration _ignoreOneMinuteDrivingConfiguration;
        private readonly TreatAllFerryTrainRestAsRegularDailyRestConfiguration _treatAllFerryTrainRestAsRegularDailyRestConfigurationConfiguration;
        private readonly ShowNoDataActivityViolationConfiguration _showNoDataActivityViolationConfiguration;
        private readonly MinimalNoDataActivityCausingViolationConfiguration _minimalNoDataActivityCausingViolationConfiguration;
        private readonly WeeklyRestFerryTrainToleranceConfiguration _weeklyRestFerryTrainToleranceConfiguration;
        private readonly CheckCountryOnMobilityPackageViolationConfiguration _checkCountryOnMobilityPackageViolationConfiguration;
        private readonly AllowEndPlaceOnDailyRestConfiguration _allowEndPlaceOnDailyRestConfiguration;
        private readonly ForceRegularRestInMobilityPackageConfiguration _forceRegularRestInMobilityPackageConfiguration;
        private readonly RequireValidCrewOnAvailabilityBreakConfiguration _requireValidCrewOnAvailabilityBreakConfiguration;
        private readonly MobilityPackageWeeklyRestsAllowActivityStartTimeConfiguration _mobilityPackageWeeklyRestsAllowActivityStartTimeConfiguration;
        private readonly ForceRegularRestForDaysWithNoDrivingConfiguration _forceRegularRestForDaysWithNoDrivingConfiguration;
        private readonly RecompenseWeekRestInFirstFreeSpaceConfiguration _recompenseWeekRestInFirstFreeSpace;
        private readonly ViolationsCostOptimalizationConfiguration _violationsCostOptimalizationConfiguration;
        private readonly CombineViolationPenaltiesConfiguration _combineViolationPenaltiesConfiguration;
        private readonly AllowWorkBreakInDaysWithDrivingConfiguration _allowWorkBreakInDaysWithDrivingConfiguration;

        /// <summary>
        /// Dependencies are stored as given without null checks; a null modelCreator fails at the
        /// first Create call below.
        /// </summary>
        public ViolationCalculator(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory, IActivitiesLoader activitiesLoader, IDriverPlacesLoader driverPlacesLoader)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            _activitiesLoader = activitiesLoader;
            _driverPlacesLoader = driverPlacesLoader;
            _minimalDailyRestDurationConfiguration = modelCreator.Create<MinimalDailyRestDurationConfiguration, ConfigurationName>();
            _GITDguidelinesConfiguration = modelCreator.Create<GITDguidelinesConfiguration, ConfigurationName>();
            _outOfScopeWorkConfiguration = modelCreator.Create<OutOfScopeWorkConfiguration, ConfigurationName>();
            _requierDrivingBeforeCrewWorkConfiguration = modelCreator.Create<RequierDrivingBeforeCrewWorkConfiguration, ConfigurationName>();
            _busServiceDeviationConfiguration = modelCreator.Create<BusServiceDeviationConfiguration, ConfigurationName>();
            _minimalWeekRestDurationConfiguration = modelCreator.Create<MinimalWeekRestDurationConfiguration, ConfigurationName>();
            _startPlaceHoursShiftConfiguration = modelCreator.Create<StartPlaceHoursShiftConfiguration, ConfigurationName>();
            _endPlaceHoursShiftConfiguration = modelCreator.Create<EndPlaceHoursShiftConfiguration, ConfigurationName>();
            _ignoreOneMinuteDrivingConfiguration = modelCreator.Create<IgnoreOneMinuteDrivingOnCrewDetectionConfiguration, ConfigurationName>();
            _treatAllFerryTrainRestAsRegularDailyRestConfigurationConfiguration = modelCreator.Create<TreatAllFerryTrainRestAsRegularDailyRestConfiguration, ConfigurationName>();
            _showNoDataActivityViolationConfiguration = modelCreator.Create<ShowNoDataActivityViolationConfiguration, ConfigurationName>();
            _minimalNoDataActivityCausingViolationConfiguration = modelCreator.Create<MinimalNoDataActivityCausingViolationConfiguration, ConfigurationName>();
            _weeklyRestFerryTrainToleranceConfiguration = modelCreator.Create<WeeklyRestFerryTrainToleranceConfiguration, ConfigurationName>();
            _checkCountryOnMobilityPackageViolationConfiguration = modelCreator.Create<CheckCountryOnMobilityPackageViolationConfiguration, ConfigurationName>();
            _allowEndPlaceOnDailyRestConfiguration = modelCreator.Create<AllowEndPlaceOnDailyRestConfiguration, ConfigurationName>();
            _forceRegularRestInMobilityPackageConfiguration = modelCreator.Create<ForceRegularRestInMobilityPackageConfiguration, ConfigurationName>();
            _requireValidCrewOnAvailabilityBreakConfiguration = modelCreator.Create<RequireValidCrewOnAvailabilityBreakConfiguration, ConfigurationName>();
            _mobilityPackageWeeklyRestsAllowActivityStartTimeConfiguration = modelCreator.Create<MobilityPackageWeeklyRestsAllowActivityStartTimeConfiguration, ConfigurationName>();
            _forceRegularRestInMobilityPackageConfiguration = modelCreator.Create<ForceRegularRestInMobilityPackageConfiguration, ConfigurationName>();
            _forceRegularRestForDaysWithNoDrivingConfiguration = modelCreator.Create<ForceRegularRestForDaysWithNoDrivingConfiguration, ConfigurationName>();
            _recompenseWeekRestInFirstFreeSpace = modelCreator.Create<RecompenseWeekRestInFirstFreeSpaceConfiguration, ConfigurationName>();
            _violationsCostOptimalizationConfiguration = modelCreator.Create<ViolationsCostOptimalizationConfiguration, ConfigurationName>();
            _combineViolationPenaltiesConfiguration = modelCreator.Create<CombineViolationPenaltiesConfiguration, ConfigurationName>();
            _allowWorkBreakInDaysWithDrivingConfiguration = modelCreator.Create<AllowWorkBreakInDaysWithDrivingConfiguration, ConfigurationName>();
        }

        /// <summary>
        /// Each call reloads all data and builds a fresh analyzer, so no analysis state carries
        /// over between calls. When the analyzer reports no violations, the violation list is
        /// empty.
        /// </summary>
        public ViolationCalculation Calculate(Driver driver)
        {
            var drivingAnalizator = InitializeDrivingAnalizator(driver);
            // Activities are loaded before places because LoadAllDriverPlaces takes them as input.
            List<DriverActivity> driverActivities = _activitiesLoader.LoadAllDriverActivities(driver, true);
            List<DriverPlace> driverPlaces = _driverPlacesLoader.LoadAllDriverPlaces(driver, driverActivities, true);
            // Opens its own unit of work, separate from any the caller holds.
            List<TachographChartImport.TachographChartViolationsLightDto> chartViolations = GetTachographChartViolations(driver);
            // Analize must run before Violations and Events are read below, because both are taken
            // from the analyzer's state after this call.
            drivingAnalizator.Analize(driverActivities, driverPlaces, chartViolations);

            // Both factories receive the same combine-penalties flag, so driver and company
            // charges follow one setting. The company factory also gets the driver, so its charges
            // can depend on that driver.
            var driverChargeFactory = new ViolationDriverChargeFactory(_combineViolationPenaltiesConfiguration.Value);
            var companyChargeFactory = new DriverRelatedViolationCompanyChargeFactory(driver, _combineViolationPenaltiesConfiguration.Value, _modelCreator);

            var violations = new List<DriverViolation>();
            // One DriverViolation is produced for each analyzer violation, in the analyzer's
            // order, with no merging or filtering here.
            foreach (var violation in drivingAnalizator.Violations)
            {
                var driverViolationCharge = driverChargeFactory.CreateCharge(violation);
                var companyViolationCharge = companyChargeFactory.CreateCharge(violation);
                // ChargeSymbol and Weight put the driver part first and the company part second,
                // joined by a backslash. A weight of None is written as a dash, so a violation
                // weighted only on the company side comes out as a dash, a backslash, then the
                // company weight's name. Both penalties are calculated once here and stored as
                // amounts.
                violations.Add(new DriverViolation
                {
                    StartTime = violation.ViolationStartTime,
                    EndTime = violation.ViolationEndTime,
                    Type = ViolationTypeHelper.GetViolationType(violation),
                    Violation = violation,
                    Driver = driver,
                    ChargeSymbol = driverViolationCharge.ChargeSymbol + "\\" + companyViolationCharge.ChargeSymbol,
                    Weight = (driverViolationCharge.ViolationWeight != ViolationWeights.None ? driverViolationCharge.ViolationWeight.ToString() : "-") + "\\" + (companyViolationCharge.ViolationWeight != ViolationWeights.None ? companyViolationCharge.ViolationWeight.ToString() : "-"),
                    DriverCharge = driverViolationCharge.CalculatePenalty(),
                    CompanyCharge = companyViolationCharge.CalculatePenalty()
                });
            }
            // Each analyzer event is wrapped with the driver's id. Its start, end and event type
            // are copied onto the wrapper, with the type stored as its integer value.
            return new ViolationCalculation(violations, drivingAnalizator.Events.Select(e => new Extensions.DriverBaseEvent(driver.DriverId.Value, e) { StartTime = e.StartTime, EndTime = e.EndTime, EventType = (int)e.EventType }).ToList());
        }

        /// <summary>
        /// The factory's algorithms are enumerated once with ToList, so the analyzer gets a fixed
        /// list rather than a lazy sequence.
        /// </summary>
        private IDrivingAnalizator InitializeDrivingAnalizator(Driver driver)
        {
            // Every configuration value is copied into the factory before CreateAlgorithms runs,
            // so the algorithms see the values read at this moment. A property not set here keeps
            // whatever the factory sets itself.
            var results = new DrivingAnalizator(new ViolationAlgorithmFactory(_modelCreator, _unitOfWorkFactory)
            {
                Driver = driver,
                UseGITDguidelines = _GITDguidelinesConfiguration.Value,
                MinimalDailyRestDuration = _minimalDailyRestDurationConfiguration.Value,
                DrivingInOutOfScopeIterpretedAsWork = _outOfScopeWorkConfiguration.Value,
                RequierDrivingBeforeCrewWork = _requierDrivingBeforeCrewWorkConfiguration.Value,
                BusServiceDeviationWeekRestAnalysis = _busServiceDeviationConfiguration.Value,
                MinimalWeekRestDuration = _minimalWeekRestDurationConfiguration.Value,
                StartPlaceHoursShift = _startPlaceHoursShiftConfiguration.Value,
                EndPlaceHoursShift = _endPlaceHoursShiftConfiguration.Value,
                IgnoreOneMinuteDriving = _ignoreOneMinuteDrivingConfiguration.Value,
                TreatAllFerryTrainRestAsRegularDailyRest = _treatAllFerryTrainRestAsRegularDailyRestConfigurationConfiguration.Value,
                ShowNoDataActivityViolation = _showNoDataActivityViolationConfiguration.Value,
                MinimalNoDataActivityCausingViolation = _minimalNoDataActivityCausingViolationConfiguration.Value,
                WeeklyRestFerryTrainTolerance = _weeklyRestFerryTrainToleranceConfiguration.Value,
                CheckCountryOnMobilityPackageViolation = _checkCountryOnMobilityPackageViolationConfiguration.Value,
                AllowEndPlaceOnDailyRest = _allowEndPlaceOnDailyRestConfiguration.Value,
                ForceRegularRestInMobilityPackage = _forceRegularRestInMobilityPackageConfiguration.Value,
                RequireValidCrewOnAvailabilityBreak = _requireValidCrewOnAvailabilityBreakConfiguration.Value,
                MobilityPackageWeeklyRestsAllowActivityStartTime = _mobilityPackageWeeklyRestsAllowActivityStartTimeConfiguration.Value,
                ForceRegularRestForDaysWithNoDriving = _forceRegularRestForDaysWithNoDrivingConfiguration.Value,
                RecompenseWeekRestInFirstFreeSpace = _recompenseWeekRestInFirstFreeSpace.Value,
                ViolationsCostOptimalization = _violationsCostOptimalizationConfiguration.Value,
                CombinePenalties = _combineViolationPenaltiesConfiguration.Value,
                AllowWorkBreakInDaysWithDriving = _allowWorkBreakInDaysWithDrivingConfiguration.Value
            }.CreateAlgorithms().ToList());
            return results;
        }

        /// <summary>
        /// Reads the chart violations stored for the driver through a short-lived unit of work.
        /// </summary>
        private List<TachographChartImport.TachographChartViolationsLightDto> GetTachographChartViolations(Driver driver)
        {
            // The using block disposes the unit of work when the method returns, after
            // LoadChartViolations has produced its list.
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                // Only the unit of work is supplied; the storage's second constructor argument is
                // passed as null.
                var tachographChartStorage = new DriverTachographChartStorage(unitOfWork, null);
                return tachographChartStorage.LoadChartViolations(driver);
            }
        }
    }
}
