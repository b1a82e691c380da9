/*
 * Represents a flat-amount timesheet addition tied to one driver day type, built from a leave
 * addition record whose Amount becomes a fixed rate. DayType drives the sub-type, the display name
 * and the matching rule in IsDayTypeEquals. That rule lets the merged leave and sick types stand
 * in for their individual day types.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.UI.Infrastructure.Helpers;
using ObvoRa.DataAccess.Entities;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAdditionForLeaveComponent : TimesheetAmountComponentBase
    {
        public TimesheetAdditionForLeaveComponent(IEnumerable<ITimesheetRate> rates,
                                                  TimesheetAmountCalculationUnitType calculationUnit,
                                                  TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        { }

        public TimesheetAdditionForLeaveComponent(TimesheetAdditionForLeave additionForLeave)
            : base(CreateRate(additionForLeave), TimesheetAmountCalculationUnitType.Fixed)
        {
            DayType = additionForLeave.DayType;
            // Set after the base constructor runs, so a component built from a leave record starts
            // with zero duration whatever the base assigns.
            Duration = TimeSpan.Zero;
        }

        public DriverDayType DayType { get; set; }

        /// <summary>
        /// Matching is symmetric. MergedU on either side matches any leave day type, and MergedC on
        /// either side matches any sick day type. For example, DayType MergedU with a leave-type
        /// argument gives true. All other pairs need exact equality.
        /// </summary>
        public bool IsDayTypeEquals(DriverDayType dayType)
        {
            if (   (DayType == DriverDayType.MergedU && dayType.IsLeaveDayType())
                || (DayType.IsLeaveDayType() && dayType == DriverDayType.MergedU)
                || (DayType == DriverDayType.MergedC && dayType.IsSickDayType())
                || (DayType.IsSickDayType() && dayType == DriverDayType.MergedC))
            {
                return true;
            }

            return DayType == dayType;
        }


        public override int GetComponentSubType()
            => (int)DayType;

        public override string EventName
            => Resources.TimesheetAdditionForLeaveEventName + DayTypeHelper.GetDayTypeName(DayType);

        public override int OrderIndex
            => 90;

        public override TimesheetAmountComponentType AmountComponentType
            => TimesheetAmountComponentType.AdditionForLeaveComponent;

        private static ITimesheetRate CreateRate(TimesheetAdditionForLeave additionForLeave)
            => new TimesheetFixedRate(additionForLeave.Amount);
    }
}
