/*
 * Holds one set of driver contract terms as a mutable value object: dates, weekly hours, rate,
 * flags, work-time fraction, contract and settlement types, per-country qualification codes, and
 * lump-sum and additional rates. Equals and GetHashCode read the same fields in the same order, so
 * snapshots that compare equal always hash equally. The two rate objects take no part in either,
 * so snapshots that differ only in rates count as equal.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;

using static ObvoRa.DataAccess.Entities.DriverContractEntity;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverContractSnapshot : PropertyChangedBase, IEquatable<DriverContractSnapshot>
    {
        /// <summary>
        /// Sets WorkTime to a fresh fraction, so a new snapshot never has a null WorkTime. Weekly
        /// hours start at the contract default, while LumpSumRates and AdditionalRates stay null
        /// until assigned.
        /// </summary>
        public DriverContractSnapshot()
        {
            WorkTime = new WorkTimeFraction();
            WeekWorkTimeHours = DriverContract.DefaultWeekWorkTimeHours;
        }

        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int WeekWorkTimeHours { get; set; }
        public decimal ContractRate { get; set; }
        public bool IsMinimalContractRate { get; set; }
        public bool HomelandTaxResidence { get; set; }
        /// <summary>
        /// Nullable, so null is a third state distinct from false. Equals treats null as equal only
        /// to null.
        /// </summary>
        public bool? IsAnnex { get; set; }
        public WorkTimeFraction WorkTime { get; set; }
        public ContractType Type { get; set; }
        public SettlementType Settlement { get; set; }
        public FranceDriverQualificationsType DriverQualifications { get; set; }
        public AustriaDriverQualificationsType DriverQualificationsAustria { get; set; }
        public BelgiumDriverQualificationsType DriverQualificationsBelgium { get; set; }
        public ItalyDriverQualificationsType DriverQualificationsItaly { get; set; }
        public LuxembourgDriverQualificationsType DriverQualificationsLuxembourg { get; set; }
        public FinlandDriverQualificationsType DriverQualificationsFinland { get; set; }
        public DenmarkDriverQualificationsType DriverQualificationsDenmark { get; set; }

        public DriverLumpSumRates LumpSumRates { get; set; }
        public DriverAdditionalRates AdditionalRates { get; set; }

        /// <summary>
        /// A null or non-snapshot argument becomes null through the cast, which the typed overload
        /// turns into false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as DriverContractSnapshot);
        }

        /// <summary>
        /// Returns false for null, then compares values field by field with no reference shortcut,
        /// so two separate instances with the same terms are equal. WorkTime goes through the
        /// default comparer, so two null fractions match and a null never throws.
        /// </summary>
        public bool Equals(DriverContractSnapshot other)
        {
            return other != null &&
                   StartDate == other.StartDate &&
                   EndDate == other.EndDate &&
                   WeekWorkTimeHours == other.WeekWorkTimeHours &&
                   ContractRate == other.ContractRate &&
                   IsMinimalContractRate == other.IsMinimalContractRate &&
                   HomelandTaxResidence == other.HomelandTaxResidence &&
                   IsAnnex == other.IsAnnex &&
                   EqualityComparer<WorkTimeFraction>.Default.Equals(WorkTime, other.WorkTime) &&
                   Type == other.Type &&
                   Settlement == other.Settlement &&
                   DriverQualifications == other.DriverQualifications &&
                   DriverQualificationsAustria == other.DriverQualificationsAustria &&
                   DriverQualificationsBelgium == other.DriverQualificationsBelgium && 
                   DriverQualificationsItaly == other.DriverQualificationsItaly &&
                   DriverQualificationsLuxembourg == other.DriverQualificationsLuxembourg && 
                   DriverQualificationsFinland == other.DriverQualificationsFinland && 
                   DriverQualificationsDenmark == other.DriverQualificationsDenmark;
        }

        /// <summary>
        /// Folds each field into the running value by multiply-then-add, in the same field order as
        /// Equals. Every property is settable, so changing a field changes the hash, and a snapshot
        /// must not be edited while it is a key in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 433623810;
            // Uses the default comparer so a null date hashes without throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(StartDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(EndDate);
            hashCode = hashCode * -1521134295 + WeekWorkTimeHours.GetHashCode();
            hashCode = hashCode * -1521134295 + ContractRate.GetHashCode();
            hashCode = hashCode * -1521134295 + IsMinimalContractRate.GetHashCode();
            hashCode = hashCode * -1521134295 + HomelandTaxResidence.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(IsAnnex);
            // Uses the default comparer so a null WorkTime hashes without throwing; if
            // WorkTimeFraction does not override GetHashCode, this step hashes by reference.
            hashCode = hashCode * -1521134295 + EqualityComparer<WorkTimeFraction>.Default.GetHashCode(WorkTime);
            hashCode = hashCode * -1521134295 + Type.GetHashCode();
            hashCode = hashCode * -1521134295 + Settlement.GetHashCode();
            hashCode = hashCode * -1521134295 + DriverQualifications.GetHashCode();
            hashCode = hashCode * -1521134295 + DriverQualificationsAustria.GetHashCode();
            hashCode = hashCode * -1521134295 + DriverQualificationsBelgium.GetHashCode();
            hashCode = hashCode * -1521134295 + DriverQualificationsItaly.GetHashCode();
            hashCode = hashCode * -1521134295 + DriverQualificationsLuxembourg.GetHashCode();
            hashCode = hashCode * -1521134295 + DriverQualificationsFinland.GetHashCode();
            hashCode = hashCode * -1521134295 + DriverQualificationsDenmark.GetHashCode();
            return hashCode;
        }
    }
}
