/*
 * Represents the base pay line of a timesheet. Its display name depends on whether the contract is
 * a civil-law agreement or self-employment. Its rate comes either from supplied rates or from the
 * contract's settlement. Hourly settlement gives a fixed hour rate counted in Hours. Any other
 * settlement gives a constant period rate counted as an Amount.
 */
using System;
using System.Collections.Generic;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataAccess.Entities;
using static ObvoRa.DataAccess.Entities.DriverContractEntity;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAmountBasis : TimesheetAmountComponentBase
    {
        private readonly ContractType _contractType;

        /// <summary>
        /// Civil-law or self-employment contracts get the per-event rate label; every other
        /// contract type gets the monthly rate label.
        /// </summary>
        public override string EventName => _contractType.IsCivilLawAgreementOrSelfEmployment() ? Resources.TimeshetAmountsEventRate : Resources.TimesheetAmountsEventMonthRate;
        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.BaseAmount;

        public TimesheetAmountBasis(
            IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit,
            TimeSpan initialDuration,
            ContractType contractType)
            : base(rates, calculationUnit, initialDuration)
        {
            _contractType = contractType;
        }

        /// <summary>
        /// Settlement is read here for the unit and again in CreateRate for the rate, so the two
        /// always match: Hour pairs Hours with a fixed rate, anything else pairs Amount with a
        /// constant rate.
        /// </summary>
        public TimesheetAmountBasis(TimesheetAmounts amounts)
            : base(CreateRate(amounts), amounts.Contract.Settlement == SettlementType.Hour 
                ? TimesheetAmountCalculationUnitType.Hours 
                : TimesheetAmountCalculationUnitType.Amount)
        {
            _contractType = amounts.Contract.Type;
        }

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            if (amounts.Contract.Settlement == SettlementType.Hour)
            {
                // The hour rate for the month's working days is used when present; when it is
                // null, the period hour rate is used instead.
                return new TimesheetFixedRate(amounts.MonthWorkingDaysHourRate?.HourRate ?? amounts.PeriodHourRate.HourRate, true, 2);
            }

            return new TimesheetConstRate(amounts.PeriodRate.PeriodRate);
        }
    }
}
