/*
 * Turns a gross leave amount into net. Social contributions of 9.76, 1.5 and 2.45 percent are
 * taken off only for non-sick days, and only when the contract is missing, is not a civil law
 * agreement or self-employment, or includes social insurance. Then 9 percent health and, unless
 * the day type is a no-health-tax sick type, 12 percent tax are taken from what remains, each
 * rounded to cents. For example, 1000 on a non-sick day with no contract gives 862.90 after
 * contributions, and less 77.66 and 103.55 the net is 681.69.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Extensions;

namespace ObvoRa.DataModel.Calculators
{
    public class NetSalaryForLeavesCalculator
    {
        private readonly IDriverContractReaderModel _driverContractReader;

        public NetSalaryForLeavesCalculator(IDriverContractReaderModel driverContractReader)
        {
            _driverContractReader = driverContractReader;
        }

        /// <summary>
        /// Takes the amount from the leave component and both sick day flags from its day type.
        /// </summary>
        public decimal Calculate(DateTime month, TimesheetAdditionForLeaveComponent leaveComponent)
        {
            return this.Calculate(month, leaveComponent.Amount, leaveComponent.DayType.IsSickDayType(), leaveComponent.DayType.IsNoHealthTaxSickDayType());
        }

        public decimal Calculate(DateTime month, decimal amount, bool isSickDayType, bool isNoTaxSickDayType)
        {
            var returnValue = amount;
            var contract = this.GetContract(month);

            // no social insurance check
            if ((contract?.Type.IsCivilLawAgreementOrSelfEmployment() != true) || contract?.IncludeSocialInsurance == true)
            {
                // Civil law agreement, employment contract or self-employment case
                if (!isSickDayType)
                {
                    // Each contribution is rounded from the original amount, not from the running
                    // value.
                    returnValue -= Math.Round(amount * 0.0976m, 2, MidpointRounding.AwayFromZero);
                    returnValue -= Math.Round(amount * 0.015m, 2, MidpointRounding.AwayFromZero);
                    returnValue -= Math.Round(amount * 0.0245m, 2, MidpointRounding.AwayFromZero);
                }
            }

            // Health and tax both use the value left after contributions, and each is rounded to
            // cents separately.
            return returnValue - Math.Round(0.09m * returnValue, 2, MidpointRounding.AwayFromZero) - (!isNoTaxSickDayType ? Math.Round(0.12m * returnValue, 2, MidpointRounding.AwayFromZero) : 0.0m);
        }

        /// <summary>
        /// A later contract counts only when it starts by the month's last day; otherwise the
        /// result is the active contract, which may be null.
        /// </summary>
        private DriverContract GetContract(DateTime month)
        {
            var contract = _driverContractReader.FindActiveContract(month);

            if (contract == null)
            {
                var contractAfter = _driverContractReader.FindFirstContractValidAfterDate(month);

                if (contractAfter?.StartDate <= month.ToMonthLastDay())
                {
                    return contractAfter;
                }
            }

            return contract;
        }
    }
}
