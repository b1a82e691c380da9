/*
 * A daily rest violation creator for rests that start at or after the period's end. It ends their
 * windows at the analyzed period's end, not at the rest's formal end.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class DailyRestViolationCreatorGITD : DailyRestViolationCreator
    {
        protected override DateTime GetViolationEndTimeForDayEndExceed(DailyRestDescription dailyRestDescriptor)
        {
            return dailyRestDescriptor.AnalyzedPeriodEndDate;
        }
    }
}
