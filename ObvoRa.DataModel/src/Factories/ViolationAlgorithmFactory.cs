/*
 * Builds the full set of driver-violation checking algorithms from settings held in public
 * properties, which callers set before calling CreateAlgorithms. The main algorithms come first,
 * followed by post-processing algorithms that use a shared week-rest checker and a configured
 * daily-rest algorithm. Once the list is assembled, one driving calculation method is created and
 * handed to every algorithm that accepts it. Property values are read only while building, so
 * later changes do not reach algorithms already returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;
using ObvoRa.DataModel.ViolationAlgorithm;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Configurators;
using ObvoRa.DataModel.ViolationAlgorithm.Configurators.Interfaces;

namespace ObvoRa.DataModel.Factories
{
    public class ViolationAlgorithmFactory : IViolationAlgorithmFactory
    {
        #region Fields and automatic properties

        /// <summary>
        /// Handed to the Covid time-extension models and to the algorithms that take a model
        /// creator.
        /// </summary>
        private readonly IModelCreator _modelCreator;
        /// <summary>
        /// Passed only to the average week work time and night work time algorithms.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public ViolationAlgorithmFactory(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;

            // These three flags start true. All other settings keep their type defaults, false or
            // zero, until the caller sets them.
            ForceRegularRestForDaysWithNoDriving = true;
            ViolationsCostOptimalization = true;
            CombinePenalties = true;
        }

        // Algorithms fields
        public Driver Driver { get; set; }
        /// <summary>
        /// When set, the daily-rest algorithm is built through the GITD configurator instead of the
        /// default one, with the same arguments.
        /// </summary>
        public bool UseGITDguidelines { get; set; }
        /// <summary>
        /// Used both to configure the daily-rest algorithm and as the minimal detected rest of the
        /// daily driving time check.
        /// </summary>
        public TimeSpan MinimalDailyRestDuration { get; set; }
        public bool DrivingInOutOfScopeIterpretedAsWork { get; set; }
        public bool RequierDrivingBeforeCrewWork { get; set; }
        /// <summary>
        /// Selects the bus-service deviation determinants for the week-rest checker.
        /// </summary>
        public bool BusServiceDeviationWeekRestAnalysis { get; set; }
        public bool IgnoreOneMinuteDriving { get; set; }
        public bool TreatAllFerryTrainRestAsRegularDailyRest { get; set; }
        public bool ShowNoDataActivityViolation { get; set; }
        public bool AllowEndPlaceOnDailyRest { get; set; }
        public bool CheckCountryOnMobilityPackageViolation { get; set; }
        public bool ForceRegularRestInMobilityPackage { get; set; }
        public bool RequireValidCrewOnAvailabilityBreak { get; set; }
        public bool MobilityPackageWeeklyRestsAllowActivityStartTime { get; set; }
        public bool ForceRegularRestForDaysWithNoDriving { get; set; }
        /// <summary>
        /// Chooses the nearest recompense finder, and is also passed directly to the week-rest
        /// recompense algorithm.
        /// </summary>
        public bool RecompenseWeekRestInFirstFreeSpace { get; set; }
        public bool ViolationsCostOptimalization { get; set; }
        public bool CombinePenalties { get; set; }
        public bool AllowWorkBreakInDaysWithDriving { get; set; }
        public int MinimalWeekRestDuration { get; set; }
        public TimeSpan StartPlaceHoursShift { get; set; }
        public TimeSpan EndPlaceHoursShift { get; set; }
        /// <summary>
        /// Shared by the missing-data check and, when ShowNoDataActivityViolation is set, by the
        /// no-data activity check.
        /// </summary>
        public TimeSpan MinimalNoDataActivityCausingViolation { get; set; }
        public TimeSpan WeeklyRestFerryTrainTolerance { get; set; }

        #endregion


        #region Public methods

        /// <summary>
        /// The week-rest checker and the daily-rest algorithm are built first because the
        /// recompense post-processor takes both. The calculation method is assigned last, so
        /// post-processing algorithms that accept it receive it too. The returned list keeps
        /// insertion order.
        /// </summary>
        public IEnumerable<IDriverViolationAlgo> CreateAlgorithms()
        {
            var weekRestViolation = new WeekRestViolationChecker(
                CreateWeekRestViolationDeterminants(BusServiceDeviationWeekRestAnalysis), MinimalWeekRestDuration,
                ForceRegularRestInMobilityPackage, MobilityPackageWeeklyRestsAllowActivityStartTime);
            // This Covid time-extension model serves the main algorithms; the post-processing list
            // builds its own separate instance.
            var covidModel = new Covid19TimeExtensionModel(_modelCreator);

            var violationAlgorithms = new List<IDriverViolationAlgo>
            {
                new OneWeekDrivingTimeViolationAlgo(covidModel),
                new TwoWeekDrivingTimeViolationAlgo(covidModel),
                new TachographChartsViolationAlgo(Driver, _modelCreator),
                new ExtendedWeekWorkTimeViolationAlgo(),
                new AverageWeekWorkTimeExceededViolationAlgo(_unitOfWorkFactory),
                new ManualDrivingViolationAlgo()
            };

            var dailyRestViolation = GetDailyRestViolationConfigurator().SetUpAlgorithm();

            // The post-processing algorithms join the same list, which requires
            // IPostViolationProcessAlgo to be an IDriverViolationAlgo.
            violationAlgorithms.AddRange(
                CreatePostProcessAlgorithms(weekRestViolation, dailyRestViolation));

            SetUpDrivingCalculationMethodInAlgorithms(violationAlgorithms);

            return violationAlgorithms;
        }

        /// <summary>
        /// Needs no factory state. A true flag picks the bus-service deviation variant, otherwise
        /// the standard determinants are returned.
        /// </summary>
        public static IWeekRestViolationDeterminants CreateWeekRestViolationDeterminants(
            bool busServiceDeviationWeekRestAnalysis)
        {
            if (busServiceDeviationWeekRestAnalysis)
                return new WeekRestViolationBusServiceDeviationDeterminants();
            return new WeekRestViolationDeterminants();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The week-rest recompense composite receives the checker, a recompense finder and the
        /// daily-rest algorithm. The no-data activity algorithm is appended last, and only when
        /// ShowNoDataActivityViolation is set.
        /// </summary>
        private IEnumerable<IPostViolationProcessAlgo> CreatePostProcessAlgorithms(IWeekRestViolationChecker weekRestViolationChecker,
            DailyRestViolationAlgo dailyRestViolation)
        {
            var covidModel = new Covid19TimeExtensionModel(_modelCreator);

            var violationAlgorithms = new List<IPostViolationProcessAlgo>
            {
                new WeekRestViolationRecompenseCompositeAlgo(
                    weekRestViolationChecker,
                    CreateRecompenseFinder(RecompenseWeekRestInFirstFreeSpace),
                    dailyRestViolation,
                    WeeklyRestFerryTrainTolerance,
                    ForceRegularRestInMobilityPackage,
                    CheckCountryOnMobilityPackageViolation,
                    MobilityPackageWeeklyRestsAllowActivityStartTime,
                    RecompenseWeekRestInFirstFreeSpace,
                    ViolationsCostOptimalization,
                    CombinePenalties,
                    Driver),
                new DailyDrivingTimeViolationAlgo(covidModel)
                {
                    MinimalDetectedRestDuration = MinimalDailyRestDuration,
                    TreatAllFerryTrainRestAsRegularDailyRest = TreatAllFerryTrainRestAsRegularDailyRest
                },
                new DrivingWithoutBreakViolationAlgo(covidModel)
                {
                    RequireValidCrewOnAvailabilityBreak = RequireValidCrewOnAvailabilityBreak,
                    AllowWorkBreakInDaysWithDriving = AllowWorkBreakInDaysWithDriving
                },
                new DailyWorkingTimeWithoutBreakViolationAlgo(_modelCreator, Driver)
                {
                    RequireValidCrewOnAvailabilityBreak = RequireValidCrewOnAvailabilityBreak
                },
                new MissingDataViolationAlgo(StartPlaceHoursShift, EndPlaceHoursShift, AllowEndPlaceOnDailyRest,
                    ShowNoDataActivityViolation, MinimalNoDataActivityCausingViolation),
                new NightWorkTimeViolationAlgo(_modelCreator, _unitOfWorkFactory, Driver)
                {
                    TreatAllFerryTrainRestAsRegularDailyRest = TreatAllFerryTrainRestAsRegularDailyRest
                },
                new NightWorkTimeViolationMobilityPackage(_modelCreator),
                new MarkMobilityPackageViolationsAlgo()
                {
                    CheckCountryOnMobilityPackageViolation = CheckCountryOnMobilityPackageViolation
                }
            };

            if (ShowNoDataActivityViolation)
            {
                violationAlgorithms.Add(new NoDataActivityViolationAlgo(MinimalNoDataActivityCausingViolation));
            }

            return violationAlgorithms;
        }

        /// <summary>
        /// Both configurators receive the same five settings and only the class differs; calling
        /// SetUpAlgorithm on the result produces the daily-rest algorithm.
        /// </summary>
        private IAlgoConfigurator<DailyRestViolationAlgo> GetDailyRestViolationConfigurator()
        {
            if (UseGITDguidelines)
                return new DailyRestViolationGITDAlgoConfigurator(MinimalDailyRestDuration, RequierDrivingBeforeCrewWork,
                    IgnoreOneMinuteDriving, TreatAllFerryTrainRestAsRegularDailyRest, ForceRegularRestForDaysWithNoDriving);
            return new DailyRestViolationAlgoConfigurator(MinimalDailyRestDuration, RequierDrivingBeforeCrewWork,
                IgnoreOneMinuteDriving, TreatAllFerryTrainRestAsRegularDailyRest, ForceRegularRestForDaysWithNoDriving);
        }

        /// <summary>
        /// A new calculation method comes from a factory configured only with the out-of-scope
        /// driving flag.
        /// </summary>
        private IDrivingCalculationMethod GetDrivingCalculationMethod()
        {
            var factory = new DrivingCalculationMethodFactory
            {
                DrivingInOutOfScopeIterpretedAsWork = DrivingInOutOfScopeIterpretedAsWork
            };

            return factory.GetDrivingCalculationMethod();
        }

        /// <summary>
        /// The filter keeps only algorithms that implement the sensitive interface. All of them get
        /// the same method instance, and algorithms without the interface are left untouched.
        /// </summary>
        private void SetUpDrivingCalculationMethodInAlgorithms(List<IDriverViolationAlgo> violationAlgorithms)
        {
            var sensitiveAlgorithms =
                violationAlgorithms.Where(i => i is IDrivingCalculationMethodSensitiveAlgo)
                    .Cast<IDrivingCalculationMethodSensitiveAlgo>().ToList();

            var calculationMethod = GetDrivingCalculationMethod();

            foreach (var alg in sensitiveAlgorithms)
            {
                alg.DrivingCalculationMethod = calculationMethod;
            }
        }

        #endregion

        /// <summary>
        /// Returns the nearest-space finder when the flag is set, otherwise the default finder. The
        /// caller passes RecompenseWeekRestInFirstFreeSpace as the flag.
        /// </summary>
        private WeekRestRecompenseFinderAlgo CreateRecompenseFinder(bool recompenseWeekRestInFirstFreeSpace)
        {
            if (recompenseWeekRestInFirstFreeSpace)
                return new WeekRestNearestRecompenseFinderAlgo();
            return new WeekRestRecompenseFinderAlgo();
        }
    }
}
