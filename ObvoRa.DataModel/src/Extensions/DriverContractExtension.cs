/*
 * Translates driver contracts between the business model (DriverContract with its rate, option,
 * leave and work-time parts) and the persistence entities, in both directions. ConvertToEntity
 * flattens a contract into one DriverContractEntity: each rate group becomes a list of typed rows,
 * each set of option flags becomes one row per enabled flag, and each annex becomes a child entity
 * by recursive conversion. ConvertToBusinessObject reverses this, finding rows by their type tag
 * and putting fresh default objects in place of absent rows or null lists. The tag given to a row
 * when writing is the key used to read it back, so every pairing in the write methods must stay
 * mirrored in the read methods. On the read side the contract, its work time, leave configuration
 * and option objects keep IsNotifying false while they are filled and get true afterwards,
 * children before the contract. The two public snapshot methods reuse the per-rate entity
 * conversions and then turn each result into a snapshot row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>
    /// Holds no fields. The private overloads of ConvertToEntity and ConvertToBusinessObject are
    /// chosen by the receiver type (rate group, option set, row list), so adding a new rate or
    /// option kind needs a matching write branch and read branch here.
    /// </summary>
    public static class DriverContractExtension
    {
        /// <summary>
        /// Converts <see cref="DriverContract"/> object to <see cref="DriverContractEntity"/> object.
        /// </summary>
        /// <param name="driverContract">DriverContract object, which should be converted.</param>
        /// <param name="driverId">Id of the driver, to whom modified contract belongs.</param>
        /// <returns>Converted <see cref="DriverContractEntity"/>.</returns>
        public static DriverContractEntity ConvertToEntity(this DriverContract driverContract, int? driverId)
        {
            // Fields are copied one to one except where noted. Annexes store a null EndDate
            // whatever the model holds. ParentContractId comes from the model's Parent and is null
            // for a top-level contract. The two tax-cost enums are stored as their int values, and
            // LeaveConfiguration and WorkTime are flattened into columns. LeaveConfiguration,
            // WorkTime, AdditionalRates, AdditionalRatesOptions, LumpSumRates and LumpSumOptions
            // are dereferenced without a null check, so a model with any of them null makes this
            // throw NullReferenceException.
            var contractEntity = new DriverContractEntity
                                 {
                                     DriverContractEntityId = driverContract.ContractId,
                                     DriverEntityId = driverId,
                                     StartDate = driverContract.StartDate,
                                     EndDate = driverContract.IsAnnex ? null : driverContract.EndDate,
                                     Rate = driverContract.ContractRate,
                                     NettoRate = driverContract.ContractNettoRate,
                                     AdditionalNettoRate = driverContract.AdditionalNettoRate,
                                     NettoType = driverContract.NettoType,
                                     IsNewOrderEnabled = driverContract.IsNewOrderEnabled,
                                     IncludeTaxFreeAmount = driverContract.IncludeTaxFreeAmount,
                                     TaxFreeAmount = driverContract.TaxFreeAmount,
                                     IsTaxOldVersionDisabled = driverContract.IsTaxOldVersionDisabled,
                                     IncreasedTaxCosts = (int)driverContract.IncreasedTaxCosts,
                                     CivilLawIncomeCosts = (int)driverContract.CivilLawIncomeCosts,
                                     IncludeSocialInsurance = driverContract.IncludeSocialInsurance,
                                     IncludeSickInsurance = driverContract.IncludeSickInsurance,
                                     IsTaxExempt = driverContract.IsTaxExempt,
                                     IsPpkEnabled = driverContract.IsPpkEnabled,
                                     PpkEmployee = driverContract.PpkEmployee,
                                     PpkEmployer = driverContract.PpkEmployer,
                                     IsMinimalRate = driverContract.IsMinimalContractRate,
                                     Settlement = driverContract.Settlement,
                                     WeekWorkTimeHours = driverContract.WeekWorkTimeHours,
                                     SkipForeignMinimalAmountCalculation = driverContract.SkipForeignMinimalAmountCalculation,
                                     SkipAllowanceForMinimalAmount = driverContract.SkipAllowanceForMinimalAmount,
                                     SkipAccommodationForMinimalAmount = driverContract.SkipAccommodationForMinimalAmount,
                                     DriverQualifications = driverContract.DriverQualifications,
                                     DriverQualificationsAustria = driverContract.DriverQualificationsAustria,
                                     DriverQualificationsBelgium = driverContract.DriverQualificationsBelgium,
                                     DriverQualificationsItaly = driverContract.DriverQualificationsItaly,
                                     DriverQualificationsLuxembourg = driverContract.DriverQualificationsLuxembourg,
                                     DriverQualificationsFinland = driverContract.DriverQualificationsFinland,
                                     DriverQualificationsDenmark = driverContract.DriverQualificationsDenmark,
                                     Type = driverContract.Type,
                                     PersonalScheduleMode = driverContract.PersonalScheduleMode,
                                     CalculateDutyInCivilLawAgreement = driverContract.CalculateDutyInCivilLawAgreement,
                                     MapActivityForCivilAgreement = driverContract.MapActivityForCivilAgreement,
                                     IsAnnex = driverContract.IsAnnex,
                                     AlimonyDeduction = driverContract.AlimonyDeduction,
                                     SkipAccommodationGeneration = driverContract.SkipAccommodationGeneration,
                                     SkipSanitarityGeneration = driverContract.SkipSanitarityGeneration,
                                     ParentContractId = driverContract.Parent?.ContractId,
                                     AdditionForDirtyWorkInAustria = driverContract.AdditionForDirtyWorkInAustria,
                                     AdditionForStrenuousWorkInAustria = driverContract.AdditionForStrenuousWorkInAustria,
                                     SecondAdditionForStrenuousWorkInAustria = driverContract.SecondAdditionForStrenuousWorkInAustria,
                                     AdditionForNightDutyInAustria = driverContract.AdditionForNightDutyInAustria,
                                     AdditionForNightShiftInAustria = driverContract.AdditionForNightShiftInAustria,
                                     EnabledNewOrderSecondEdition = driverContract.EnabledNewOrderSecondEdition,
                                     // Properties of DriverContractLeaveConfiguration
                                     InitialLeaveConfigurationDay = driverContract.LeaveConfiguration.InitialLeaveConfigurationDay,
                                     WorkYears = driverContract.LeaveConfiguration.WorkYears,
                                     DaysOfLeave = driverContract.LeaveConfiguration.DaysOfLeave,
                                     DaysOfLeaveAtTheRequest = driverContract.LeaveConfiguration.DaysOfLeaveAtTheRequest,
                                     DaysOfUsedLeave = driverContract.LeaveConfiguration.DaysOfUsedLeave,
                                     DaysOfOverdueLeave = driverContract.LeaveConfiguration.DaysOfOverdueLeave,
                                     // Properties of WorkTimeFraction
                                     WorkTimeNumeratorPart = driverContract.WorkTime.NumeratorPart,
                                     WorkTimeDenominatorPart = driverContract.WorkTime.DenominatorPart,
                                     AdditionalRates = driverContract.AdditionalRates.ConvertToEntity(driverContract.ContractId),
                                     AdditionalRatesSelectedOptions = driverContract.AdditionalRatesOptions.ConvertToEntity(),
                                     OvertimeAlwaysAs100 = driverContract.OvertimeAlwaysAs100,
                                     LumpSumRates = driverContract.LumpSumRates.ConvertToEntity(),
                                     LumpSumSelectedOptions = driverContract.LumpSumOptions.ConvertToEntity(),
                                     IsAdditionForLaundryEnabled = driverContract.IsAdditionForLaundryEnabled,
                                     AdditionForLaundry = driverContract.AdditionForLaundry,
                                     AdditionForLaundryType = driverContract.AdditionForLaundryType,
                                     IsDeductionForMedicalInsuranceEnabled = driverContract.IsDeductionForMedicalInsuranceEnabled,
                                     DeductionForMedicalInsurance = driverContract.DeductionForMedicalInsurance,
                                     IsSecondThresholdTaxEnabled = driverContract.IsSecondThresholdTaxEnabled,
                                     TaxBaseSummary = driverContract.TaxBaseSummary,
                                     HomelandTaxResidence = driverContract.HomelandTaxResidence,
                                     IncludePit = driverContract.IncludePit,
                                     ReduceMonthRate = driverContract.ReduceMonthRate,
                                     ReduceAdditionForLaundry = driverContract.ReduceAdditionForLaundry,
                                     ReduceContractDataForSickLeave = driverContract.ReduceContractDataForSickLeave,
                                     ReduceContractDataForLeave = driverContract.ReduceContractDataForLeave,
                                     ReduceContractDataForNotPaidLeave = driverContract.ReduceContractDataForNotPaidLeave,
                                     ReduceDeductionForSickLeave = driverContract.ReduceDeductionForSickLeave,
                                     ReduceDeductionForLeave = driverContract.ReduceDeductionForLeave,
                                     ReduceDeductionForNotPaidLeave = driverContract.ReduceDeductionForNotPaidLeave,
                                     SkipAccommodationInvoiceGeneration = driverContract.SkipAccommodationInvoiceGeneration,
                                     SkipSanitarityInvoiceGeneration = driverContract.SkipSanitarityInvoiceGeneration
            };
            // Annexes are converted after the initializer because ConvertAnnexesToEntity reads the
            // finished entity's DriverEntityId and DriverContractEntityId. Each annex goes through
            // ConvertToEntity again, so annexes of annexes are converted too. A null Annexes
            // collection makes the LINQ Select inside throw ArgumentNullException.
            contractEntity.Annexes = driverContract.Annexes.ConvertAnnexesToEntity(contractEntity);

            // The lump-sum and option rows are built without any contract id, so all four child
            // lists are stamped with the contract's id here. For example, a contract with
            // ContractId 42 and two enabled lump-sum options yields two option rows whose
            // DriverContractEntityId is 42. The additional-rate rows are already passed the id
            // when built, and this pass sets it again so all four lists follow the same rule.
            contractEntity.AdditionalRates.ForEach(rate => rate.DriverContractEntityId = driverContract.ContractId);
            contractEntity.AdditionalRatesSelectedOptions.ForEach(rate => rate.DriverContractEntityId = driverContract.ContractId);
            contractEntity.LumpSumRates.ForEach(rate => rate.DriverContractEntityId = driverContract.ContractId);
            contractEntity.LumpSumSelectedOptions.ForEach(rate => rate.DriverContractEntityId = driverContract.ContractId);

            return contractEntity;
        }

        /// <summary>
        /// Converts collection of <see cref="DriverContract"/> to collection of <see cref="DriverContractEntity"/>.
        /// </summary>
        /// <param name="annexes"><see cref="IEnumerable{T}" /> of <see cref="DriverContract"/>.</param>
        /// <param name="parent">Parent contract entity, to which the converted annexes belong.</param>
        /// <returns>Collection of <see cref="DriverContractEntity"/> with given <see cref="DriverContract"/>.</returns>
        private static List<DriverContractEntity> ConvertAnnexesToEntity(this IEnumerable<DriverContract> annexes, DriverContractEntity parent)
        {
            // Each annex is converted with the parent's driver id rather than one of its own, so
            // all annexes of a contract are tied to the same driver. ToList runs the conversion
            // now, so the loop below edits the same objects that are returned instead of ones a
            // later enumeration would build anew.
            var result = annexes.Select(x => x.ConvertToEntity(parent.DriverEntityId)).ToList();
            foreach (var entity in result)
            {
                // Overrides the ParentContractId that ConvertToEntity took from the annex's Parent
                // reference, so the link follows the entity actually being saved even when that
                // Parent is null or another object.
                entity.ParentContractId = parent.DriverContractEntityId;
            }

            return result;
        }

        /// <summary>
        /// Converts of <see cref="DriverAdditionalRates"/> to list of <see cref="DriverAdditionalRateEntity"/>.
        /// </summary>
        /// <param name="additionalRates"><see cref="DriverAdditionalRates"/> which should be converted.</param>
        /// <param name="contractId">Id of the <see cref="DriverAdditionalRateEntity"/> contract.</param>
        /// <returns>Converted <see cref="DriverAdditionalRateEntity"/>s.</returns>
        private static List<DriverAdditionalRateEntity> ConvertToEntity(this DriverAdditionalRates additionalRates, long contractId)
        {
            // Returns exactly eight rows, one per additional-rate kind in a fixed order, whether
            // or not a rate is used. The read side looks each row up by its RatesTypes value, not
            // by position, so this order does not matter for loading.
            return new List<DriverAdditionalRateEntity>
                   {
                       additionalRates.Duty50Rate.ConvertToEntity(contractId),
                       additionalRates.Duty100Rate.ConvertToEntity(contractId),
                       additionalRates.NightHoursRate.ConvertToEntity(contractId),
                       additionalRates.BonusRate.ConvertToEntity(contractId),
                       additionalRates.TasksOvertimeRate.ConvertToEntity(contractId),
                       additionalRates.DrivingHoursRate.ConvertToEntity(contractId),
                       additionalRates.EuWorkRate.ConvertToEntity(contractId),
                       additionalRates.RewardRate.ConvertToEntity(contractId)
                   };
        }

        /// <summary>
        /// Builds snapshot rows for the same eight rates as the private list conversion. contractId
        /// defaults to 0 when a caller has no contract id to give. Each rate passes through its
        /// ordinary entity conversion first, so any change to how a rate maps to
        /// DriverAdditionalRateEntity also shows up in its snapshot.
        /// </summary>
        public static List<DriverAdditionalRateSnapshotEntity> ConvertToSnapshotEntity(this DriverAdditionalRates additionalRates, long contractId = 0)
        {
            // The snapshot list keeps the same order of entries as the entity list, so a snapshot
            // and a saved contract cover the same rate kinds.
            return new List<DriverAdditionalRateSnapshotEntity>()
                   {
                       additionalRates.Duty50Rate.ConvertToEntity(contractId).ConvertToSnapshotEntity(),
                       additionalRates.Duty100Rate.ConvertToEntity(contractId).ConvertToSnapshotEntity(),
                       additionalRates.NightHoursRate.ConvertToEntity(contractId).ConvertToSnapshotEntity(),
                       additionalRates.BonusRate.ConvertToEntity(contractId).ConvertToSnapshotEntity(),
                       additionalRates.TasksOvertimeRate.ConvertToEntity(contractId).ConvertToSnapshotEntity(),
                       additionalRates.DrivingHoursRate.ConvertToEntity(contractId).ConvertToSnapshotEntity(),
                       additionalRates.EuWorkRate.ConvertToEntity(contractId).ConvertToSnapshotEntity(),
                       additionalRates.RewardRate.ConvertToEntity(contractId).ConvertToSnapshotEntity()
                   };
        }

        /// <summary>
        /// Converts <see cref="DriverLumpSumOptions" /> to list of <see cref="DriverLumpSumOptionEntity" />.
        /// </summary>
        /// <param name="lumpSumOptions"><see cref="DriverLumpSumOptions" /> which should be converted.</param>
        /// <returns>Converted <see cref="DriverLumpSumOptionEntity" />.</returns>
        private static List<DriverLumpSumOptionEntity> ConvertToEntity(this DriverLumpSumOptions lumpSumOptions)
        {
            // One row is added per flag that is true and none for a false flag, so all flags false
            // yields an empty list. For example, with ReduceRatesForLeave and ReduceDuty set, the
            // result is two rows: ReduceRateOfAbsenceForLeave, then ReduceDuty. The rows carry
            // only a Type, and ConvertToEntity for the contract stamps the contract id on them
            // afterwards.
            var lumpSumOptionEntities = new List<DriverLumpSumOptionEntity>();

            // Flag names and enum members differ here (ReduceRatesForLeave becomes
            // ReduceRateOfAbsenceForLeave), and the read side must test the same member to restore
            // the flag.
            if (lumpSumOptions.ReduceRatesForLeave)
            {
                lumpSumOptionEntities.Add(new DriverLumpSumOptionEntity { Type = DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceRateOfAbsenceForLeave });
            }

            if (lumpSumOptions.ReduceRatesForNotPaidLeave)
            {
                lumpSumOptionEntities.Add(new DriverLumpSumOptionEntity { Type = DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceRateOfAbsenceForNotPaidLeave });
            }

            if (lumpSumOptions.ReduceRatesForSickLeave)
            {
                lumpSumOptionEntities.Add(new DriverLumpSumOptionEntity { Type = DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceRateOfAbsenceForSickLeave });
            }

            if (lumpSumOptions.ReduceAdditionForEuWork)
            {
                lumpSumOptionEntities.Add(new DriverLumpSumOptionEntity { Type = DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceAdditionForEuWork });
            }

            // ReduceAllRates is stored as a row of its own like the others. The other flags are
            // written as they stand, neither cleared nor implied by it.
            if (lumpSumOptions.ReduceAllRates)
            {
                lumpSumOptionEntities.Add(new DriverLumpSumOptionEntity { Type = DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceAllRates });
            }

            // ReduceDuty, ReduceNightWork and ReduceOverhoures map to enum members of the same
            // name.
            if (lumpSumOptions.ReduceDuty)
            {
                lumpSumOptionEntities.Add(new DriverLumpSumOptionEntity { Type = DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceDuty });
            }

            if (lumpSumOptions.ReduceNightWork)
            {
                lumpSumOptionEntities.Add(new DriverLumpSumOptionEntity { Type = DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceNightWork });
            }

            if (lumpSumOptions.ReduceOverhoures)
            {
                lumpSumOptionEntities.Add(new DriverLumpSumOptionEntity { Type = DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceOverhoures });
            }

            // The row order follows the order of the checks above, not the order in which the
            // flags were set.
            return lumpSumOptionEntities;
        }

        /// <summary>
        /// Converts <see cref="DriverAdditionalRatesOptions" /> to list of <see cref="DriverAdditionalRatesOptionEntity" />.
        /// </summary>
        /// <param name="additionalRatesOptions"><see cref="DriverAdditionalRatesOptions" /> which should be converted.</param>
        /// <returns>Converted <see cref="DriverAdditionalRatesOptionEntity" />.</returns>
        private static List<DriverAdditionalRatesOptionEntity> ConvertToEntity(this DriverAdditionalRatesOptions additionalRatesOptions)
        {
            // Same scheme as the lump-sum option conversion: five flags, one row per true flag, an
            // empty list when none is set, and no contract id until ConvertToEntity for the
            // contract stamps it.
            var additionalRatesOptionEntities = new List<DriverAdditionalRatesOptionEntity>();

            // The three leave flags map to enum members prefixed ReduceAdditionalRates, while
            // ReduceBonusRate and ReduceRewardRate keep their names.
            if (additionalRatesOptions.ReduceRatesForLeave)
            {
                additionalRatesOptionEntities.Add(new DriverAdditionalRatesOptionEntity { Type = DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceAdditionalRatesForLeave });
            }

            if (additionalRatesOptions.ReduceRatesForNotPaidLeave)
            {
                additionalRatesOptionEntities.Add(new DriverAdditionalRatesOptionEntity { Type = DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceAdditionalRatesForNotPaidLeave });
            }

            if (additionalRatesOptions.ReduceRatesForSickLeave)
            {
                additionalRatesOptionEntities.Add(new DriverAdditionalRatesOptionEntity { Type = DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceAdditionalRatesForSickLeave });
            }

            if (additionalRatesOptions.ReduceBonusRate)
            {
                additionalRatesOptionEntities.Add(new DriverAdditionalRatesOptionEntity { Type = DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceBonusRate });
            }

            if (additionalRatesOptions.ReduceRewardRate)
            {
                additionalRatesOptionEntities.Add(new DriverAdditionalRatesOptionEntity { Type = DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceRewardRate });
            }

            return additionalRatesOptionEntities;
        }

        /// <summary>
        /// Converts <see cref="DriverLumpSumRates"/> to list of <see cref="DriverLumpSumRateEntity"/>.
        /// </summary>
        /// <param name="lumpSumRates"><see cref="DriverLumpSumRates"/> which should be converted.</param>
        /// <returns>Converted <see cref="DriverLumpSumRateEntity"/>.</returns>
        private static List<DriverLumpSumRateEntity> ConvertToEntity(this DriverLumpSumRates lumpSumRates)
        {
            // Returns nine rows, each built with its LumpSumTypes tag passed in. DutyRate is
            // tagged OvertimeRate and OvertimeRate is tagged DutyRate. ConvertToBusinessObject
            // reads the OvertimeRate tag into DutyRate and the DutyRate tag into OvertimeRate, so
            // each value returns to the property it came from. Changing only one side would swap
            // the two amounts on the next load.
            return new List<DriverLumpSumRateEntity>
                   {
                       lumpSumRates.AllRates.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.AllRates),
                       lumpSumRates.DutyFiftyPercentRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.DutyFiftyPercentRate),
                       lumpSumRates.DutyOneHundredRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.DutyOneHundredRate),
                       lumpSumRates.DutyRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.OvertimeRate),
                       lumpSumRates.NightRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.NightRate),
                       lumpSumRates.NightHourRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.NightHourRate),
                       lumpSumRates.OvertimeFiftyPercentRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.OvertimeFiftyPercentRate),
                       lumpSumRates.OvertimeOneHundredPercentRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.OvertimeOneHundredPercentRate),
                       lumpSumRates.OvertimeRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.DutyRate)
                   };
        }

        /// <summary>
        /// Produces snapshot rows for the same nine lump sums, with the same tags as the entity
        /// conversion, including the crossed DutyRate and OvertimeRate pairing, by converting each
        /// to an entity first. No contract id is attached by this method.
        /// </summary>
        public static List<DriverLumpSumRateSnapshotEntity> ConvertToSnapshotEntity(this DriverLumpSumRates lumpSumRates)
        {
            return new List<DriverLumpSumRateSnapshotEntity>()
                   {
                       lumpSumRates.AllRates.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.AllRates).ConvertToSnapshotEntity(),
                       lumpSumRates.DutyFiftyPercentRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.DutyFiftyPercentRate).ConvertToSnapshotEntity(),
                       lumpSumRates.DutyOneHundredRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.DutyOneHundredRate).ConvertToSnapshotEntity(),
                       lumpSumRates.DutyRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.OvertimeRate).ConvertToSnapshotEntity(),
                       lumpSumRates.NightRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.NightRate).ConvertToSnapshotEntity(),
                       lumpSumRates.NightHourRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.NightHourRate).ConvertToSnapshotEntity(),
                       lumpSumRates.OvertimeFiftyPercentRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.OvertimeFiftyPercentRate).ConvertToSnapshotEntity(),
                       lumpSumRates.OvertimeOneHundredPercentRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.OvertimeOneHundredPercentRate).ConvertToSnapshotEntity(),
                       lumpSumRates.OvertimeRate.ConvertToEntity(DriverLumpSumRateEntity.LumpSumTypes.DutyRate).ConvertToSnapshotEntity()
                   };
        }

        /// <summary>
        /// Converts <see cref="DriverContractEntity"/> object to <see cref="DriverContract"/> object.
        /// </summary>
        /// <param name="driverContractEntity">DriverContract entity object, which should be converted.</param>
        /// <returns>Converted <see cref="DriverContract"/>.</returns>
        public static DriverContract ConvertToBusinessObject(this DriverContractEntity driverContractEntity)
        {
            // A null entity gives null rather than an empty contract, so callers must handle null.
            // Below, null rate and option lists on a non-null entity become new default objects
            // instead of being passed on.
            if (driverContractEntity == null)
            {
                return null;
            }

            // IsNotifying is false from the first assignment and stays false until the end of the
            // method, after annexes and leave configuration are attached. A null Created becomes
            // DateTime.MinValue. IncreasedCivilLawCostsOfIncome and CivilLawIncomeCosts are both
            // filled from the single CivilLawIncomeCosts column. The int columns are cast back to
            // the entity's nested enum types, so a stored number outside an enum's members still
            // converts without error.
            var driverContract = new DriverContract
                                 {
                                     IsNotifying = false,
                                     ContractId = driverContractEntity.DriverContractEntityId,
                                     Created = driverContractEntity.Created ?? DateTime.MinValue,
                                     StartDate = driverContractEntity.StartDate,
                                     EndDate = driverContractEntity.EndDate,
                                     IsAnnex = driverContractEntity.IsAnnex,
                                     ContractRate = driverContractEntity.Rate,
                                     ContractNettoRate = driverContractEntity.NettoRate,
                                     IsMinimalContractRate = driverContractEntity.IsMinimalRate,
                                     AdditionalNettoRate = driverContractEntity.AdditionalNettoRate,
                                     NettoType = driverContractEntity.NettoType,
                                     IsNewOrderEnabled = driverContractEntity.IsNewOrderEnabled,
                                     IncludeTaxFreeAmount = driverContractEntity.IncludeTaxFreeAmount,
                                     TaxFreeAmount = driverContractEntity.TaxFreeAmount,
                                     IsTaxOldVersionDisabled = driverContractEntity.IsTaxOldVersionDisabled,
                                     IncreasedTaxCosts = (DriverContractEntity.TaxCostsType)driverContractEntity.IncreasedTaxCosts,
                                     IncreasedCivilLawCostsOfIncome = (DriverContractEntity.CivilLawCostsOfIncomeType)driverContractEntity.CivilLawIncomeCosts,
                                     CivilLawIncomeCosts = (DriverContractEntity.CivilLawCostsOfIncomeType)driverContractEntity.CivilLawIncomeCosts,
                                     IncludeSickInsurance = driverContractEntity.IncludeSickInsurance,
                                     IncludeSocialInsurance = driverContractEntity.IncludeSocialInsurance,
                                     IsTaxExempt = driverContractEntity.IsTaxExempt,
                                     IsPpkEnabled = driverContractEntity.IsPpkEnabled,
                                     PpkEmployee = driverContractEntity.PpkEmployee,
                                     PpkEmployer = driverContractEntity.PpkEmployer,
                                     Settlement = driverContractEntity.Settlement,
                                     WeekWorkTimeHours = driverContractEntity.WeekWorkTimeHours,
                                     SkipForeignMinimalAmountCalculation = driverContractEntity.SkipForeignMinimalAmountCalculation,
                                     SkipAllowanceForMinimalAmount = driverContractEntity.SkipAllowanceForMinimalAmount,
                                     SkipAccommodationForMinimalAmount = driverContractEntity.SkipAccommodationForMinimalAmount,
                                     DriverQualifications = driverContractEntity.DriverQualifications,
                                     DriverQualificationsAustria = driverContractEntity.DriverQualificationsAustria,
                                     DriverQualificationsBelgium = driverContractEntity.DriverQualificationsBelgium,
                                     DriverQualificationsItaly = driverContractEntity.DriverQualificationsItaly,
                                     DriverQualificationsLuxembourg = driverContractEntity.DriverQualificationsLuxembourg,
                                     DriverQualificationsFinland = driverContractEntity.DriverQualificationsFinland,
                                     DriverQualificationsDenmark = driverContractEntity.DriverQualificationsDenmark,
                                     Type = driverContractEntity.Type,
                                     PersonalScheduleMode = driverContractEntity.PersonalScheduleMode,
                                     AlimonyDeduction = driverContractEntity.AlimonyDeduction,
                                     SkipAccommodationGeneration = driverContractEntity.SkipAccommodationGeneration,
                                     CalculateDutyInCivilLawAgreement = driverContractEntity.CalculateDutyInCivilLawAgreement,
                                     MapActivityForCivilAgreement = driverContractEntity.MapActivityForCivilAgreement,
                                     AdditionForDirtyWorkInAustria = driverContractEntity.AdditionForDirtyWorkInAustria,
                                     AdditionForStrenuousWorkInAustria = driverContractEntity.AdditionForStrenuousWorkInAustria,
                                     SecondAdditionForStrenuousWorkInAustria = driverContractEntity.SecondAdditionForStrenuousWorkInAustria,
                                     AdditionForNightDutyInAustria = driverContractEntity.AdditionForNightDutyInAustria,
                                     AdditionForNightShiftInAustria = driverContractEntity.AdditionForNightShiftInAustria,
                                     EnabledNewOrderSecondEdition = driverContractEntity.EnabledNewOrderSecondEdition,
                                     WorkTime = new WorkTimeFraction
                                                {
                                                    IsNotifying = false,
                                                    DenominatorPart = driverContractEntity.WorkTimeDenominatorPart,
                                                    NumeratorPart = driverContractEntity.WorkTimeNumeratorPart
                                                },
                                     AdditionalRates = driverContractEntity.AdditionalRates == null ? new DriverAdditionalRates() : driverContractEntity.AdditionalRates.ConvertToBusinessObject(),
                                     AdditionalRatesOptions =
                                         driverContractEntity.AdditionalRatesSelectedOptions == null ? new DriverAdditionalRatesOptions() : driverContractEntity.AdditionalRatesSelectedOptions.ConvertToBusinessObject(),
                                     OvertimeAlwaysAs100 = driverContractEntity.OvertimeAlwaysAs100,
                                     LumpSumRates = driverContractEntity.LumpSumRates == null ? new DriverLumpSumRates() : driverContractEntity.LumpSumRates.ConvertToBusinessObject(),
                                     LumpSumOptions = driverContractEntity.LumpSumSelectedOptions == null ? new DriverLumpSumOptions() : driverContractEntity.LumpSumSelectedOptions.ConvertToBusinessObject(),
                                     IsAdditionForLaundryEnabled = driverContractEntity.IsAdditionForLaundryEnabled,
                                     AdditionForLaundry = driverContractEntity.AdditionForLaundry,
                                     AdditionForLaundryType = driverContractEntity.AdditionForLaundryType,
                                     IsDeductionForMedicalInsuranceEnabled = driverContractEntity.IsDeductionForMedicalInsuranceEnabled,
                                     DeductionForMedicalInsurance = driverContractEntity.DeductionForMedicalInsurance,
                                     IsSecondThresholdTaxEnabled = driverContractEntity.IsSecondThresholdTaxEnabled,
                                     TaxBaseSummary = driverContractEntity.TaxBaseSummary,
                                     HomelandTaxResidence = driverContractEntity.HomelandTaxResidence,
                                     IncludePit = driverContractEntity.IncludePit,
                                     ReduceMonthRate = driverContractEntity.ReduceMonthRate,
                                     ReduceAdditionForLaundry = driverContractEntity.ReduceAdditionForLaundry,
                                     ReduceContractDataForSickLeave = driverContractEntity.ReduceContractDataForSickLeave,
                                     ReduceContractDataForLeave = driverContractEntity.ReduceContractDataForLeave,
                                     ReduceContractDataForNotPaidLeave = driverContractEntity.ReduceContractDataForNotPaidLeave,
                                     ReduceDeductionForSickLeave = driverContractEntity.ReduceDeductionForSickLeave,
                                     ReduceDeductionForLeave = driverContractEntity.ReduceDeductionForLeave,
                                     ReduceDeductionForNotPaidLeave = driverContractEntity.ReduceDeductionForNotPaidLeave,
                                     SkipSanitarityGeneration = driverContractEntity.SkipSanitarityGeneration,
                                     SkipAccommodationInvoiceGeneration = driverContractEntity.SkipAccommodationInvoiceGeneration,
                                     SkipSanitarityInvoiceGeneration = driverContractEntity.SkipSanitarityInvoiceGeneration
                                 };
            // Annexes are converted recursively, given this contract as Parent, and sorted by
            // StartDate before RefreshAnnexEndDate runs on any of them. ConvertToEntity stores a
            // null EndDate for annexes, and RefreshAnnexEndDate is called only after this sort. A
            // null or empty Annexes list gives an empty list, never null.
            driverContract.Annexes = driverContractEntity.Annexes.ConvertToAnnexModel(driverContract).OrderBy(x => x.StartDate).ToList();
            // Runs after the sorted list is assigned to driverContract.Annexes, so during each
            // call an annex can already reach the whole ordered list through its Parent.
            driverContract.Annexes.ForEach(x => x.RefreshAnnexEndDate());
            // Built with IsNotifying false and switched on at the end of the method, together with
            // WorkTime and the contract itself.
            driverContract.LeaveConfiguration = new DriverContractLeaveConfiguration
                                                {
                                                    IsNotifying = false,
                                                    InitialLeaveConfigurationDay = driverContractEntity.InitialLeaveConfigurationDay,
                                                    WorkYears = driverContractEntity.WorkYears,
                                                    DaysOfLeave = driverContractEntity.DaysOfLeave,
                                                    DaysOfLeaveAtTheRequest = driverContractEntity.DaysOfLeaveAtTheRequest,
                                                    DaysOfOverdueLeave = driverContractEntity.DaysOfOverdueLeave,
                                                    DaysOfUsedLeave = driverContractEntity.DaysOfUsedLeave
                                                };
            // The children are switched on before the contract, so the contract's flag is the last
            // one set. The returned contract, its work time and its leave configuration all leave
            // with IsNotifying true.
            driverContract.WorkTime.IsNotifying = true;
            driverContract.LeaveConfiguration.IsNotifying = true;
            driverContract.IsNotifying = true;

            // Returned with every annex sorted by StartDate and pointing back to this object as
            // Parent.
            return driverContract;
        }

        /// <summary>
        /// Converts list of <see cref="DriverContractEntity"/> to list of <see cref="DriverContract"/>.
        /// </summary>
        /// <param name="entities">List of <see cref="DriverContractEntity"/> which should be converted.</param>
        /// <param name="parent">Parent of the current model annex</param>
        /// <returns>List of converted <see cref="DriverContract"/>.</returns>
        private static List<DriverContract> ConvertToAnnexModel(this List<DriverContractEntity> entities, DriverContract parent)
        {
            // Null and empty both give a new empty list, so a contract loaded without annexes has
            // a non-null Annexes list.
            if (entities == null || entities.Count == 0)
            {
                return new List<DriverContract>();
            }

            // Each annex passes through the full ConvertToBusinessObject, which already sets its
            // IsNotifying to true, so the loop turns it off again around the Parent assignment.
            // Annexes of annexes are converted by the same recursion.
            var annexes = entities.Select(x => x.ConvertToBusinessObject()).ToList();
            foreach (var annex in annexes)
            {
                // Turned off before Parent is assigned, so the assignment happens with the flag
                // false. ConvertToBusinessObject itself does not assign Parent, so this is where
                // the link is made.
                annex.IsNotifying = false;
                annex.Parent = parent;
                // Switched back on so each returned annex leaves with IsNotifying true, like the
                // top-level contract.
                annex.IsNotifying = true;
            }

            return annexes;
        }

        /// <summary>
        /// Converts list of <see cref="DriverLumpSumOptionEntity" /> to <see cref="DriverLumpSumOptions" />.
        /// </summary>
        /// <param name="entities">List of <see cref="DriverLumpSumOptionEntity" /> which should be converted.</param>
        /// <returns>Converted <see cref="DriverLumpSumOptions" />.</returns>
        private static DriverLumpSumOptions ConvertToBusinessObject(this List<DriverLumpSumOptionEntity> entities)
        {
            // Each flag is true when at least one row has its type. Rows with other types are
            // ignored, and duplicate rows set a flag only once, so a round trip through the write
            // side gives back the same flags. The list must not be null here: the caller checks
            // for null first, and calling Exists on a null list would throw
            // NullReferenceException.
            var driverLumpSumOptions = new DriverLumpSumOptions
                                       {
                                           IsNotifying = false,
                                           ReduceRatesForLeave = entities.Exists(entity => entity.Type == DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceRateOfAbsenceForLeave),
                                           ReduceRatesForNotPaidLeave = entities.Exists(entity => entity.Type == DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceRateOfAbsenceForNotPaidLeave),
                                           ReduceRatesForSickLeave = entities.Exists(entity => entity.Type == DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceRateOfAbsenceForSickLeave),
                                           ReduceAdditionForEuWork = entities.Exists(entity => entity.Type == DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceAdditionForEuWork),
                                           ReduceAllRates = entities.Exists(entity => entity.Type == DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceAllRates),
                                           ReduceDuty = entities.Exists(entity => entity.Type == DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceDuty),
                                           ReduceNightWork = entities.Exists(entity => entity.Type == DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceNightWork),
                                           ReduceOverhoures = entities.Exists(entity => entity.Type == DriverLumpSumOptionEntity.LumpSumOptionsTypes.ReduceOverhoures)
                                       };

            // Turned on only after all eight flags are assigned.
            driverLumpSumOptions.IsNotifying = true;

            return driverLumpSumOptions;
        }

        /// <summary>
        /// Converts list of <see cref="DriverAdditionalRatesOptionEntity" /> to <see cref="DriverAdditionalRatesOptions" />.
        /// </summary>
        /// <param name="entities">List of <see cref="DriverAdditionalRatesOptionEntity" /> which should be converted.</param>
        /// <returns>Converted <see cref="DriverAdditionalRatesOptions" />.</returns>
        private static DriverAdditionalRatesOptions ConvertToBusinessObject(this List<DriverAdditionalRatesOptionEntity> entities)
        {
            // Same rule as the lump-sum options: a flag is true when any row carries its type, so
            // an empty list gives all five flags false.
            var driverAdditionalRatesOptions = new DriverAdditionalRatesOptions
                                               {
                                                   IsNotifying = false,
                                                   ReduceRatesForLeave = entities.Exists(entity => entity.Type == DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceAdditionalRatesForLeave),
                                                   ReduceRatesForNotPaidLeave = entities.Exists(entity => entity.Type == DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceAdditionalRatesForNotPaidLeave),
                                                   ReduceRatesForSickLeave = entities.Exists(entity => entity.Type == DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceAdditionalRatesForSickLeave),
                                                   ReduceBonusRate = entities.Exists(entity => entity.Type == DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceBonusRate),
                                                   ReduceRewardRate = entities.Exists(entity => entity.Type == DriverAdditionalRatesOptionEntity.AdditionalRatesOptionsTypes.ReduceRewardRate)
                                               };

            driverAdditionalRatesOptions.IsNotifying = true;

            return driverAdditionalRatesOptions;
        }

        /// <summary>
        /// Converts list of <see cref="DriverAdditionalRateEntity"/> to <see cref="DriverAdditionalRates"/>.
        /// </summary>
        /// <param name="additionalRatesEntity">List of <see cref="DriverAdditionalRateEntity"/> which should be converted.</param>
        /// <returns>Converted <see cref="DriverAdditionalRates"/>.</returns>
        public static DriverAdditionalRates ConvertToBusinessObject(this List<DriverAdditionalRateEntity> additionalRatesEntity)
        {
            // Public, and a null list makes FirstOrDefault throw ArgumentNullException, so callers
            // must pass a list. Each of the eight rates is found by its RatesTypes value. A
            // missing row gives a new default rate object, and with duplicate rows only the first
            // row of a type is used.
            var driverAdditionalRates = new DriverAdditionalRates();

            // The lookups do not depend on list order, so the fixed order written by the entity
            // conversion is not needed when loading.
            var duty50RateEntity = additionalRatesEntity.FirstOrDefault(rate => rate.Type == DriverAdditionalRateEntity.RatesTypes.Duty50);
            driverAdditionalRates.Duty50Rate = duty50RateEntity == null ? new DriverDuty50AdditionalRate() : duty50RateEntity.ConvertToDriverDuty50Object();
            // IsNotifying is set to true on both paths, for a converted rate and for a new default
            // one alike.
            driverAdditionalRates.Duty50Rate.IsNotifying = true;

            var duty100RateEntity = additionalRatesEntity.FirstOrDefault(rate => rate.Type == DriverAdditionalRateEntity.RatesTypes.Duty100);
            driverAdditionalRates.Duty100Rate = duty100RateEntity == null ? new DriverDuty100AdditionalRate() : duty100RateEntity.ConvertToDriverDuty100Object();
            driverAdditionalRates.Duty100Rate.IsNotifying = true;

            var nightHoursRateEntity = additionalRatesEntity.FirstOrDefault(rate => rate.Type == DriverAdditionalRateEntity.RatesTypes.NightHours);
            driverAdditionalRates.NightHoursRate = nightHoursRateEntity == null ? new DriverNightHoursAdditionalRate() : nightHoursRateEntity.ConvertToDriverNightHoursObject();
            driverAdditionalRates.NightHoursRate.IsNotifying = true;

            var bonusRateEntity = additionalRatesEntity.FirstOrDefault(rate => rate.Type == DriverAdditionalRateEntity.RatesTypes.Bonus);
            driverAdditionalRates.BonusRate = bonusRateEntity == null ? new DriverBonusAdditionalRate() : bonusRateEntity.ConvertToDriverBonusObject();
            driverAdditionalRates.BonusRate.IsNotifying = true;

            var taskOvertimeRateEntity = additionalRatesEntity.FirstOrDefault(rate => rate.Type == DriverAdditionalRateEntity.RatesTypes.TasksOvertime);
            driverAdditionalRates.TasksOvertimeRate = taskOvertimeRateEntity == null ? new DriverTasksOvertimeAdditionalRate() : taskOvertimeRateEntity.ConvertToDriverTasksOvertimeObject();
            driverAdditionalRates.TasksOvertimeRate.IsNotifying = true;

            var drivingHoursRateEntity = additionalRatesEntity.FirstOrDefault(rate => rate.Type == DriverAdditionalRateEntity.RatesTypes.DrivingHours);
            driverAdditionalRates.DrivingHoursRate = drivingHoursRateEntity == null ? new DriverDrivingHoursAdditionalRate() : drivingHoursRateEntity.ConvertToDriverDrivingHoursObject();
            driverAdditionalRates.DrivingHoursRate.IsNotifying = true;

            // Rows tagged EuWorkHours come back as a DriverEuWorkAdditionalData object, unlike the
            // other seven, which come back as rate objects.
            var euWorkRateEntity = additionalRatesEntity.FirstOrDefault(rate => rate.Type == DriverAdditionalRateEntity.RatesTypes.EuWorkHours);
            driverAdditionalRates.EuWorkRate = euWorkRateEntity == null ? new DriverEuWorkAdditionalData() : euWorkRateEntity.ConvertToDriverEUWorkObject();
            driverAdditionalRates.EuWorkRate.IsNotifying = true;

            var rewardRateEntity = additionalRatesEntity.FirstOrDefault(rate => rate.Type == DriverAdditionalRateEntity.RatesTypes.Reward);
            driverAdditionalRates.RewardRate = rewardRateEntity == null ? new DriverRewardAdditionalRate() : rewardRateEntity.ConvertToDriverRewardObject();
            driverAdditionalRates.RewardRate.IsNotifying = true;

            return driverAdditionalRates;
        }

        /// <summary>
        /// Converts <see cref="DriverLumpSumRateEntity"/> to <see cref="DriverLumpSumRates"/>.
        /// </summary>
        /// <param name="lumpSumRatesEntities">List of <see cref="DriverLumpSumRateEntity"/> which should be converted.</param>
        /// <returns>The converted <see cref="DriverLumpSumRates"/>.</returns>
        public static DriverLumpSumRates ConvertToBusinessObject(this List<DriverLumpSumRateEntity> lumpSumRatesEntities)
        {
            // Same lookup rule as the additional rates: one row per LumpSumTypes value, the first
            // match wins, a missing tag gives a fresh default, and the list must not be null.
            // AllRates, DutyRate, NightRate and OvertimeRate become DriverAmountLumpSum objects,
            // and the other five become DriverTimeLumpSum objects.
            var driverLumpSumRates = new DriverLumpSumRates();

            var allRatesEntity = lumpSumRatesEntities.FirstOrDefault(rate => rate.Type == DriverLumpSumRateEntity.LumpSumTypes.AllRates);
            driverLumpSumRates.AllRates = allRatesEntity == null ? new DriverAmountLumpSum() : allRatesEntity.ConvertToAmountLumpSumObject();
            driverLumpSumRates.AllRates.IsNotifying = true;

            var dutyFiftyPercentRate = lumpSumRatesEntities.FirstOrDefault(rate => rate.Type == DriverLumpSumRateEntity.LumpSumTypes.DutyFiftyPercentRate);
            driverLumpSumRates.DutyFiftyPercentRate = dutyFiftyPercentRate == null ? new DriverTimeLumpSum() : dutyFiftyPercentRate.ConvertToTimeLumpSumObject();
            driverLumpSumRates.DutyFiftyPercentRate.IsNotifying = true;

            var dutyOneHundredPercentRate = lumpSumRatesEntities.FirstOrDefault(rate => rate.Type == DriverLumpSumRateEntity.LumpSumTypes.DutyOneHundredRate);
            driverLumpSumRates.DutyOneHundredRate = dutyOneHundredPercentRate == null ? new DriverTimeLumpSum() : dutyOneHundredPercentRate.ConvertToTimeLumpSumObject();
            driverLumpSumRates.DutyOneHundredRate.IsNotifying = true;

            // The OvertimeRate tag fills DutyRate, mirroring the write side, which tags DutyRate
            // as OvertimeRate.
            var dutyEntity = lumpSumRatesEntities.FirstOrDefault(rate => rate.Type == DriverLumpSumRateEntity.LumpSumTypes.OvertimeRate);
            driverLumpSumRates.DutyRate = dutyEntity == null ? new DriverAmountLumpSum() : dutyEntity.ConvertToAmountLumpSumObject();
            driverLumpSumRates.DutyRate.IsNotifying = true;

            var nightRateEntity = lumpSumRatesEntities.FirstOrDefault(rate => rate.Type == DriverLumpSumRateEntity.LumpSumTypes.NightRate);
            driverLumpSumRates.NightRate = nightRateEntity == null ? new DriverAmountLumpSum() : nightRateEntity.ConvertToAmountLumpSumObject();
            driverLumpSumRates.NightRate.IsNotifying = true;

            var nightHourRateEntity = lumpSumRatesEntities.FirstOrDefault(rate => rate.Type == DriverLumpSumRateEntity.LumpSumTypes.NightHourRate);
            driverLumpSumRates.NightHourRate = nightHourRateEntity == null ? new DriverTimeLumpSum() : nightHourRateEntity.ConvertToTimeLumpSumObject();
            driverLumpSumRates.NightHourRate.IsNotifying = true;

            var overTimeFiftyPercentRateEntity = lumpSumRatesEntities.FirstOrDefault(rate => rate.Type == DriverLumpSumRateEntity.LumpSumTypes.OvertimeFiftyPercentRate);
            driverLumpSumRates.OvertimeFiftyPercentRate = overTimeFiftyPercentRateEntity == null ? new DriverTimeLumpSum() : overTimeFiftyPercentRateEntity.ConvertToTimeLumpSumObject();
            driverLumpSumRates.OvertimeFiftyPercentRate.IsNotifying = true;

            var overTimeOneHundredPercentRateEntity = lumpSumRatesEntities.FirstOrDefault(rate => rate.Type == DriverLumpSumRateEntity.LumpSumTypes.OvertimeOneHundredPercentRate);
            driverLumpSumRates.OvertimeOneHundredPercentRate = overTimeOneHundredPercentRateEntity == null ? new DriverTimeLumpSum() : overTimeOneHundredPercentRateEntity.ConvertToTimeLumpSumObject();
            driverLumpSumRates.OvertimeOneHundredPercentRate.IsNotifying = true;

            // The DutyRate tag fills OvertimeRate. For example, an OvertimeRate written by
            // ConvertToEntity carries the DutyRate tag and is read back here into OvertimeRate
            // again.
            var overTimeRateEntity = lumpSumRatesEntities.FirstOrDefault(rate => rate.Type == DriverLumpSumRateEntity.LumpSumTypes.DutyRate);
            driverLumpSumRates.OvertimeRate = overTimeRateEntity == null ? new DriverAmountLumpSum() : overTimeRateEntity.ConvertToAmountLumpSumObject();
            driverLumpSumRates.OvertimeRate.IsNotifying = true;

            return driverLumpSumRates;
        }
    }
}
