/*
 * Names the kinds of driver activity and related records the model can hold: breaks, daily and
 * weekly rests, day and week groupings, and card, GPS and place records. Members have no explicit
 * values, so each integer equals its position, with FirstPartialBreakActivity as 0 and the
 * default.
 */
namespace ObvoRa.DataModel.Containers.DriverActivity.Abstracts
{
    /// <summary>
    /// Inserting a member anywhere but the end shifts every later value by one, so anything relying
    /// on the integers changes meaning; append new members instead.
    /// </summary>
    public enum EventType
    {
        FirstPartialBreakActivity,
        LongBreakActivity,
        PartialBreakActivity,
        SecondPartialBreakActivity,
        DailyCrewIrregularRestActivity,
        DailyCrewRegularRestActivity,
        DailyMinimalRestActivity,
        DailyPartialRegularRestActivity,
        DailyReducedRestActivity,
        DailyRegularRestActivity,
        DailyRestActivity,
        FirstDailyPartialRegularRestActivity,
        SecondDailyPartialRegularRestActivity,
        NextWeeklyRestActivity,
        WeeklyPartialRegularRestActivity,
        WeeklyReducedRestActivity,
        WeeklyRegularRestActivity,
        WeeklyRestActivity,
        WeekRecompenseActivity,
        DayActivity,
        DriverActivity,
        OutOfScope,
        WeekActivity,
        WeekWithDayActivities,
        HardDailyPeriodActivity,
        StartOfWeekActivity,
        NoRelatedDriverActivity,
        RelatedDriverActivityEvent,
        VehiclesUsed,
        TachographChartViolationsLightDto,
        TimesheetCalculatorBreakBase,
        EventsAtTime,
        PeriodOfTime,
        DriverPlace,
        DriverCardInsertionWithdrawal,
        DriverCardActivity,
        DiscontinuousDataActivity,
        TestType,
        GpsCoordinateActivity,
        DriverGnssPlaceRecord,
        NightWorkDayActivity,
        WorkBreakActivity,
        WorkPartialBreakActivity
    }
}
