/*
 * Derives a monthly net pay from the gross amounts of a month payroll and records each part of the
 * calculation in a TimesheetNettoAmountComponent. Social contributions of 9.76, 1.5 and 2.45
 * percent are taken from gross less the leave deduction. Gross less those contributions and the
 * leave deduction is the health insurance basis, which is charged 9 percent. The tax base is the
 * basis less income costs of 250 or 300, and tax comes from a threshold split that also counts
 * earlier months' tax bases. For example, gross 5000 with no leave gives contributions 685.50,
 * basis 4314.50 and health 388.31; with no contract and the whole base in the first threshold, tax
 * is 399 and net is 3527.19.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;

namespace ObvoRa.DataModel.Calculators
{
    public class NetSalaryCalculator : INetSalaryCalculator
    {
        private static readonly decimal HealthCareTaxContribution = 0.0775m;

        private static readonly decimal HealthCareContribution = 0.09m;

        /// <summary>
        /// Monthly tax reduction, subtracted in CalculateTax only when the contract has
        /// IncludeTaxFreeAmount set.
        /// </summary>
        private static readonly decimal TaxRelief = 43.76m;

        private static readonly decimal TaxPercentage = 0.17m;

        private static readonly decimal TaxSecondThresholdPercentage = 0.32m;

        private static readonly decimal TaxSecondThresholdBase = 85528m;

        private readonly IMonthPayrollModel _monthPayrollModel;

        private readonly IDriverContractReaderModel _driverContractReader;

        /// <summary>
        /// Read once from configuration in the constructor and passed on when earlier months' tax
        /// bases are summed.
        /// </summary>
        private readonly bool _payDecemberInJanuary;

        public NetSalaryCalculator(IMonthPayrollModel monthPayrollModel, IDriverContractReaderModel driverContractReader, IModelCreator modelCreator)
        {
            _monthPayrollModel = monthPayrollModel;
            _driverContractReader = driverContractReader;
            this._payDecemberInJanuary = modelCreator.Create<PayDecemberTimesheetInJanuaryConfiguration, ConfigurationName>().Value;
        }

        /// <summary>
        /// Returns an empty component when gross is zero. Otherwise every amount is set on the
        /// component, and the net is clamped at zero.
        /// </summary>
        public TimesheetNettoAmountComponent Calculate(Driver driver, TimesheetPartModel timesheetPart, List<TimesheetPartModel> previousMonths)
        {
            var result = new TimesheetNettoAmountComponent();
            var monthPayroll = _monthPayrollModel.GetModelForPart(driver, timesheetPart);
            var grossAmount = monthPayroll.GrossAmounts;
            if (grossAmount == 0)
            {
                return result;
            }

            var leavesDeduction = GetLeavesDeduction(timesheetPart);
            var healthContribution = Math.Round(GetHealthInsuranceBasis(monthPayroll, leavesDeduction) * HealthCareContribution, 2, MidpointRounding.AwayFromZero);
            var contract = GetContract(timesheetPart.MonthFirstDay);
            // Sum of the tax bases of previousMonths, so that this month's base is split between
            // thresholds according to the running total.
            var previousTaxBase = previousMonths.GetTaxBaseSummary(timesheetPart.MonthFirstDay, this._payDecemberInJanuary, contract);
            // Also writes IncomeCosts into result.
            var taxBase = this.GetTaxBaseForAmount(contract, timesheetPart, monthPayroll, leavesDeduction, result);
            // The health-insurance basis is passed as zusBase. The health deduction from tax is
            // therefore 7.75 percent of that basis.
            var tax = this.CalculateTax(contract, monthPayroll, taxBase, GetHealthInsuranceBasis(monthPayroll, leavesDeduction), previousTaxBase, result);

            // This second GetSocialContirbutions call, made with result, is the one that stores
            // the pension, disability and medical amounts.
            var nettoAmount = grossAmount - healthContribution - tax - GetSocialContirbutions(monthPayroll, leavesDeduction, result) - leavesDeduction;

            if (nettoAmount < 0)
            {
                nettoAmount = 0;
            }

            result.BaseAmountLeavesReduction = leavesDeduction;
            result.ZusBase = monthPayroll.GrossAmountsForZus;
            result.PitBase = monthPayroll.GrossAmountsForPit;
            result.HealthInsurance = healthContribution;
            result.TaxBase = taxBase;
            result.TaxValue = tax;
            result.NettoAmount = nettoAmount;

            return result;
        }

        /// <summary>
        /// Both totals are rounded to cents before the split. The tax is rounded to whole units and
        /// is never negative. result may be null, in which case only the tax is returned.
        /// </summary>
        public decimal CalculateTax(DriverContract contractForAmount, MonthPayroll monthPayroll, decimal taxBase, decimal zusBase, decimal previuosMonthsTaxBase, TimesheetNettoAmountComponent result)
        {
            var summaryTaxBase = Math.Round(previuosMonthsTaxBase + taxBase, 2, MidpointRounding.AwayFromZero);
            taxBase = Math.Round(taxBase, 2, MidpointRounding.AwayFromZero);

            var taxBaseCalculator = new NetSalaryTaxBaseCalculator();

            // NetSalaryTaxBaseCalculator returns the parts that are taxed below at 17 and 32
            // percent.
            var splittedTaxBase = taxBaseCalculator.CalculateTaxBase(summaryTaxBase, taxBase, contractForAmount, false);
            var taxRelief = (contractForAmount?.IncludeTaxFreeAmount == true
                ? TaxRelief
                : 0);

            var taxHealth = Math.Round(zusBase * HealthCareTaxContribution, 2, MidpointRounding.AwayFromZero);
            // Example: a first threshold part of 4314.50 and a second part of 0 give 733.465; less
            // health of 334.37 and no relief this is 399.095, rounded to 399.
            var taxableAmount = Math.Round((splittedTaxBase.FirstThresholdTaxBase * TaxPercentage) + (splittedTaxBase.SecondThresholdTaxBase * TaxSecondThresholdPercentage) - taxHealth - taxRelief, 0, MidpointRounding.AwayFromZero);
            if (taxableAmount < 0m)
            {
                taxableAmount = 0m;
            }

            if (result != null)
            {
                result.TaxRelief = taxRelief;
            }

            return taxableAmount;
        }

        /// <summary>
        /// Returns zero for a tax exempt contract, and IncomeCosts is then left unset. Otherwise
        /// result must not be null, because it is written without a check. A null contract or any
        /// other costs type gives income costs of zero, and a negative base becomes zero.
        /// </summary>
        public decimal GetTaxBaseForAmount(DriverContract contractForAmount, TimesheetPartModel timesheetPart, MonthPayroll monthPayroll, decimal leavesDeduction, TimesheetNettoAmountComponent result)
        {
            if (contractForAmount?.IsTaxExempt == true)
            {
                return 0m;
            }

            var incomeCosts = 0m;
            if ((contractForAmount?.IncreasedTaxCosts == DriverContractEntity.TaxCostsType.Increased) ||
                (contractForAmount?.IncreasedTaxCosts == DriverContractEntity.TaxCostsType.Normal))
            {
                incomeCosts = contractForAmount?.IncreasedTaxCosts == DriverContractEntity.TaxCostsType.Increased ? 300 : 250;
            }

            result.IncomeCosts = incomeCosts;
            var taxBase = this.GetHealthInsuranceBasis(monthPayroll, leavesDeduction) - incomeCosts;
            if (taxBase < 0)
            {
                return 0m;
            }

            return taxBase;
        }

        /// <summary>
        /// Each contribution is rounded to cents on its own, and a base below zero counts as zero.
        /// With result null only the total is returned, as in GetHealthInsuranceBasis.
        /// </summary>
        private decimal GetSocialContirbutions(MonthPayroll monthPayroll, decimal leavesDeduction, TimesheetNettoAmountComponent result)
        {
            var amountForSocialContribution = monthPayroll.GrossAmounts - leavesDeduction;
            if (amountForSocialContribution < 0)
            {
                amountForSocialContribution = 0;
            }

            var socialContribution = Math.Round(amountForSocialContribution * 0.0976m, 2, MidpointRounding.AwayFromZero);
            var disabilityInsurance = Math.Round(amountForSocialContribution * 0.015m, 2, MidpointRounding.AwayFromZero);
            var medicalContribution = Math.Round(amountForSocialContribution * 0.0245m, 2, MidpointRounding.AwayFromZero);

            if (result != null)
            {
                result.PensionInsurance = socialContribution;
                result.DisabilityInsurance = disabilityInsurance;
                result.MedicalInsurance = medicalContribution;
            }

            return socialContribution + disabilityInsurance + medicalContribution;
        }

        // amount on which health care contribution should be calculated (health insurance contribution basis)
        private decimal GetHealthInsuranceBasis(MonthPayroll monthPayroll, decimal leavesDeduction)
        {
            // Example: gross 5000 with no leave deduction gives 5000 minus 685.50, which is
            // 4314.50.
            var healthContirbutionBasis = monthPayroll.GrossAmounts - this.GetSocialContirbutions(monthPayroll, leavesDeduction, null) - leavesDeduction;

            if (healthContirbutionBasis < 0)
            {
                return 0m;
            }

            return healthContirbutionBasis;
        }

        /// <summary>
        /// Falls back to the first later contract when it starts within the month. Returns null
        /// when there is no active contract and FindFirstContractValidAfterDate returns null or a
        /// contract that starts later.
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

        /// <summary>
        /// Returns zero unless the part has a nonzero leave or sick leave gross amount. In that
        /// case it returns the sum of the additional amounts of type AdditionForLeaveComponent over
        /// all part amounts.
        /// </summary>
        private decimal GetLeavesDeduction(TimesheetPartModel timesheetPart)
        {
            if ((timesheetPart.LeaveGrossAmount ?? 0) == 0 && (timesheetPart.SickLeaveGrossAmount ?? 0) == 0)
            {
                return 0.0m;
            }

            var leaveDeduction = 0.0m;
            foreach (var addition in timesheetPart.PartAmounts.SelectMany(x => x.AdditionalAmounts))
            {
                if (addition.AmountComponentType == TimesheetAmountComponentType.AdditionForLeaveComponent)
                {
                    leaveDeduction += addition.Amount;
                }
            }

            return leaveDeduction;
        }
    }
}
