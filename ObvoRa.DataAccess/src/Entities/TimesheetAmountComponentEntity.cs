/*
 * Models one component of a timesheet's amounts: its component and unit types, a duration, an
 * optional month, day type, day count and work time, and the rates applied to it.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;
    using System.Collections.Generic;

    public class TimesheetAmountComponentEntity
    {
        public long TimesheetAmountComponentEntityId { get; set; }

        public TimesheetAmountComponentType AmountComponentType { get; set; }

        public TimesheetAmountCalculationUnitType CalculationUnit { get; set; }

        public DateTime? ComponentMonth { get; set; }

        public long Duration { get; set; }

        public int? DriverDayType { get; set; }

        public int? Days { get; set; }

        public long? WorkTimeDuration { get; set; }

        /// <summary>
        /// A separate int field, distinct from the AmountComponentType enum above.
        /// </summary>
        public int ComponentType { get; set; }

        /// <summary>
        /// Required foreign key that backs the TimesheetAmountsEntity reference below.
        /// </summary>
        public long TimesheetAmountsEntity_TimesheetAmountsEntityId { get; set; }

        public virtual TimesheetAmountsEntity TimesheetAmountsEntity { get; set; }

        public virtual List<TimesheetAmountRateEntity> Rates { get; set; }
    }
}
