/*
 * Converts a net leave amount into gross by dividing it by the fixed factor 0.681691 without
 * rounding, so a net of 681.691 gives a gross of exactly 1000.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;

namespace ObvoRa.DataModel.Calculators
{
    public class GrossSalaryForLeavesCalculator
    {
        private readonly IDriverContractReaderModel _driverContractReader;

        public GrossSalaryForLeavesCalculator(IDriverContractReaderModel driverContractReader)
        {
            _driverContractReader = driverContractReader;
        }

        public decimal Calculate(DateTime month, decimal nettoAmount, bool isSickDayType, bool isNoTaxSickDayType)
        {
            return nettoAmount / 0.681691m;
        }

        /// <summary>
        /// Returns the contract active in month. When there is none, it returns the first contract
        /// after month if that contract starts no later than the month's last day, and null
        /// otherwise.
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
