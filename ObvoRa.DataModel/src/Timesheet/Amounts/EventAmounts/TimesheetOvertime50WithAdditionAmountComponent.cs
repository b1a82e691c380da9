/*
 * Prices overtime hours with a 50 percent supplement. The first rate comes from
 * TimesheetOverhoursRateCreator with an additional hour rate of zero. The constructor may then
 * append a TimesheetFiftyPercentFromAmount rate, so that both rates are summed and multiplied by
 * Duration in hours.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetOvertime50WithAdditionAmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetOvertime50WithAdditionAmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        public TimesheetOvertime50WithAdditionAmountComponent(TimesheetAmounts amounts, TimesheetConfiguration configuration) : 
            base(CreateRate(amounts, 0.0m, configuration), TimesheetAmountCalculationUnitType.Hours)
        {
            // jeżeli jest jedna aga (dodatek do wynagrodzenia natury uzupełniający), to dodajemy druga 
            var additionalRate = CreateAdditionalRate(amounts);
            // The addition is appended only when the container holds exactly one rate and the
            // addition is positive; a zero addition leaves only the creator's rate. Example: rates
            // of 30.00 and 15.00 over 2 h 30 min give 45.00 × 2.5 = 112.50.
            if (Rates.RatesCount == 1 && additionalRate.RateValue > 0.0m)
            {
                Rates.AddRate(additionalRate);
            }
        }

        public override string EventName => Resources.TimesheetAmountsEventOvertime50;
        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.Overtime50WithAddition;

        private static ITimesheetRate CreateAdditionalRate(TimesheetAmounts amounts)
        {
            return new TimesheetFiftyPercentFromAmount(amounts, TimesheetRateType.WorkingHourRate);
        }

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
            var creator = new TimesheetOverhoursRateCreator();
            var rate = creator.CreateRate(amounts, additionalHourRate, configuration);
            return rate;
        }
    }
}
