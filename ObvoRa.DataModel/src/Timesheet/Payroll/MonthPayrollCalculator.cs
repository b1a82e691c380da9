/*
 * Builds a MonthPayroll for one driver's timesheet part by working on a copy of the part, settling
 * lump sums on it when a settlement model is present, and deriving the gross total and its ZUS,
 * health and PIT bases. Sick-leave additions are taken out of the gross. Trip costs and trip or
 * Europe part sums are deducted from the ZUS base only when it is above the average pay, and the
 * base is never pushed below that pay. The PIT base is cut by trip costs and, for homeland tax
 * residents, by further trip and Europe amounts supplied by the caller.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using System;
using System.Linq;
using ObvoRa.DataModel.AppInfo;

namespace ObvoRa.DataModel.Timesheet.Payroll
{
    public class MonthPayrollCalculator
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;
        private readonly LumpSumSettlementModel _settlementModel;
        private readonly DateTime _europeModeStartTime;

        public MonthPayrollCalculator(IModelCreator modelCreator,
                                      TimesheetConfiguration timesheetConfiguration,
                                      LumpSumSettlementModel settlementModel)
        {
            _timesheetConfiguration = timesheetConfiguration;
            _settlementModel = settlementModel;
            _europeModeStartTime = modelCreator.Create<TripPartEuropeModeStartFromConfiguration>().Value;
        }

        public MonthPayroll GetModelForPart(Driver driver,
                                            TimesheetPartModel timesheetPart,
                                            bool payDecemberInJanuary,
                                            decimal tripForeignPartsSum,
                                            decimal europePartsSum,
                                            decimal europePartsPitSum,
                                            decimal tripPolishPartsSum,
                                            decimal tripCosts)
        {
            // Settlement and all sums run on copiedPart, while the average pay below still reads
            // the month from the passed part.
            var copiedPart = timesheetPart.Copy();

            var averageSalaryModel = new AverageSalaryModel(UnityContainerHelper.ResolveType<IApplicationInfo>(),payDecemberInJanuary);

            // A null settlement model skips lump-sum settlement, and the amounts are summed as
            // they stand.
            if (_settlementModel != null)
            {
                _settlementModel.InitModelForTimesheet(driver, copiedPart, _timesheetConfiguration.ShowAmountsCoveredByLumpsum);
                copiedPart.SettleLumpSum(driver, _settlementModel, _timesheetConfiguration.EuWorkAdditionalPaymentSplitProportionally,_timesheetConfiguration);
            }

            // Negative trip costs are treated as zero so they cannot raise the PIT base or the ZUS
            // base.
            if (tripCosts < 0)
                tripCosts = 0;

            var gross = copiedPart.PartAmounts.Sum(x => x.AmountToPay);

            var sickLeaves = GetSickLeaves(copiedPart);
            var healthSickLeaves = GetNoHealthTaxSickLeaves(copiedPart);

            if (gross < 0)
                gross = 0;

            // Both sick-leave sums are taken out here; the two helpers select disjoint leave
            // components, so none is subtracted twice.
            var grossWithoutLeaves = gross - sickLeaves - healthSickLeaves;

            if (grossWithoutLeaves < 0)
                grossWithoutLeaves = 0;

            var averagePay = averageSalaryModel.GetAverageSalaryForDate(timesheetPart.MonthFirstDay);
            var grossForZus = grossWithoutLeaves;
            // Example: grossWithoutLeaves 9000, average pay 6935, trip costs 500, and trip plus
            // Europe sums of 1800 on a contract that is not self-employment give 9000 - 500 - 1800
            // = 6700. That is raised back to 6935. A gross at or below the average pay keeps its
            // value, with no deductions.
            if (grossForZus > averagePay)
            {
                grossForZus -= tripCosts;

                // Trip and Europe sums are deducted if any contract in the part is not
                // self-employment, not only when all of them are.
                if (copiedPart.PartAmounts.Any(x => x.Contract.Type != DriverContractEntity.ContractType.SelfEmployment))
                {
                    grossForZus -= tripForeignPartsSum + europePartsSum;
                }

                if (grossForZus < averagePay)
                    grossForZus = averagePay;
            }

            // The health base adds back only the ordinary sick leaves, not those of a
            // no-health-tax sick day type.
            var grossForHealth = grossForZus + sickLeaves;

            // This difference uses the full gross, so sick leaves also count toward the ZUS
            // reduction.
            var taxableAmountDiffZus = gross - grossForZus;

            var grossForPit = gross - tripCosts;

            // The further PIT deductions apply only when every contract has homeland tax
            // residence.
            if (copiedPart.PartAmounts.All(x => x.Contract.HomelandTaxResidence))
            {
                if (copiedPart.PartAmounts.Any(x => !x.Contract.Type.IsCivilLawAgreementOrSelfEmployment()))
                {
                    // Thirty percent of the foreign trip sum, rounded half away from zero to
                    // cents: 1234.55 gives 370.365, which is deducted as 370.37.
                    grossForPit -= Math.Round(tripForeignPartsSum * 0.3M, 2, MidpointRounding.AwayFromZero);
                }
                if (copiedPart.PartAmounts.Any(x => x.Contract.Type != DriverContractEntity.ContractType.SelfEmployment))
                {
                    grossForPit -= europePartsPitSum;
                }
            }

            // This sick-leave-free PIT base is what GetRewardA to GetRewardD compare with the ZUS
            // base.
            var grossForPitReward = grossForPit - sickLeaves - healthSickLeaves;
            if (grossForPit < 0)
                grossForPit = 0;

            if (grossForPitReward < 0)
                grossForPitReward = 0;

            var taxableAmountDiffPit = gross - grossForPit;

            // EU work amounts are summed from each amount's additional components; an amount
            // without such a component adds zero.
            var euWorkToPay = copiedPart.PartAmounts.Sum(x => x.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetEuWorkToPayAmountComponent>()?.Amount ?? 0.0M);

            // ZusReduction and PitReduction are floored at zero, so a base above the gross never
            // yields a negative reduction.
            return new MonthPayroll
            {
                Driver = driver,
                Month = timesheetPart.MonthFirstDay,
                GrossAmounts = gross,
                GrossAmountsWithoutLeaves = gross - sickLeaves - healthSickLeaves,
                TripPartsSum = tripForeignPartsSum,
                TripCosts = tripCosts,
                AveragePay = averagePay,
                EuropePartsSum = europePartsSum,
                EuropePartPitSum = europePartsPitSum,
                EuWorkToPay = euWorkToPay,
                ZusReduction = taxableAmountDiffZus > 0.0M ? taxableAmountDiffZus : 0,
                PitReduction = taxableAmountDiffPit > 0.0M ? taxableAmountDiffPit : 0,
                PolishTripsSum = tripPolishPartsSum,
                GrossAmountsForZus = grossForZus,
                GrossAmountsForPit = grossForPit,
                GrossAmountsForHealth = grossForHealth,
                GrossAmountsForPitWithoutSickLeaves = grossForPitReward
            };
        }

        /// <summary>
        /// Sums leave-addition components across all amounts of the part whose day type is a sick
        /// day but not a no-health-tax sick day; components of that type that fail the cast are
        /// skipped.
        /// </summary>
        private decimal GetSickLeaves(TimesheetPartModel timesheetPart)
        {
            var diff = 0.0M;
            foreach (var timesheetPartPartAmount in timesheetPart.PartAmounts.SelectMany(x => x.AdditionalAmounts))
            {
                if (timesheetPartPartAmount.AmountComponentType == DataAccess.Entities.TimesheetAmountComponentType.AdditionForLeaveComponent)
                {
                    var componentAmounts = timesheetPartPartAmount as TimesheetAdditionForLeaveComponent;
                    if (componentAmounts != null && componentAmounts.DayType.IsSickDayType() && !componentAmounts.DayType.IsNoHealthTaxSickDayType())
                    {
                        diff += componentAmounts.Amount;
                    }

                }
            }

            return diff;
        }
        /// <summary>
        /// Counterpart of GetSickLeaves that sums only the no-health-tax sick days, so the two
        /// totals never overlap.
        /// </summary>
        private decimal GetNoHealthTaxSickLeaves(TimesheetPartModel timesheetPart)
        {
            var diff = 0.0M;
            foreach (var timesheetPartPartAmount in timesheetPart.PartAmounts.SelectMany(x => x.AdditionalAmounts))
            {
                if (timesheetPartPartAmount.AmountComponentType == DataAccess.Entities.TimesheetAmountComponentType.AdditionForLeaveComponent)
                {
                    var componentAmounts = timesheetPartPartAmount as TimesheetAdditionForLeaveComponent;
                    if (componentAmounts != null && componentAmounts.DayType.IsNoHealthTaxSickDayType())
                    {
                        diff += componentAmounts.Amount;
                    }

                }
            }

            return diff;
        }
    }
}
