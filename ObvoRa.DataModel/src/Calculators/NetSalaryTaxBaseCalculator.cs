/*
 * Splits a tax base between the first and second tax thresholds, using the yearly running total to
 * decide how much of the current amount lies above the threshold, and optionally limits it by the
 * tax-exempt base.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Calculators
{
	public class SplitedTaxBase
	{
#pragma warning disable 1591

		public decimal FirstThresholdTaxBase { get; set; }

		public decimal SecondThresholdTaxBase { get; set; }
    
#pragma warning restore 1591
    }

    public class NetSalaryTaxBaseCalculator
	{
		private static readonly decimal TaxSecondThresholdBase = 120000M;

		private static readonly decimal TaxExemptBase = 85528M;

		public SplitedTaxBase CalculateTaxBase(decimal totalTaxBase, decimal currentTaxBase, DriverContract activeContract, bool allowTaxExempt)
		{
			// Foreign residents are taxed entirely in the first bracket, or not at all when PIT is
			// excluded.
			if (activeContract != null && !activeContract.HomelandTaxResidence)
			{
				return new SplitedTaxBase
				{
					FirstThresholdTaxBase = (activeContract.IncludePit ? currentTaxBase : 0.0M),
					SecondThresholdTaxBase = 0.0M
				};
			}
			decimal secondThresholdTaxBase = 0.0M;
			// Example: a total of 125000 and a current base of 8000 put 5000 in the second bracket
			// and 3000 in the first.
			if (activeContract?.IsSecondThresholdTaxEnabled == true && totalTaxBase > TaxSecondThresholdBase)
			{
				secondThresholdTaxBase = totalTaxBase - TaxSecondThresholdBase;
				if (secondThresholdTaxBase >= currentTaxBase)
				{
					secondThresholdTaxBase = currentTaxBase;
				}
				currentTaxBase -= secondThresholdTaxBase;
			}
			// Exempt contracts keep only the part of the total above 85528; for example, a total
			// of 90000 and a current base of 8000 leave 4472, and a total at or below the limit
			// leaves 0.
			if (allowTaxExempt && activeContract?.IsTaxExempt == true)
			{
				if (activeContract?.IsSecondThresholdTaxEnabled == true && totalTaxBase > TaxSecondThresholdBase)
				{
					totalTaxBase = TaxSecondThresholdBase;
				}
				decimal excessOverExemptBase = totalTaxBase - TaxExemptBase;
				if (excessOverExemptBase <= 0M)
				{
					currentTaxBase = 0.0M;
				}
				else if (excessOverExemptBase < currentTaxBase)
				{
					currentTaxBase = excessOverExemptBase;
				}
			}
			return new SplitedTaxBase
			{
				FirstThresholdTaxBase = currentTaxBase,
				SecondThresholdTaxBase = secondThresholdTaxBase
			};
		}
	
    }
}
