/*
 * Base for components tied to one calendar month: it stores the month and builds both display
 * names from it, appending the subclass's ComponentEventName. The long name joins the month text
 * from TimeHelper and the year. The short name uses the year and the two-digit month number.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public abstract class TimesheetAmountComponentWithDateBase : TimesheetAmountComponentBase
    {
        public abstract string ComponentEventName { get; }

        protected TimesheetAmountComponentWithDateBase(DateTime month, IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit,  TimeSpan initialDuration)
            :base(rates, calculationUnit, initialDuration)
        {
            Month = month;
        }

        protected TimesheetAmountComponentWithDateBase(DateTime month, ITimesheetRate rate, TimesheetAmountCalculationUnitType calculationUnit)
            : base(rate, calculationUnit)
        {
            Month = month;
        }

        #region Public properties 

        /// <summary>
        /// Settable, but a container files a component under the Month it had when added, so
        /// changing it later does not move the component to another key.
        /// </summary>
        public DateTime Month { get; set; }

        public override string EventName
        {
            get { return $"{TimeHelper.ConvertMonthToText(Month.Month)} {Month.Year} - {ComponentEventName}"; }
        }

        public override string EventShortName
        {
            // D2 pads the month, so month 3 of year Y gives "Y-03 - " followed by the component
            // name.
            get { return $"{Month.Year}-{Month.Month:D2} - {ComponentEventName}"; }
        }
        #endregion
    }
}
