/*
 * A sick-leave correction line built only from supplied rates, a calculation unit and a duration.
 * It fixes its localized name and the SickLeaveFix type, and keeps the base class OrderIndex
 * because it does not override it.
 */
using System;
using System.Collections.Generic;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAmountSickLeaveFixComponent : TimesheetAmountComponentBase
    {
        public override string EventName { get { return Resources.TimesheetAmountSickLeaveFixComponent_EventName; } }

        public override TimesheetAmountComponentType AmountComponentType { get { return TimesheetAmountComponentType.SickLeaveFix; } }

        public TimesheetAmountSickLeaveFixComponent(
            IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit,
            TimeSpan duration)
            : base(rates, calculationUnit, duration)
        {
        }
    }
}
