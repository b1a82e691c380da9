/*
 * Computes daily rest violations over a week. Flags and an optional minimal valid daily rest
 * duration tune the rules, and a driving calculation method is plugged in. Initialize receives the
 * ordered driver activities, and TryViolations takes the ordered daily rests of a week with
 * optional week bounds and returns a result object.
 */
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Containers;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces
{
    public interface IDailyRestViolationCompute
    {
        bool RequierDrivingBeforeCrewWork { get; set; }

        bool IgnoreOneMinuteDriving { get; set; }

        bool TreatAllFerryTrainRestAsRegularDailyRest { get; set; }

        bool ForceRegularRestForDaysWithNoDriving { get; set; }

        TimeSpan? MinimalValidDailyRestDuration { get; set; }

        IDrivingCalculationMethod DrivingCalculationMethod { get; set; }

        void Initialize(List<DriverActivity> driverActivitiesOrdered);

        DailyRestViolationComputeResult TryViolations(List<RestEvent> dailyRestsInWeekOrdered, DateTime? startOfWeekDate, DateTime? endOfWeekDate);
    }
}
