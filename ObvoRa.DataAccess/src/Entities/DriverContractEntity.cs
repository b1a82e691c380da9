/*
 * Holds one driver contract's settings as a class with public get/set properties, plus nested
 * enums for the values those properties can take. The settings cover dates, leave day counts,
 * rates, tax and insurance switches, per-country qualification picks and flags that turn
 * generation steps off. Value equality covers the scalar properties: the typed Equals compares
 * them one by one, and GetHashCode folds the same set into one int, so instances that compare
 * equal hash alike. Linked objects count only through their id properties, or not at all. Most
 * enum members carry a LocalizedDescription attribute that names a key in the localization
 * Resources class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;
using static ObvoRa.Localization.Properties.Resources;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Annex links go both ways: ParentContractId and ParentContract point from an annex to its
    /// contract, and Annexes lists the annexes of a contract. IsAnnex is a separate flag that no
    /// code in this class keeps in step with those links. Equality comes from IEquatable plus the
    /// two overrides below. Equals never calls base.Equals, so members inherited from
    /// EntityDefaultFieldsWithCustomerId play no part in it.
    /// </summary>
    public class DriverContractEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriverContractEntity>
    {
        /// <summary>
        /// Compared first in Equals and used to seed the hash. An equal id alone does not make two
        /// instances equal; every other listed field must match too.
        /// </summary>
        public long DriverContractEntityId { get; set; }

        public DateTime StartDate { get; set; }

        /// <summary>
        /// Equals on the nullable treats two nulls as equal and a null against a date as unequal. A
        /// null contributes 0 to the hash.
        /// </summary>
        public DateTime? EndDate { get; set; }

        public DateTime InitialLeaveConfigurationDay { get; set; }

        public int WorkYears { get; set; }

        public int DaysOfOverdueLeave { get; set; }

        public int DaysOfLeave { get; set; }

        public int DaysOfLeaveAtTheRequest { get; set; }

        public int DaysOfUsedLeave { get; set; }

        /// <summary>
        /// Kept as two separate ints, and Equals compares the parts rather than the fraction, so 1
        /// over 2 and 2 over 4 count as different contracts.
        /// </summary>
        public int WorkTimeNumeratorPart { get; set; }

        public int WorkTimeDenominatorPart { get; set; }

        public int WeekWorkTimeHours { get; set; }

        public bool ReduceMonthRate { get; set; }

        /// <summary>
        /// Compared with the decimal == operator, which compares numeric value and ignores trailing
        /// zeros, so 100.0 and 100.00 count as equal.
        /// </summary>
        public decimal Rate { get; set; }

        public NettoRateType NettoType { get; set; }

        /// <summary>
        /// The lifted == on this nullable decimal makes null equal only to null, and a null value
        /// adds 0 to the hash; AdditionalNettoRate and TaxBaseSummary behave the same way.
        /// </summary>
        public decimal? NettoRate { get; set; }

        public decimal? AdditionalNettoRate { get; set; }

        public bool IsNewOrderEnabled { get; set; }

        public bool IsTaxExempt { get; set; }

        public bool IncludeSickInsurance { get; set; }

        public bool IncludeSocialInsurance { get; set; }

        public bool IncludePit { get; set; }

        public int CivilLawIncomeCosts { get; set; }

        public int IncreasedTaxCosts { get; set; }

        public bool IncludeTaxFreeAmount { get; set; }

        /// <summary>
        /// A new instance holds Full until this is set, because Full is the zero member of
        /// TaxFreeAmountValue.
        /// </summary>
        public TaxFreeAmountValue TaxFreeAmount { get; set; }

        public bool IsTaxOldVersionDisabled { get; set; }

        public bool IsPpkEnabled { get; set; }

        public decimal PpkEmployee { get; set; }

        public decimal PpkEmployer { get; set; }

        public bool HomelandTaxResidence { get; set; }

        public bool IsAdditionForLaundryEnabled { get; set; }

        public decimal AdditionForLaundry { get; set; }

        public bool ReduceAdditionForLaundry { get; set; }

        /// <summary>
        /// A new instance holds Day until this is set, because Day is the zero member of
        /// AdditionType.
        /// </summary>
        public AdditionType AdditionForLaundryType { get; set; }

        public bool IsDeductionForMedicalInsuranceEnabled { get; set; }

        public decimal DeductionForMedicalInsurance { get; set; }

        public bool IsMinimalRate { get; set; }

        /// <summary>
        /// Neither compared nor hashed; only DriverEntityId takes part. Two contracts with the same
        /// driver id therefore compare equal whatever object, loaded or not, sits here.
        /// </summary>
        public virtual DriverEntity Driver { get; set; }

        /// <summary>
        /// Type and Settlement both start at NotSet, value 0, on a new instance.
        /// </summary>
        public ContractType Type { get; set; }

        public SettlementType Settlement { get; set; }

        /// <summary>
        /// Each country has its own qualification property and enum. Their NotSet is -1, not 0, so
        /// a fresh instance holds 0 in each. For France 0 is VehiclesTo3Comma5, for Denmark
        /// CarriageOfGoods and for Czech RegularDriver. For Austria, Belgium, Italy, Luxembourg and
        /// Finland, 0 names no member at all.
        /// </summary>
        public FranceDriverQualificationsType DriverQualifications { get; set; }

        public AustriaDriverQualificationsType DriverQualificationsAustria { get; set; }

        public BelgiumDriverQualificationsType DriverQualificationsBelgium { get; set; }

        public ItalyDriverQualificationsType DriverQualificationsItaly { get; set; }

        public LuxembourgDriverQualificationsType DriverQualificationsLuxembourg { get; set; }

        public FinlandDriverQualificationsType DriverQualificationsFinland { get; set; }

        public DenmarkDriverQualificationsType DriverQualificationsDenmark { get; set; }

        public CzechDriverQualificationsType DriverQualificationsCzech { get; set; }

        public bool SkipForeignMinimalAmountCalculation { get; set; }

        public bool SkipAllowanceForMinimalAmount { get; set; }

        public bool SkipAccommodationForMinimalAmount { get; set; }

        public bool PersonalScheduleMode { get; set; }

        public bool CalculateDutyInCivilLawAgreement { get; set; }

        public bool IsAnnex { get; set; }

        public bool AlimonyDeduction { get; set; }

        public bool SkipAccommodationGeneration { get; set; }

        public bool SkipSanitarityGeneration { get; set; }

        public bool SkipSanitarityInvoiceGeneration { get; set; }

        public bool SkipAccommodationInvoiceGeneration { get; set; }

        public bool IsTemplate { get; set; }

        /// <summary>
        /// Nullable id that stands in for Driver in Equals and GetHashCode; a null here equals only
        /// another null and hashes to 0.
        /// </summary>
        public int? DriverEntityId { get; set; }

        /// <summary>
        /// None of the four lists is compared or hashed. None is created here either, so each one
        /// is null on a new instance until something assigns it.
        /// </summary>
        public virtual List<DriverLumpSumRateEntity> LumpSumRates { get; set; }

        public virtual List<DriverLumpSumOptionEntity> LumpSumSelectedOptions { get; set; }

        public virtual List<DriverAdditionalRateEntity> AdditionalRates { get; set; }

        public virtual List<DriverAdditionalRatesOptionEntity> AdditionalRatesSelectedOptions { get; set; }

        public bool OvertimeAlwaysAs100 { get; set; }

        public bool MapActivityForCivilAgreement { get; set; }

        public bool AdditionForDirtyWorkInAustria { get; set; }

        public bool AdditionForStrenuousWorkInAustria { get; set; }

        public bool SecondAdditionForStrenuousWorkInAustria { get; set; }

        public bool AdditionForNightDutyInAustria { get; set; }

        public bool AdditionForNightShiftInAustria { get; set; }

        public bool IsSecondThresholdTaxEnabled { get; set; }

        public decimal? TaxBaseSummary { get; set; }

        public bool EnabledNewOrderSecondEdition { get; set; }

        /// <summary>
        ///     Pomniejsz dzienna stawke za dzien L4
        /// </summary>
        public bool ReduceDeductionForSickLeave { get; set; }

        /// <summary>
        ///     Pomniejsz dzienna stawke za dzien urlopu
        /// </summary>
        public bool ReduceDeductionForLeave { get; set; }

        /// <summary>
        ///     Pomniejsz dzienna stawke za dzien urlopu bezplatnego
        /// </summary>
        public bool ReduceDeductionForNotPaidLeave { get; set; }

        /// <summary>
        ///     Pomniejsz etat za dzien L4
        /// </summary>
        public bool ReduceContractDataForSickLeave { get; set; }

        /// <summary>
        ///     Pomniejsz etat za dzien urlopu
        /// </summary>
        public bool ReduceContractDataForLeave { get; set; }

        /// <summary>
        ///     Pomniejsz etat za dzien urlopu bezplatnego
        /// </summary>
        public bool ReduceContractDataForNotPaidLeave { get; set; }

        /// <summary>
        ///     Kontrakt rodzic dla aneksu.
        /// </summary>
        public long? ParentContractId { get; set; }

        /// <summary>
        ///     Kontrakt rodzic dla aneksu.
        /// </summary>
        public virtual DriverContractEntity ParentContract { get; set; }

        /// <summary>
        ///     Lista aneksow przypisanych do danego kontraktu
        /// </summary>
        public virtual List<DriverContractEntity> Annexes { get; set; }

        /// <summary>
        /// Returns true only when every scalar property in the chain below matches; navigation
        /// properties and the four lists are skipped.
        /// </summary>
        public bool Equals(DriverContractEntity other)
        {
            // The null test uses ==, which this class does not overload, so it is a plain
            // reference check.
            if (other == null)
            {
                return false;
            }

            // The same reference skips the long field-by-field chain.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // && stops at the first mismatch, so the order of terms changes only speed, not the
            // result. A property added to the class has to go here and into GetHashCode together.
            // A term present only here still keeps the hash rule, but a term present only in
            // GetHashCode could give equal objects different hashes.
            return
                DriverContractEntityId == other.DriverContractEntityId &&
                StartDate.Equals(other.StartDate) &&
                EndDate.Equals(other.EndDate) &&
                InitialLeaveConfigurationDay.Equals(other.InitialLeaveConfigurationDay) &&
                WorkYears == other.WorkYears &&
                DaysOfOverdueLeave == other.DaysOfOverdueLeave &&
                DaysOfLeave == other.DaysOfLeave &&
                DaysOfLeaveAtTheRequest == other.DaysOfLeaveAtTheRequest &&
                DaysOfUsedLeave == other.DaysOfUsedLeave &&
                WorkTimeNumeratorPart == other.WorkTimeNumeratorPart &&
                WorkTimeDenominatorPart == other.WorkTimeDenominatorPart &&
                WeekWorkTimeHours == other.WeekWorkTimeHours &&
                Rate == other.Rate &&
                IsMinimalRate == other.IsMinimalRate &&
                Type == other.Type &&
                Settlement == other.Settlement &&
                DriverQualifications == other.DriverQualifications &&
                DriverQualificationsAustria == other.DriverQualificationsAustria &&
                DriverQualificationsBelgium == other.DriverQualificationsBelgium &&
                DriverQualificationsItaly == other.DriverQualificationsItaly &&
                DriverQualificationsLuxembourg == other.DriverQualificationsLuxembourg &&
                DriverQualificationsFinland == other.DriverQualificationsFinland &&
                SkipForeignMinimalAmountCalculation == other.SkipForeignMinimalAmountCalculation &&
                SkipAllowanceForMinimalAmount == other.SkipAllowanceForMinimalAmount &&
                SkipAccommodationForMinimalAmount == other.SkipAccommodationForMinimalAmount &&
                PersonalScheduleMode == other.PersonalScheduleMode &&
                CalculateDutyInCivilLawAgreement == other.CalculateDutyInCivilLawAgreement &&
                IsAnnex == other.IsAnnex &&
                AlimonyDeduction == other.AlimonyDeduction &&
                IsTemplate == other.IsTemplate &&
                DriverEntityId == other.DriverEntityId &&
                OvertimeAlwaysAs100 == other.OvertimeAlwaysAs100 &&
                MapActivityForCivilAgreement == other.MapActivityForCivilAgreement &&
                AdditionForDirtyWorkInAustria == other.AdditionForDirtyWorkInAustria &&
                AdditionForStrenuousWorkInAustria == other.AdditionForStrenuousWorkInAustria &&
                SecondAdditionForStrenuousWorkInAustria == other.SecondAdditionForStrenuousWorkInAustria &&
                AdditionForNightDutyInAustria == other.AdditionForNightDutyInAustria &&
                AdditionForNightShiftInAustria == other.AdditionForNightShiftInAustria &&
                ParentContractId == other.ParentContractId &&
                SkipAccommodationGeneration == other.SkipAccommodationGeneration &&
                DriverQualificationsDenmark == other.DriverQualificationsDenmark &&
                NettoRate == other.NettoRate &&
                NettoType == other.NettoType &&
                AdditionalNettoRate == other.AdditionalNettoRate &&
                IsNewOrderEnabled == other.IsNewOrderEnabled &&
                IsTaxExempt == other.IsTaxExempt &&
                IncreasedTaxCosts == other.IncreasedTaxCosts &&
                IncludeTaxFreeAmount == other.IncludeTaxFreeAmount &&
                IsPpkEnabled == other.IsPpkEnabled &&
                PpkEmployee == other.PpkEmployee &&
                PpkEmployer == other.PpkEmployer &&
                IncludeSickInsurance == other.IncludeSickInsurance &&
                IncludeSocialInsurance == other.IncludeSocialInsurance &&
                CivilLawIncomeCosts == other.CivilLawIncomeCosts &&
                IsTaxOldVersionDisabled == other.IsTaxOldVersionDisabled &&
                EnabledNewOrderSecondEdition == other.EnabledNewOrderSecondEdition &&
                IsAdditionForLaundryEnabled == other.IsAdditionForLaundryEnabled &&
                AdditionForLaundry == other.AdditionForLaundry &&
                IsDeductionForMedicalInsuranceEnabled == other.IsDeductionForMedicalInsuranceEnabled &&
                DeductionForMedicalInsurance == other.DeductionForMedicalInsurance &&
                IsSecondThresholdTaxEnabled == other.IsSecondThresholdTaxEnabled &&
                TaxBaseSummary == other.TaxBaseSummary &&
                AdditionForLaundryType == other.AdditionForLaundryType &&
                TaxFreeAmount == other.TaxFreeAmount &&
                IncludePit == other.IncludePit &&
                HomelandTaxResidence == other.HomelandTaxResidence &&
                ReduceMonthRate == other.ReduceMonthRate &&
                ReduceAdditionForLaundry == other.ReduceAdditionForLaundry &&
                ReduceDeductionForSickLeave == other.ReduceDeductionForSickLeave &&
                ReduceDeductionForLeave == other.ReduceDeductionForLeave &&
                ReduceDeductionForNotPaidLeave == other.ReduceDeductionForNotPaidLeave &&
                ReduceContractDataForSickLeave == other.ReduceContractDataForSickLeave &&
                ReduceContractDataForLeave == other.ReduceContractDataForLeave &&
                ReduceContractDataForNotPaidLeave == other.ReduceContractDataForNotPaidLeave &&
                SkipSanitarityGeneration == other.SkipSanitarityGeneration &&
                SkipSanitarityInvoiceGeneration == other.SkipSanitarityInvoiceGeneration &&
                SkipAccommodationInvoiceGeneration == other.SkipAccommodationInvoiceGeneration &&
                DriverQualificationsCzech == other.DriverQualificationsCzech;
        }

        /// <summary>
        /// Entry point used by collections and object.Equals; it narrows the argument and then
        /// hands off to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact runtime type check: an instance of a derived type never equals a plain
            // DriverContractEntity through this overload, even when every field matches. Calling
            // the typed Equals directly would still compare the fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail after the type check. The typed overload then repeats the null
            // and reference tests before comparing fields.
            return Equals((DriverContractEntity) obj);
        }

        /// <summary>
        /// Folds the same properties that Equals compares, each step multiplying the running value
        /// by 397 and xoring in the next field's hash. The property order here matches no rule, but
        /// every compared field must appear exactly once.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked makes the multiplications wrap around on overflow instead of throwing,
            // even in a build with overflow checking on. After a few steps the product leaves int
            // range and wraps.
            unchecked
            {
                // long.GetHashCode xors the low and high 32 bits, so an id of 5 starts the hash at
                // 5.
                var hashCode = DriverContractEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ StartDate.GetHashCode();
                hashCode = (hashCode * 397) ^ EndDate.GetHashCode();
                hashCode = (hashCode * 397) ^ InitialLeaveConfigurationDay.GetHashCode();
                // Int fields are xored in directly. If hashCode were 5 at this point and WorkYears
                // were 3, then 5 * 397 = 1985 and 1985 ^ 3 = 1986.
                hashCode = (hashCode * 397) ^ WorkYears;
                hashCode = (hashCode * 397) ^ DaysOfOverdueLeave;
                hashCode = (hashCode * 397) ^ DaysOfLeave;
                hashCode = (hashCode * 397) ^ DaysOfLeaveAtTheRequest;
                hashCode = (hashCode * 397) ^ DaysOfUsedLeave;
                hashCode = (hashCode * 397) ^ WorkTimeNumeratorPart;
                hashCode = (hashCode * 397) ^ WorkTimeDenominatorPart;
                hashCode = (hashCode * 397) ^ WeekWorkTimeHours;
                hashCode = (hashCode * 397) ^ Rate.GetHashCode();
                hashCode = (hashCode * 397) ^ IsMinimalRate.GetHashCode();
                // Enums are cast to their int value. Type at Mix adds 4, and a qualification at
                // NotSet adds -1, which flips every bit of the running hash.
                hashCode = (hashCode * 397) ^ (int) Type;
                hashCode = (hashCode * 397) ^ (int) Settlement;
                hashCode = (hashCode * 397) ^ (int) DriverQualifications;
                hashCode = (hashCode * 397) ^ (int) DriverQualificationsAustria;
                hashCode = (hashCode * 397) ^ (int) DriverQualificationsBelgium;
                hashCode = (hashCode * 397) ^ (int) DriverQualificationsItaly;
                hashCode = (hashCode * 397) ^ (int) DriverQualificationsLuxembourg;
                hashCode = (hashCode * 397) ^ (int) DriverQualificationsFinland;
                hashCode = (hashCode * 397) ^ SkipForeignMinimalAmountCalculation.GetHashCode();
                hashCode = (hashCode * 397) ^ SkipAllowanceForMinimalAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ SkipAccommodationForMinimalAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ PersonalScheduleMode.GetHashCode();
                hashCode = (hashCode * 397) ^ CalculateDutyInCivilLawAgreement.GetHashCode();
                hashCode = (hashCode * 397) ^ IsAnnex.GetHashCode();
                hashCode = (hashCode * 397) ^ AlimonyDeduction.GetHashCode();
                hashCode = (hashCode * 397) ^ IsTemplate.GetHashCode();
                // A null DriverEntityId hashes to 0, the same as ParentContractId and the nullable
                // decimals further down.
                hashCode = (hashCode * 397) ^ DriverEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ OvertimeAlwaysAs100.GetHashCode();
                hashCode = (hashCode * 397) ^ MapActivityForCivilAgreement.GetHashCode();
                hashCode = (hashCode * 397) ^ AdditionForDirtyWorkInAustria.GetHashCode();
                hashCode = (hashCode * 397) ^ AdditionForStrenuousWorkInAustria.GetHashCode();
                hashCode = (hashCode * 397) ^ SecondAdditionForStrenuousWorkInAustria.GetHashCode();
                hashCode = (hashCode * 397) ^ AdditionForNightDutyInAustria.GetHashCode();
                hashCode = (hashCode * 397) ^ AdditionForNightShiftInAustria.GetHashCode();
                hashCode = (hashCode * 397) ^ ParentContractId.GetHashCode();
                hashCode = (hashCode * 397) ^ SkipAccommodationGeneration.GetHashCode();
                hashCode = (hashCode * 397) ^ (int) DriverQualificationsDenmark;
                hashCode = (hashCode * 397) ^ NettoRate.GetHashCode();
                // NettoType goes through GetHashCode rather than a cast, unlike most enums above.
                // Either way the value depends only on the member, so it still agrees with Equals.
                hashCode = (hashCode * 397) ^ NettoType.GetHashCode();
                hashCode = (hashCode * 397) ^ AdditionalNettoRate.GetHashCode();
                hashCode = (hashCode * 397) ^ IsNewOrderEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ IsTaxExempt.GetHashCode();
                hashCode = (hashCode * 397) ^ IncreasedTaxCosts.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeTaxFreeAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ IsPpkEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ PpkEmployee.GetHashCode();
                hashCode = (hashCode * 397) ^ PpkEmployer.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeSickInsurance.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeSocialInsurance.GetHashCode();
                hashCode = (hashCode * 397) ^ CivilLawIncomeCosts.GetHashCode();
                hashCode = (hashCode * 397) ^ IsTaxOldVersionDisabled.GetHashCode();
                hashCode = (hashCode * 397) ^ EnabledNewOrderSecondEdition.GetHashCode();
                hashCode = (hashCode * 397) ^ IsAdditionForLaundryEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ AdditionForLaundry.GetHashCode();
                hashCode = (hashCode * 397) ^ IsDeductionForMedicalInsuranceEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ DeductionForMedicalInsurance.GetHashCode();
                hashCode = (hashCode * 397) ^ IsSecondThresholdTaxEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ TaxBaseSummary.GetHashCode();
                hashCode = (hashCode * 397) ^ AdditionForLaundryType.GetHashCode();
                hashCode = (hashCode * 397) ^ TaxFreeAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludePit.GetHashCode();
                hashCode = (hashCode * 397) ^ HomelandTaxResidence.GetHashCode();
                hashCode = (hashCode * 397) ^ ReduceMonthRate.GetHashCode();
                hashCode = (hashCode * 397) ^ ReduceAdditionForLaundry.GetHashCode();
                hashCode = (hashCode * 397) ^ ReduceDeductionForSickLeave.GetHashCode();
                hashCode = (hashCode * 397) ^ ReduceDeductionForLeave.GetHashCode();
                hashCode = (hashCode * 397) ^ ReduceDeductionForNotPaidLeave.GetHashCode();
                hashCode = (hashCode * 397) ^ ReduceContractDataForSickLeave.GetHashCode();
                hashCode = (hashCode * 397) ^ ReduceContractDataForLeave.GetHashCode();
                hashCode = (hashCode * 397) ^ ReduceContractDataForNotPaidLeave.GetHashCode();
                hashCode = (hashCode * 397) ^ SkipSanitarityGeneration.GetHashCode();
                hashCode = (hashCode * 397) ^ SkipSanitarityInvoiceGeneration.GetHashCode();
                hashCode = (hashCode * 397) ^ SkipAccommodationInvoiceGeneration.GetHashCode();
                // Last term. A property appended to the class should be added here and at the end
                // of the Equals chain so that both lists stay matched.
                hashCode = (hashCode * 397) ^ (int) DriverQualificationsCzech;
                return hashCode;
            }
        }

        /// <summary>
        /// Members from Equivalent on are numbered implicitly, so SelfEmployment is 7, B2bNoLimits
        /// 8 and UzNoTimesheet 18. Inserting a member in the middle shifts every later value. Only
        /// the first eight members carry a LocalizedDescription; the rest have no resource key
        /// attached.
        /// </summary>
        public enum ContractType
        {
            /// <summary>
            /// nameof resolves through the static using of Resources, so each attribute receives
            /// the resource key as a string together with the Resources type.
            /// </summary>
            [LocalizedDescription(nameof(ContractTypeNotSet), typeof(Resources))]
            NotSet = 0,
            [LocalizedDescription(nameof(ContractTypeEquivalent), typeof(Resources))]
            Equivalent,
            [LocalizedDescription(nameof(ContractTypeBasic), typeof(Resources))]
            Basic,
            [LocalizedDescription(nameof(ContractTypeTask), typeof(Resources))]
            Task,
            [LocalizedDescription(nameof(ContractTypeMix), typeof(Resources))]
            Mix,
            [LocalizedDescription(nameof(ContractTypeIntermittent), typeof(Resources))]
            Intermittent,
            [LocalizedDescription(nameof(ContractTypeCivilLawAgreement), typeof(Resources))]
            CivilLawAgreement,
            [LocalizedDescription(nameof(ContractTypeSelfEmployment), typeof(Resources))]
            SelfEmployment,
            B2bNoLimits,
            Part,
            TransportAccurateDistance,
            Stationary,
            FixedRoute,
            CivilLawAgreementCandP,
            CivilLawAgreementWorkTask,
            UmowaOProwadzenieDzialalnosci,
            UpDataorder,
            UpTradeDiploma,
            UzNoTimesheet
        }

        /// <summary>
        /// Month through SickDaysAll count up from 1 to 8. The first four members have
        /// descriptions, and Accounting through SickDaysAll do not.
        /// </summary>
        public enum SettlementType
        {
            [LocalizedDescription(nameof(SettlementTypeNotSet), typeof(Resources))]
            NotSet = 0,
            [LocalizedDescription(nameof(SettlementTypeMonth), typeof(Resources))]
            Month,
            [LocalizedDescription(nameof(SettlementTypeHour), typeof(Resources))]
            Hour,
            [LocalizedDescription(nameof(SettlementTypeForContract), typeof(Resources))]
            ForContract,
            Accounting,
            Ryczałt,
            PerHour,
            PerKm,
            SickDaysAll
        }

        /// <summary>
        /// Values are set explicitly from 0 to 8, with NotSet at -1. VehiclesTo3Comma5 takes its
        /// description from the UnqualifiedDriver key, the same key that Luxembourg's
        /// UnqualifiedDriver uses.
        /// </summary>
        public enum FranceDriverQualificationsType
        {
            NotSet = -1,
            [LocalizedDescription(nameof(UnqualifiedDriver), typeof(Resources))]
            VehiclesTo3Comma5 = 0,
            [LocalizedDescription(nameof(VehiclesFrom3Comma5To11), typeof(Resources))]
            VehiclesFrom3Comma5To11 = 1,
            [LocalizedDescription(nameof(VehiclesFrom11To19), typeof(Resources))]
            VehiclesFrom11To19 = 2,
            [LocalizedDescription(nameof(VehiclesAbove19), typeof(Resources))]
            VehiclesAbove19 = 3,
            [LocalizedDescription(nameof(HighQualifiedTruckDriver), typeof(Resources))]
            HighQualifiedTruckDriver = 4,
            [LocalizedDescription(nameof(BusDriver), typeof(Resources))]
            BusDriver = 5,
            [LocalizedDescription(nameof(BusDriverAndConductor), typeof(Resources))]
            BusDriverAndConductor = 6,
            [LocalizedDescription(nameof(TouristBusDriver), typeof(Resources))]
            TouristBusDriver = 7,
            [LocalizedDescription(nameof(BigBusDriver), typeof(Resources))]
            BigBusDriver = 8
        }

        /// <summary>
        /// Values run from 9 to 11, then jump to 23 and count up to 35. The numbers in the France,
        /// Austria, Italy, Luxembourg, Belgium and Finland enums do not overlap: 0–8, 9–11 and
        /// 23–35, 12–13, 14–15, 16–22 and 36–39. Denmark and Czech restart at 0.
        /// </summary>
        public enum AustriaDriverQualificationsType
        {
            NotSet = -1,
            [LocalizedDescription(nameof(VehiclesTo3Comma5Standard), typeof(Resources))]
            VehiclesTo3Comma5Standard = 9,
            [LocalizedDescription(nameof(VehiclesAbove3Comma5Below3Axis), typeof(Resources))]
            VehiclesAbove3Comma5Below3Axis,
            [LocalizedDescription(nameof(VehiclesAbove3Comma5Abov3Axis), typeof(Resources))]
            VehiclesAbove3Comma5Abov3Axis,
            /// <summary>
            /// The explicit 23 restarts counting, so DangerousGoods is 24 and
            /// TransportOfPeopleGarageWorker is 35. A member appended after it would be 36, which
            /// FinlandBusDriver already uses.
            /// </summary>
            [LocalizedDescription(nameof(VehicleCombination), typeof(Resources))]
            VehicleCombination = 23,
            [LocalizedDescription(nameof(DangerousGoods), typeof(Resources))]
            DangerousGoods,
            [LocalizedDescription(nameof(EmployeesWithSpecialistQualifications), typeof(Resources))]
            EmployeesWithSpecialistQualifications,
            [LocalizedDescription(nameof(ProfessionalDriverVehiclesAbove3Comma5Below3Axis), typeof(Resources))]
            ProfessionalDriverVehiclesAbove3Comma5Below3Axis,
            [LocalizedDescription(nameof(ProfessionalDriverVehiclesAbove3Comma5Abov3Axis), typeof(Resources))]
            ProfessionalDriverVehiclesAbove3Comma5Abov3Axis,
            [LocalizedDescription(nameof(ProfessionalDriverVehicleCombination), typeof(Resources))]
            ProfessionalDriverVehicleCombination,
            [LocalizedDescription(nameof(TankDriver), typeof(Resources))]
            TankDriver,
            [LocalizedDescription(nameof(TransportOfPeopleDriver), typeof(Resources))]
            TransportOfPeopleDriver,
            [LocalizedDescription(nameof(TransportOfPeopleProfessionalDriver), typeof(Resources))]
            TransportOfPeopleProfessionalDriver,
            [LocalizedDescription(nameof(TransportOfPeopleQualifiedWorker), typeof(Resources))]
            TransportOfPeopleQualifiedWorker,
            [LocalizedDescription(nameof(TransportOfPeopleSemiSkilledWorker), typeof(Resources))]
            TransportOfPeopleSemiSkilledWorker,
            [LocalizedDescription(nameof(TransportOfPeopleForeman), typeof(Resources))]
            TransportOfPeopleForeman,
            [LocalizedDescription(nameof(TransportOfPeopleGarageWorker), typeof(Resources))]
            TransportOfPeopleGarageWorker
        }

        /// <summary>
        /// Guard is 16, and the rest count up to VehiclesAbove15 at 22, filling the gap between
        /// Luxembourg and the second Austria range.
        /// </summary>
        public enum BelgiumDriverQualificationsType
        {
            NotSet = -1,
            [LocalizedDescription(nameof(Guard), typeof(Resources))]
            Guard = 16,
            [LocalizedDescription(nameof(DriverDuringTraining), typeof(Resources))]
            DriverDuringTraining,
            [LocalizedDescription(nameof(VhiclesBelow7), typeof(Resources))]
            VhiclesBelow7,
            [LocalizedDescription(nameof(JouniorCourier), typeof(Resources))]
            JouniorCourier,
            [LocalizedDescription(nameof(VehiclesAbove7Below15), typeof(Resources))]
            VehiclesAbove7Below15,
            [LocalizedDescription(nameof(SeniorCourier), typeof(Resources))]
            SeniorCourier,
            [LocalizedDescription(nameof(VehiclesAbove15), typeof(Resources))]
            VehiclesAbove15
        }

        /// <summary>
        /// VehiclesBelow8Group3 is 12, and VehiclesAbove8Group3Super follows implicitly at 13.
        /// </summary>
        public enum ItalyDriverQualificationsType
        {
            NotSet = -1,
            [LocalizedDescription(nameof(VehiclesBelow8Group3), typeof(Resources))]
            VehiclesBelow8Group3 = 12,
            [LocalizedDescription(nameof(VehiclesAbove8Group3Super), typeof(Resources))]
            VehiclesAbove8Group3Super
        }

        /// <summary>
        /// UnqualifiedDriver is 14 and QualifiedDriver 15, sitting between Italy's 13 and Belgium's
        /// 16.
        /// </summary>
        public enum LuxembourgDriverQualificationsType
        {
            NotSet = -1,
            [LocalizedDescription(nameof(UnqualifiedDriver), typeof(Resources))]
            UnqualifiedDriver = 14,
            [LocalizedDescription(nameof(QualifiedDriver), typeof(Resources))]
            QualifiedDriver
        }

        /// <summary>
        /// FinlandBusDriver is 36, and the others follow at 37, 38 and 39, above the highest
        /// Austria value.
        /// </summary>
        public enum FinlandDriverQualificationsType
        {
            NotSet = -1,
            [LocalizedDescription(nameof(FinlandBusDriver), typeof(Resources))]
            FinlandBusDriver = 36,
            [LocalizedDescription(nameof(TrackDriverWithTrailer), typeof(Resources))]
            TrackDriverWithTrailer,
            [LocalizedDescription(nameof(TractorDriver), typeof(Resources))]
            TractorDriver,
            [LocalizedDescription(nameof(RegularDriver), typeof(Resources))]
            RegularDriver
        }

        /// <summary>
        /// Counts from 0, so its values coincide with France's 0 to 2 and with Czech's. The enum
        /// types differ, so the compiler keeps them apart, but a raw int does not say which country
        /// it belongs to.
        /// </summary>
        public enum DenmarkDriverQualificationsType
        {
            NotSet = -1,
            [LocalizedDescription(nameof(CarriageOfGoods), typeof(Resources))]
            CarriageOfGoods = 0,
            [LocalizedDescription(nameof(CabotageInPassengerTransport), typeof(Resources))]
            CabotageInPassengerTransport,
            [LocalizedDescription(nameof(TouristTransport), typeof(Resources))]
            TouristTransport
        }

        /// <summary>
        /// RegularDriver is 0, VehiclesAbove3Comma5Driver 1 and BusDriver 2. Each description key
        /// has a Czech prefix. The member names repeat BusDriver from France's enum and
        /// RegularDriver from Finland's.
        /// </summary>
        public enum CzechDriverQualificationsType
        {
            NotSet = -1,
            [LocalizedDescription(nameof(CzechRegularDriver), typeof(Resources))]
            RegularDriver = 0,
            [LocalizedDescription(nameof(CzechVehiclesAbove3Comma5Driver), typeof(Resources))]
            VehiclesAbove3Comma5Driver,
            [LocalizedDescription(nameof(CzechBusDriver), typeof(Resources))]
            BusDriver
        }

        /// <summary>
        /// Day is 0 and Month is 1, so Day is what an unset AdditionForLaundryType holds.
        /// </summary>
        public enum AdditionType
        {
            [LocalizedDescription(nameof(AdditionTypeDay), typeof(Resources))]
            Day,
            [LocalizedDescription(nameof(AdditionTypeMonth), typeof(Resources))]
            Month
        }

        /// <summary>
        /// Full is 0, Half 1, OneThird 2 and None 3. None is last rather than zero, so an unset
        /// TaxFreeAmount is Full, not None.
        /// </summary>
        public enum TaxFreeAmountValue
        {
            [LocalizedDescription(nameof(TaxFreeAmountValueFull), typeof(Resources))]
            Full,
            [LocalizedDescription(nameof(TaxFreeAmountValueHalf), typeof(Resources))]
            Half,
            [LocalizedDescription(nameof(TaxFreeAmountValueOneThird), typeof(Resources))]
            OneThird,
            [LocalizedDescription(nameof(TaxFreeAmountValueNone), typeof(Resources))]
            None
        }

        /// <summary>
        /// Normal is 0, Increased 1 and None 2, each with its own description key.
        /// </summary>
        public enum TaxCostsType
        {
            [LocalizedDescription(nameof(TaxCostsTypeNormal), typeof(Resources))]
            Normal,
            [LocalizedDescription(nameof(TaxCostsTypeIncreased), typeof(Resources))]
            Increased,
            [LocalizedDescription(nameof(TaxCostsTypeNone), typeof(Resources))]
            None
        }

        /// <summary>
        /// Same three values and numbers as TaxCostsType. Its None description reuses the
        /// TaxCostsTypeNone key rather than a key of its own.
        /// </summary>
        public enum CivilLawCostsOfIncomeType
        {
            [LocalizedDescription(nameof(CivilLawCostsOfIncomeTypeNormal), typeof(Resources))]
            Normal,
            [LocalizedDescription(nameof(CivilLawCostsOfIncomeTypeIncreased), typeof(Resources))]
            Increased,
            [LocalizedDescription(nameof(TaxCostsTypeNone), typeof(Resources))]
            None
        }
    }
}
