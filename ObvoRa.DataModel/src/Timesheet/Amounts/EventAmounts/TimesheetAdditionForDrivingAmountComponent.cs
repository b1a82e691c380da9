/*
 * Builds the timesheet amount component for driving-hours additions in one of two ways. It can
 * take rates, a calculation unit and an initial duration that are already prepared. It can also
 * take a driver contract, whose driving-hours rate the rates factory turns into an hourly
 * working-hour rate. The subclass sets only the display name, component type and order index, and
 * leaves accumulation to the base class.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAdditionForDrivingAmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetAdditionForDrivingAmountComponent(IEnumerable<ITimesheetRate> rates,
                                                          TimesheetAmountCalculationUnitType calculationUnit,
                                                          TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        { }

        /// <summary>
        /// The rate is built inside the base constructor call, so CreateRate has to be static. A
        /// null activeContract throws NullReferenceException when its AdditionalRates is read.
        /// </summary>
        public TimesheetAdditionForDrivingAmountComponent(TimesheetAmounts amounts,
                                                          DriverContract activeContract)
            : base(CreateRate(amounts, activeContract, TimesheetAmountCalculationUnitType.Hours),
                   TimesheetAmountCalculationUnitType.Hours)
        { }

        public override string EventName
            => Resources.TimesheetAdditionForDrivingAmountComponent;

        public override TimesheetAmountComponentType AmountComponentType
            => TimesheetAmountComponentType.DrivingHoursRatesComponent;

        /// <summary>
        /// Fixed at 1, which is below the 90 used by leave additions and the 99 used by additional
        /// bonuses.
        /// </summary>
        public override int OrderIndex
            => 1;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts,
                                                 DriverContract activeContract,
                                                 TimesheetAmountCalculationUnitType calculationUnit)
            => TimesheetRatesFactory.GetRateForConfiguration(activeContract.AdditionalRates.DrivingHoursRate,
                                                             amounts,
                                                             TimesheetRateType.WorkingHourRate,
                                                             calculationUnit);
    }
}
