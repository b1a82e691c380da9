/*
 * Packages the daily rest settings into a ready DailyRestViolationAlgo. The constructor captures
 * five values in read-only fields. SetUpAlgorithm then copies them onto a new algorithm whose core
 * is a DailyRestViolationCompute, so every call returns a separate instance with the same
 * settings.
 */
using System;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms;
using ObvoRa.DataModel.ViolationAlgorithm.Configurators.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Configurators
{
    public class DailyRestViolationAlgoConfigurator : IAlgoConfigurator<DailyRestViolationAlgo>
    {
        private readonly TimeSpan _minimalValidDailyRestDuration;
        private readonly bool _requierDrivingBeforeCrewWork;
        private readonly bool _ignoreOneMinuteDriving;
        private readonly bool _treatAllFerryTrainRestAsRegularDailyRest;
        private readonly bool _forceRegularRestForDaysWithNoDriving;

        /// <summary>
        /// Stores the values exactly as given. No range check is made, so a zero or negative
        /// minimal duration reaches the algorithm unchanged.
        /// </summary>
        public DailyRestViolationAlgoConfigurator(TimeSpan minimalValidDailyRestDuration, bool requierDrivingBeforeCrewWork, bool ignoreOneMinuteDriving, bool treatAllFerryTrainRestAsRegularDailyRest, bool forceRegularRestForDaysWithNoDriving)
        {
            _minimalValidDailyRestDuration = minimalValidDailyRestDuration;
            _requierDrivingBeforeCrewWork = requierDrivingBeforeCrewWork;
            _ignoreOneMinuteDriving = ignoreOneMinuteDriving;
            _treatAllFerryTrainRestAsRegularDailyRest = treatAllFerryTrainRestAsRegularDailyRest;
            _forceRegularRestForDaysWithNoDriving = forceRegularRestForDaysWithNoDriving;
        }

        /// <summary>
        /// Each call builds a fresh core and a fresh algorithm object, so two algorithms set up
        /// from one configurator do not share a core instance.
        /// </summary>
        public DailyRestViolationAlgo SetUpAlgorithm()
        {
            return new DailyRestViolationAlgo
            {
                AlgorithmCore = new DailyRestViolationCompute(),
                MinimalValidDailyRestDuration = _minimalValidDailyRestDuration,
                RequierDrivingBeforeCrewWork = _requierDrivingBeforeCrewWork,
                IgnoreOneMinuteDriving = _ignoreOneMinuteDriving,
                TreatAllFerryTrainRestAsRegularDailyRest = _treatAllFerryTrainRestAsRegularDailyRest,
                ForceRegularRestForDaysWithNoDriving = _forceRegularRestForDaysWithNoDriving
            };
        }
    }
}
