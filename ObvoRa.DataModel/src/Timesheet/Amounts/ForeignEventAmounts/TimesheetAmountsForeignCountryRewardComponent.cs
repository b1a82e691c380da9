/*
 * Represents a reward amount among foreign-country timesheet amounts, built on the shared base
 * from country, rate and calculation unit.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    using ObvoRa.Localization.Properties;

    public class TimesheetAmountsForeignCountryRewardComponent : TimesheetAmountsForeignCountryBaseComponent
    {
        /// <summary>
        /// Passes true as the fourth base argument.
        /// </summary>
        public TimesheetAmountsForeignCountryRewardComponent(Country country, ITimesheetForeignCurrencyRate rate, ObvoRa.DataAccess.Entities.TimesheetAmountCalculationUnitType calculationUnit)
            : base(country, rate, calculationUnit, true)
        {
        }

        public override string EventName
        {
            get
            {
                // Uses the general TimesheetAmountsReward resource rather than a
                // ForeignCountry-prefixed one, as the bonus component does with
                // TimesheetAmountsBonus.
                return Resources.TimesheetAmountsReward;
            }
        }

        public override ObvoRa.DataAccess.Entities.TimesheetAmountComponentType AmountComponentType
        {
            get
            {
                return ObvoRa.DataAccess.Entities.TimesheetAmountComponentType.Reward;
            }
        }
    }
}
