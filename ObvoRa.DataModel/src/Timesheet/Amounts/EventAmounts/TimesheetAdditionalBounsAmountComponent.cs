/*
 * Represents an additional bonus as an item-counted timesheet component. The bonus's BonusRate
 * becomes a fixed rate, and its Quantity is stored in Duration. BonusType supplies the sub-type
 * and, through the name converter, the display name.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAdditionalBounsAmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetAdditionalBounsAmountComponent(IEnumerable<ITimesheetRate> rates,
                                                       TimesheetAmountCalculationUnitType calculationUnit,
                                                       TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        { }

        public TimesheetAdditionalBounsAmountComponent(TimesheetAdditionalBonus bonus)
            : base(CreateRate(bonus), TimesheetAmountCalculationUnitType.Items)
        {
            BonusType = bonus.BonusType;
            // The quantity is kept as the whole days of the TimeSpan, so a Quantity of 3 gives
            // Duration.Days of 3. The hour, minute and second parts stay zero.
            Duration = new TimeSpan(bonus.Quantity, 0, 0, 0);
        }

        public TimesheetAdditionalBonusType BonusType {get; set; }

        /// <summary>
        /// Returns the bonus type as an int, which is the same key the bonus container uses.
        /// </summary>
        public override int GetComponentSubType()
            => (int)BonusType;

        public override string EventName
            => TimesheetAdditionalBonusNameConverter.ConvertTimesheetAdditionalBonusTypeToString(BonusType);

        public override int OrderIndex
            => 99;

        public override TimesheetAmountComponentType AmountComponentType
            => TimesheetAmountComponentType.AdditionalBounsAmountComponent;

        private static ITimesheetRate CreateRate(TimesheetAdditionalBonus bonus)
            => new TimesheetFixedRate(bonus.BonusRate);
    }
}
