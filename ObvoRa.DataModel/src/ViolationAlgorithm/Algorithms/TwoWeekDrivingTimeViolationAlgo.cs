/*
 * Reports driving time above a two-week limit, 90 hours, or 96 hours when the extension model
 * flags either end of the checked span. The base week algorithm drives the scan and calls back
 * here for the span end and the limit check.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
  public class TwoWeekDrivingTimeViolationAlgo : WeekDrivingTimeViolationAlgo
  {
    private static readonly TimeSpan _permissibleTwoWeekDrivingTime = new TimeSpan(90, 0, 0);

    private static readonly TimeSpan _permissibleTwoWeekDrivingTimeCovid19Extension =
      new TimeSpan(96, 0, 0);

    private readonly ICovid19TimeExtensionModel _covid19TimeExtensionModel;

    public TwoWeekDrivingTimeViolationAlgo(ICovid19TimeExtensionModel covid19TimeExtensionModel )
    {
      _covid19TimeExtensionModel = covid19TimeExtensionModel;
    }

    public TimeSpan GetPermissibleWeeklyDrivingTime(DateTime weekStartTime, DateTime weekEndTime)
    {
      // Either end being in the extension period is enough to raise the limit to the extended
      // value.
      if (_covid19TimeExtensionModel.IsDayInConvid19ExtensionPeriod(weekStartTime, true) ||
          _covid19TimeExtensionModel.IsDayInConvid19ExtensionPeriod(weekEndTime, false))
        return _permissibleTwoWeekDrivingTimeCovid19Extension;

      return _permissibleTwoWeekDrivingTime;
    }

    /// <summary>
    /// Looks up the week after currentWeek and returns the end time the extension gives for it;
    /// returns null when no next week exists.
    /// </summary>
    protected override DateTime? GetNextWeekEndTime(List<BaseEvent> startOfWeekEvents, BaseEvent currentWeek)
    {
      var nextWeek = BaseEventExtension.GetNextEvent(startOfWeekEvents, currentWeek);
      if (nextWeek != null)
        return BaseEventExtension.GetNextEventEndTime(startOfWeekEvents, nextWeek);

      return null;
    }

    /// <summary>
    /// Returns a violation only for driving strictly above the limit, sized by the excess. Example:
    /// 93h against 90h gives 3h, while 93h against the extended 96h gives none.
    /// </summary>
    protected override IDriverViolation ChcekViolation(TimeSpan weeklyDrivingTime, DateTime violationStartTime,
      DateTime violationEndTime)
    {
      var permissibleWeeklyDrivingTime = GetPermissibleWeeklyDrivingTime(violationStartTime, violationEndTime);
      if (weeklyDrivingTime > permissibleWeeklyDrivingTime)
        return new TwoWeekDrivingTimeViolation
        {
          ViolationStartTime = violationStartTime,
          ViolationEndTime = violationEndTime,
          ViolationSize = weeklyDrivingTime - permissibleWeeklyDrivingTime
        };

      return null;
    }
  }
}
