/*
 * Picks the net salary calculator for a payroll month. Months on or after PolishOrderStartDate get
 * the new-order calculator, which also takes the month and PPK tax mode, and earlier months get
 * the older calculator.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Payroll;

namespace ObvoRa.DataModel.Calculators
{
    public class SalaryCalculatorFactory
    {
        public static readonly DateTime PolishOrderStartDate = new DateTime(2022, 2, 1);
        public static readonly DateTime PolishOrderSecondLevelStartDate = new DateTime(2022, 7, 1);

        public static INetSalaryCalculator CreateCalculator(DateTime month, IMonthPayrollModel monthPayrollModel, IDriverContractReaderModel contractReaderModel, PpkTaxModeType ppkConfiguration, IModelCreator modelCreator)
        {
            // The start date itself already counts as the new order, since the comparison is
            // inclusive.
            if (month >= PolishOrderStartDate)
            {
                return new NetSalaryNewOrderCalculator(month, monthPayrollModel, contractReaderModel, ppkConfiguration, modelCreator);
            }

            return new NetSalaryCalculator(monthPayrollModel, contractReaderModel, modelCreator);
        }
    }
}
