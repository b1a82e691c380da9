/*
 * Builds a DailyRestViolationAlgo with the same five settings as the regular daily rest
 * configurator, but uses DailyRestViolationComputeGITD as the core. Only the computation differs;
 * the settings reach the algorithm the same way. Values are captured once in read-only fields and
 * copied on each SetUpAlgorithm call.
 */
using System;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;
using ObvoRa.DataModel.ViolationAlgorithm.Configurators.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Configurators
{
    public class DailyRestViolationGITDAlgoConfigurator : IAlgoConfigurator<DailyRestViolationAlgo>
    {
        private readonly TimeSpan _minimalValidDailyRestDuration;
        private readonly bool _requierDrivingBeforeCrewWork;
        private readonly bool _ignoreOneMinuteDriving;
        private readonly bool _treatAllFerryTrainRestAsRegularDailyRest;
        private readonly bool _forceRegularRestForDaysWithNoDriving;

        /// <summary>
        /// Takes the settings in the same order as the regular configurator, so callers can switch
        /// between the two by changing only the type they construct. Values are not validated.
        /// </summary>
        public DailyRestViolationGITDAlgoConfigurator(TimeSpan minimalValidDailyRestDuration, bool requierDrivingBeforeCrewWork, bool ignoreOneMinuteDriving, bool treatAllFerryTrainRestAsRegularDailyRest, bool forceRegularRestForDaysWithNoDriving)
        {
            _minimalValidDailyRestDuration = minimalValidDailyRestDuration;
            _requierDrivingBeforeCrewWork = requierDrivingBeforeCrewWork;
            _ignoreOneMinuteDriving = ignoreOneMinuteDriving;
            _treatAllFerryTrainRestAsRegularDailyRest = treatAllFerryTrainRestAsRegularDailyRest;
            _forceRegularRestForDaysWithNoDriving = forceRegularRestForDaysWithNoDriving;
        }

        /// <summary>
        /// Returns a new algorithm with a new DailyRestViolationComputeGITD core on each call,
        /// copying the settings field by field from the constructor's values.
        /// </summary>
        public DailyRestViolationAlgo SetUpAlgorithm()
        {
            return new DailyRestViolationAlgo
            {
                AlgorithmCore = new DailyRestViolationComputeGITD(),
                MinimalValidDailyRestDuration = _minimalValidDailyRestDuration,
                RequierDrivingBeforeCrewWork = _requierDrivingBeforeCrewWork,
                IgnoreOneMinuteDriving = _ignoreOneMinuteDriving,
                TreatAllFerryTrainRestAsRegularDailyRest = _treatAllFerryTrainRestAsRegularDailyRest,
                ForceRegularRestForDaysWithNoDriving = _forceRegularRestForDaysWithNoDriving
            };
        }
    }
}
