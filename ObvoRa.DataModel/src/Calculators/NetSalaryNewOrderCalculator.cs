/*
 * Computes a driver's net pay for one timesheet part: it derives a tax base, splits it across two
 * tax thresholds, and subtracts tax, social and health contributions and employee PPK from the
 * gross amount. Calculate is the entry point. It reads the contract active for the configured
 * month and sums earlier months' tax bases, then calls the private helpers, several of which write
 * intermediate amounts onto the TimesheetNettoAmountComponent it returns. For resident employees
 * before the second-level start date it also computes the tax the older way with
 * NetSalaryCalculator and keeps the lower result. GetBeforeNewOrderTaxBase briefly changes a flag
 * on the contract object while it runs.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Calculators
{
	public class NetSalaryNewOrderCalculator : INetSalaryCalculator
	{
		private static readonly decimal MiddleClassReductionFirstLevel = 68412M;

		private static readonly decimal MiddleClassReductionSecondLevel = 102588M;

		private static readonly decimal MiddleClassLimit = 133692M;

		public static readonly decimal PensionInsuranceContribution = 0.0976M;

		public static readonly decimal DisabilityInsuranceContribution = 0.015M;

		public static readonly decimal MedicalInsuranceContribution = 0.0245M;

		private static readonly decimal HealthCareContribution = 0.09M;

		/// <summary>
		/// Fixed monthly income costs for employment contracts; the 300 variant replaces it when
		/// the contract marks costs as Increased, and civil-law contracts use a percentage instead.
		/// </summary>
		private static readonly decimal IncomeCosts = 250M;

		private static readonly decimal IncreasedIncomeCosts = 300M;

		private static readonly decimal TaxRelief = 425M;

		private static readonly decimal TaxReliefSecondLevel = 300M;

		private static readonly decimal TaxPercentage = 0.17M;

		private static readonly decimal TaxPercentageNewOrder = 0.12M;

		private static readonly decimal TaxSecondThresholdPercentage = 0.32M;

		private static readonly decimal TaxPercentageForForeignTaxResidence = 0.2M;

		private DateTime _month;

		private IDriverContractReaderModel _driverContractReader;

		private IMonthPayrollModel _monthPayrollModel;

		private PpkTaxModeType _ppkConfiguration;

		private IModelCreator _modelCreator;

		/// <summary>
		/// Read once from configuration in the constructor; it shifts which months count toward the
		/// yearly tax base and moves the cutoff used by GetTaxRelifSecondLevel.
		/// </summary>
		private bool _payDecemberInJanuary;

		public NetSalaryNewOrderCalculator(DateTime month, IMonthPayrollModel monthPayrollModel, IDriverContractReaderModel driverContractReader, PpkTaxModeType ppkConfiguration, IModelCreator modelCreator)
		{
			_month = month;
			_monthPayrollModel = monthPayrollModel;
			_driverContractReader = driverContractReader;
			_ppkConfiguration = ppkConfiguration;
			_modelCreator = modelCreator;
			_payDecemberInJanuary = modelCreator.Create<PayDecemberTimesheetInJanuaryConfiguration, ConfigurationName>().Value;
		}

		public TimesheetNettoAmountComponent Calculate(Containers.Driver.Driver driver, TimesheetPartModel timesheetPart, List<TimesheetPartModel> previousMonths)
		{
			TimesheetNettoAmountComponent timesheetNettoAmountComponent = new TimesheetNettoAmountComponent();
			// A null contract is allowed throughout: the helpers treat it as a resident employee
			// without PPK, new-order reduction or income costs.
			Containers.Driver.DriverContract driverContract = _driverContractReader.FindActiveContractOrFirstValidAfterDate(_month);
			decimal previousTaxBase = previousMonths.GetTaxBaseSummary(_month, _payDecemberInJanuary, driverContract);
			MonthPayroll modelForPart = _monthPayrollModel.GetModelForPart(driver, timesheetPart);
			// A part with no gross pay returns an all-zero component, so no tax, contributions or
			// PPK are recorded for it.
			if (modelForPart.GrossAmounts == 0.0M)
			{
				return timesheetNettoAmountComponent;
			}
			decimal leavesDeduction = GetLeavesDeduction(timesheetPart);
			decimal sickLeavesDeduction = GetSickLeavesDeduction(timesheetPart);
			timesheetNettoAmountComponent.ZusBase = modelForPart.GrossAmountsForZus;
			timesheetNettoAmountComponent.PitBase = modelForPart.GrossAmountsForPit;
			// Passing the component lets this call record EmployerPpk and IncomeCosts on it as a
			// side effect.
			decimal taxBaseForAmount = GetTaxBaseForAmount(driverContract, timesheetPart, modelForPart, leavesDeduction, sickLeavesDeduction, previousMonths, timesheetNettoAmountComponent);
			timesheetNettoAmountComponent.TaxBase = taxBaseForAmount;
			// The running yearly total (earlier months plus this part) decides how much of this
			// part falls above the second threshold; only the current part's own base is taxed.
			decimal totalTaxBase = Math.Round(previousTaxBase + taxBaseForAmount, 2, MidpointRounding.AwayFromZero);
			decimal roundedTaxBaseForAmount = Math.Round(taxBaseForAmount, 2, MidpointRounding.AwayFromZero);
			NetSalaryTaxBaseCalculator netSalaryTaxBaseCalculator = new NetSalaryTaxBaseCalculator();
			SplitedTaxBase splitedTaxBase = netSalaryTaxBaseCalculator.CalculateTaxBase(totalTaxBase, roundedTaxBaseForAmount, driverContract, allowTaxExempt: true);
			// The second edition applies from the start date onward, or earlier when the contract
			// opts in; it switches the rate from 17% to 12% and uses the contract-dependent
			// relief.
			bool isSecondEdition = _month >= SalaryCalculatorFactory.PolishOrderSecondLevelStartDate || (driverContract?.EnabledNewOrderSecondEdition ?? false);
			// Relief is granted only to resident, non-self-employed contracts that include the
			// tax-free amount; everyone else gets 0.
			decimal taxRelief = ((driverContract != null && driverContract.Type != DriverContractEntity.ContractType.SelfEmployment && driverContract.IncludeTaxFreeAmount && driverContract.HomelandTaxResidence) ? (isSecondEdition ? GetTaxRelifSecondLevel(driverContract) : TaxRelief) : 0.0M);
			timesheetNettoAmountComponent.TaxRelief = taxRelief;
			decimal taxPercentage = (isSecondEdition ? TaxPercentageNewOrder : TaxPercentage);
			// Foreign tax residents get the 20% rate whatever the edition.
			if (driverContract?.HomelandTaxResidence == false)
			{
				taxPercentage = TaxPercentageForForeignTaxResidence;
			}
			// Tax is rounded to whole units. Example: a first-threshold base of 5000 at 12% gives
			// 600, minus 300 relief gives 300; a base of 2000 gives 240 − 300 = −60, which the
			// next check raises to 0.
			decimal taxValue = Math.Round(splitedTaxBase.FirstThresholdTaxBase * taxPercentage + splitedTaxBase.SecondThresholdTaxBase * TaxSecondThresholdPercentage - taxRelief, 0, MidpointRounding.AwayFromZero);
			if (taxValue < 0M)
			{
				taxValue = 0M;
			}
			if (taxValue > 0M)
			{
				if (driverContract?.HomelandTaxResidence ?? true)
				{
					bool isTaxOldVersionDisabled = driverContract?.IsTaxOldVersionDisabled ?? false;
					// The older calculation is compared only while it can still apply: before the
					// second-level start date and unless the contract disables it.
					if (!(isTaxOldVersionDisabled || _month >= SalaryCalculatorFactory.PolishOrderSecondLevelStartDate))
					{
						TimesheetNettoAmountComponent beforeNewOrderComponent = new TimesheetNettoAmountComponent();
						NetSalaryCalculator netSalaryCalculator = new NetSalaryCalculator(_monthPayrollModel, _driverContractReader, _modelCreator);
						decimal beforeNewOrderTaxBase = GetBeforeNewOrderTaxBase(driverContract, timesheetPart, modelForPart, leavesDeduction, sickLeavesDeduction, previousMonths);
						decimal beforeNewOrderTax = netSalaryCalculator.CalculateTax(driverContract, modelForPart, beforeNewOrderTaxBase, GetHealthInsuraceBase(modelForPart, driverContract, leavesDeduction, sickLeavesDeduction, forTaxBase: true), previousTaxBase, beforeNewOrderComponent);
						// When the older rules give less tax, their tax base and relief replace
						// the new ones on the result, so the stored figures match the tax actually
						// charged.
						if (beforeNewOrderTax < taxValue)
						{
							taxValue = beforeNewOrderTax;
							timesheetNettoAmountComponent.TaxBase = beforeNewOrderTaxBase;
							timesheetNettoAmountComponent.TaxRelief = beforeNewOrderComponent.TaxRelief;
						}
					}
				}
			}
			decimal employeePpk = 0.0M;
			if ((driverContract?.HomelandTaxResidence ?? true) && (driverContract?.IsPpkEnabled ?? false))
			{
				// Employee PPK is a percentage of the ZUS gross, e.g. 5000 at PpkEmployee 2 gives
				// 100.00; foreign residents never pay it.
				employeePpk = Math.Round(modelForPart.GrossAmountsForZus * (driverContract.PpkEmployee / 100.0M), 2, MidpointRounding.AwayFromZero);
			}
			timesheetNettoAmountComponent.HealthInsurance = GetHealtInsurance(modelForPart, driverContract, leavesDeduction, sickLeavesDeduction, forTaxBase: false);
			// The social contribution call also stores pension, disability and medical amounts on
			// the component; negative net pay is clamped to zero below.
			decimal nettoAmount = modelForPart.GrossAmounts - taxValue - leavesDeduction - GetSocialContribution(modelForPart, driverContract, forTaxBase: false, leavesDeduction, sickLeavesDeduction, timesheetNettoAmountComponent) - timesheetNettoAmountComponent.HealthInsurance - employeePpk;
			if (nettoAmount < 0.0M)
			{
				nettoAmount = 0.0M;
			}
			timesheetNettoAmountComponent.BaseAmountLeavesReduction = leavesDeduction;
			timesheetNettoAmountComponent.TaxValue = taxValue;
			timesheetNettoAmountComponent.NettoAmount = nettoAmount;
			timesheetNettoAmountComponent.EmployeePpk = employeePpk;
			return timesheetNettoAmountComponent;
		}

		/// <summary>
		/// Without a contract, or before the cutoff month (one month earlier when December is paid
		/// in January), the full 300 relief applies; afterwards the contract's tax-free share picks
		/// 300, 150, 100 or 0.
		/// </summary>
		private decimal GetTaxRelifSecondLevel(Containers.Driver.DriverContract currentContract)
		{
			if (currentContract == null || (!_payDecemberInJanuary && _month < new DateTime(2023, 1, 1)) || (_payDecemberInJanuary && _month < new DateTime(2022, 12, 1)))
			{
				return TaxReliefSecondLevel;
			}
			if (currentContract.TaxFreeAmount == DriverContractEntity.TaxFreeAmountValue.Full)
			{
				return TaxReliefSecondLevel;
			}
			if (currentContract.TaxFreeAmount == DriverContractEntity.TaxFreeAmountValue.Half)
			{
				return 150M;
			}
			if (currentContract.TaxFreeAmount == DriverContractEntity.TaxFreeAmountValue.OneThird)
			{
				return 100M;
			}
			return 0.0M;
		}

		/// <summary>
		/// Temporarily clears IsNewOrderEnabled so GetTaxBaseForAmount skips the middle-class
		/// reduction, then restores the caller's value on the same contract object.
		/// </summary>
		private decimal GetBeforeNewOrderTaxBase(Containers.Driver.DriverContract contractForAmount, TimesheetPartModel timesheetPart, MonthPayroll monthPayroll, decimal leavesDeduction, decimal sickLeavesDeduction, List<TimesheetPartModel> previousMonths)
		{
			bool isNewOrderEnabled = contractForAmount?.IsNewOrderEnabled ?? false;
			if (contractForAmount != null)
			{
				contractForAmount.IsNewOrderEnabled = false;
			}
			decimal taxBaseForAmount = GetTaxBaseForAmount(contractForAmount, timesheetPart, monthPayroll, leavesDeduction, sickLeavesDeduction, previousMonths);
			if (contractForAmount != null)
			{
				contractForAmount.IsNewOrderEnabled = isNewOrderEnabled;
			}
			return taxBaseForAmount;
		}

		private decimal GetHealthInsuraceBase(MonthPayroll monthPayroll, Containers.Driver.DriverContract contract, decimal leavesDeduction, decimal sickLeavesDeduction, bool forTaxBase)
		{
			// If leave deductions exceed the health gross, the base is 0; otherwise the tax-base
			// variant of the social contribution is subtracted.
			decimal healthInsuranceBase = monthPayroll.GrossAmountsForHealth - leavesDeduction - sickLeavesDeduction;
			if (healthInsuranceBase < 0.0M)
			{
				return 0.0M;
			}
			return healthInsuranceBase - GetSocialContribution(monthPayroll, contract, forTaxBase, leavesDeduction, sickLeavesDeduction);
		}

		private decimal GetHealtInsurance(MonthPayroll monthPayroll, Containers.Driver.DriverContract contract, decimal leavesDeduction, decimal sickLeavesDeduction, bool forTaxBase)
		{
			decimal healthInsuranceBase = GetHealthInsuraceBase(monthPayroll, contract, leavesDeduction, sickLeavesDeduction, forTaxBase);
			// Example: a health base of 5000 with social contributions of 685.50 leaves 4314.50,
			// and 9% of that is 388.305, which rounds to 388.31.
			return Math.Round(healthInsuranceBase * HealthCareContribution, 2, MidpointRounding.AwayFromZero);
		}

		private decimal GetTaxBaseForAmount(Containers.Driver.DriverContract contractForAmount, TimesheetPartModel timesheetPart, MonthPayroll monthPayroll, decimal leavesDeduction, decimal sickLeavesDeduction, List<TimesheetPartModel> previousMonths, TimesheetNettoAmountComponent result = null)
		{
			GetNoTaxLeavesDeduction(timesheetPart);
			// Foreign residents get no income costs or employer pension share. Their base is the
			// PIT gross minus the leave deduction, or zero when PIT is not included.
			if (contractForAmount?.HomelandTaxResidence == false)
			{
				if (result != null)
				{
					result.EmployerPpk = 0.0M;
					result.IncomeCosts = 0.0M;
				}
				if (contractForAmount?.IncludePit == false)
				{
					return 0.0M;
				}
				decimal foreignTaxBase = monthPayroll.GrossAmountsForPit - leavesDeduction;
				if (foreignTaxBase < 0.0M)
				{
					return 0.0M;
				}
				return foreignTaxBase;
			}
			decimal middleClassReduction = 0.0M;
			// The reduction applies only to employment contracts with the new order enabled; a
			// null contract compares as null, not false, and is skipped.
			if (contractForAmount?.Type.IsCivilLawAgreementOrSelfEmployment() == false && contractForAmount.IsNewOrderEnabled)
			{
				decimal grossAmountsForPit = monthPayroll.GrossAmountsForPit;
				if (grossAmountsForPit >= 5701M && grossAmountsForPit <= 8549M)
				{
					// The lower band rises with pay. Example: 6000 gives 6000·12·0.0668 − 4566 =
					// 243.6, and 243.6 / 0.17 / 12 = 119.41 deducted from the base.
					decimal yearlyReduction = grossAmountsForPit * 12M * 0.0668M - 4566.0M;
					decimal monthlyReduction = yearlyReduction / 0.17M / 12.0M;
					middleClassReduction = Math.Round(monthlyReduction, 2, MidpointRounding.AwayFromZero);
				}
				if (grossAmountsForPit > 8549M && grossAmountsForPit <= 11141M)
				{
					// The upper band falls with pay. Example: 10000 gives −8820 + 9829 = 1009, and
					// 1009 / 0.17 / 12 = 494.61.
					decimal upperBandReduction = grossAmountsForPit * 12M * -0.0735M + 9829.0M;
					upperBandReduction = upperBandReduction / 0.17M / 12.0M;
					middleClassReduction = Math.Round(upperBandReduction, 2, MidpointRounding.AwayFromZero);
				}
			}
			decimal employerPpk = 0.0M;
			if (contractForAmount?.IsPpkEnabled == true)
			{
				employerPpk = Math.Round(monthPayroll.GrossAmountsForZus * (contractForAmount.PpkEmployer / 100.0M), 2, MidpointRounding.AwayFromZero);
			}
			// Computed before income costs because civil-law costs are a share of gross plus PPK
			// minus these contributions.
			decimal socialContribution = GetSocialContribution(monthPayroll, contractForAmount, forTaxBase: true, leavesDeduction, sickLeavesDeduction);
			decimal incomeCosts = 0.0M;
			if (contractForAmount == null || !contractForAmount.Type.IsCivilLawAgreementOrSelfEmployment())
			{
				// A null contract also enters this branch, but with no cost type it gets no income
				// costs.
				if (contractForAmount?.IncreasedTaxCosts == DriverContractEntity.TaxCostsType.Increased || contractForAmount?.IncreasedTaxCosts == DriverContractEntity.TaxCostsType.Normal)
				{
					incomeCosts = ((contractForAmount?.IncreasedTaxCosts == DriverContractEntity.TaxCostsType.Increased) ? IncreasedIncomeCosts : IncomeCosts);
				}
			}
			else if (contractForAmount.CivilLawIncomeCosts != DriverContractEntity.CivilLawCostsOfIncomeType.None)
			{
				decimal civilLawCostsBase = monthPayroll.GrossAmountsForPit + employerPpk - socialContribution;
				// Civil-law costs are 50% (Increased) or 20% of that base. Example: a base of 4000
				// gives 2000.00 or 800.00.
				incomeCosts = ((contractForAmount.CivilLawIncomeCosts == DriverContractEntity.CivilLawCostsOfIncomeType.Increased) ? Math.Round(civilLawCostsBase * 0.5M, 2, MidpointRounding.AwayFromZero) : Math.Round(civilLawCostsBase * 0.2M, 2, MidpointRounding.AwayFromZero));
			}
			if (result != null)
			{
				result.EmployerPpk = employerPpk;
				result.IncomeCosts = incomeCosts;
			}
			decimal employerPpkForTaxBase = employerPpk;
			// In NextMonth mode the tax base uses the employer PPK stored for the previous month's
			// part, or 0 if that part is absent, while the result still records this month's
			// amount.
			if (_ppkConfiguration == PpkTaxModeType.NextMonth)
			{
				decimal? previousMonthEmployerPpk = previousMonths.FirstOrDefault((TimesheetPartModel x) => x.MonthFirstDay == _month.AddMonths(-1))?.NettoAmountComponent?.EmployerPpk;
				employerPpkForTaxBase = ((!previousMonthEmployerPpk.HasValue) ? 0.0M : previousMonthEmployerPpk.GetValueOrDefault());
			}
			// Example: PIT gross 6000, no PPK or leave deduction, contributions 822.60, costs 250
			// and reduction 119.41 give 4807.99.
			decimal taxBase = monthPayroll.GrossAmountsForPit + employerPpkForTaxBase - leavesDeduction - socialContribution - incomeCosts - middleClassReduction;
			if (taxBase < 0.0M)
			{
				taxBase = 0.0M;
			}
			return taxBase;
		}

		private decimal GetLeavesDeduction(TimesheetPartModel timesheetPart)
		{
			// Leave pay is deducted only when the user both edited the leave amount and forced its
			// net value; otherwise it stays in the taxed gross.
			if (!timesheetPart.IsLeaveAmountModifiedByUser || !timesheetPart.ForceLeavesNettoValue)
			{
				return 0.0M;
			}
			decimal leavesDeduction = 0.0M;
			foreach (TimesheetAmountComponentBase item in timesheetPart.PartAmounts.SelectMany((TimesheetAmounts x) => x.AdditionalAmounts))
			{
				if (item.AmountComponentType == TimesheetAmountComponentType.AdditionForLeaveComponent && item is TimesheetAdditionForLeaveComponent timesheetAdditionForLeaveComponent && timesheetAdditionForLeaveComponent.DayType.IsLeaveDayType())
				{
					leavesDeduction += timesheetAdditionForLeaveComponent.Amount;
				}
			}
			return leavesDeduction;
		}

		private decimal GetSickLeavesDeduction(TimesheetPartModel timesheetPart)
		{
			// Same rule as leave deductions, but summing only sick-day additions and gated by the
			// sick-leave flags.
			if (!timesheetPart.IsSickLeaveAmountModifiedByUser || !timesheetPart.ForceSickLeavesNettoValue)
			{
				return 0.0M;
			}
			decimal sickLeavesDeduction = 0.0M;
			foreach (TimesheetAmountComponentBase item in timesheetPart.PartAmounts.SelectMany((TimesheetAmounts x) => x.AdditionalAmounts))
			{
				if (item.AmountComponentType == TimesheetAmountComponentType.AdditionForLeaveComponent && item is TimesheetAdditionForLeaveComponent timesheetAdditionForLeaveComponent && timesheetAdditionForLeaveComponent.DayType.IsSickDayType())
				{
					sickLeavesDeduction += timesheetAdditionForLeaveComponent.Amount;
				}
			}
			return sickLeavesDeduction;
		}

		private decimal GetNoTaxLeavesDeduction(TimesheetPartModel timesheetPart)
		{
			// Any user edit of the sick-leave amount yields 0; otherwise additions whose day type
			// is a no-health-tax sick day are summed.
			if (timesheetPart.IsSickLeaveAmountModifiedByUser)
			{
				return 0.0M;
			}
			decimal noTaxLeavesDeduction = 0.0M;
			foreach (TimesheetAmountComponentBase item in timesheetPart.PartAmounts.SelectMany((TimesheetAmounts x) => x.AdditionalAmounts))
			{
				if (item.AmountComponentType == TimesheetAmountComponentType.AdditionForLeaveComponent && item is TimesheetAdditionForLeaveComponent timesheetAdditionForLeaveComponent && timesheetAdditionForLeaveComponent.DayType.IsNoHealthTaxSickDayType())
				{
					noTaxLeavesDeduction += timesheetAdditionForLeaveComponent.Amount;
				}
			}
			return noTaxLeavesDeduction;
		}

		private decimal GetSocialContribution(MonthPayroll monthPayroll, Containers.Driver.DriverContract contract, bool forTaxBase, decimal leavesDeduction, decimal sickLeavesDeduction, TimesheetNettoAmountComponent result = null)
		{
			// Foreign residents have no contributions deducted from their tax base, but the
			// net-pay call (forTaxBase false) still charges them.
			if (forTaxBase && contract?.HomelandTaxResidence == false)
			{
				return 0.0M;
			}
			decimal zusBase = monthPayroll.GrossAmountsForZus;
			// For the tax base the ZUS gross is capped at PIT gross without sick leaves, then
			// reduced by the leave deduction and floored at zero.
			if (zusBase > monthPayroll.GrossAmountsForPitWithoutSickLeaves && forTaxBase)
			{
				zusBase = monthPayroll.GrossAmountsForPitWithoutSickLeaves;
			}
			if ((zusBase -= leavesDeduction) < 0.0M)
			{
				zusBase = 0.0M;
			}
			bool includeSocialInsurance = IncludeSocialInsurance(contract);
			bool includeSickInsurance = IncludeSickInsurance(contract);
			// Each rate is rounded separately. Example: a base of 5000 gives 488.00 + 75.00 +
			// 122.50 = 685.50.
			decimal pensionInsurance = (includeSocialInsurance ? Math.Round(zusBase * PensionInsuranceContribution, 2, MidpointRounding.AwayFromZero) : 0.0M);
			decimal disabilityInsurance = (includeSocialInsurance ? Math.Round(zusBase * DisabilityInsuranceContribution, 2, MidpointRounding.AwayFromZero) : 0.0M);
			decimal medicalInsurance = (includeSickInsurance ? Math.Round(zusBase * MedicalInsuranceContribution, 2, MidpointRounding.AwayFromZero) : 0.0M);
			if (result != null)
			{
				result.PensionInsurance = pensionInsurance;
				result.DisabilityInsurance = disabilityInsurance;
				result.MedicalInsurance = medicalInsurance;
			}
			return pensionInsurance + disabilityInsurance + medicalInsurance;
		}

		private bool IncludeSocialInsurance(Containers.Driver.DriverContract contract)
		{
			// Civil-law and self-employment contracts follow their own flag, resident employees
			// are always insured, and other or missing contracts fall back to the flag or false.
			if (contract != null && contract.Type.IsCivilLawAgreementOrSelfEmployment())
			{
				return contract?.IncludeSocialInsurance ?? false;
			}
			if (contract?.HomelandTaxResidence == true)
			{
				return true;
			}
			return contract?.IncludeSocialInsurance ?? false;
		}

		private bool IncludeSickInsurance(Containers.Driver.DriverContract contract)
		{
			// Same decision as IncludeSocialInsurance, applied to the sickness contribution flag.
			if (contract != null && contract.Type.IsCivilLawAgreementOrSelfEmployment())
			{
				return contract?.IncludeSickInsurance ?? false;
			}
			if (contract?.HomelandTaxResidence == true)
			{
				return true;
			}
			return contract?.IncludeSickInsurance ?? false;
		}
	}
}
