namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using System.Collections.Generic;
    using Elementary;
    using Interfaces;

    /// <summary>
    /// Second version of the second-generation overview block. It matches
    /// DataOverviewStructSecondGen except that the registration number uses the
    /// VehicleRegistrationNumberSecondVer record type.
    /// </summary>
    public class DataOverviewStructSecondGenSecondVer : ElementaryStaticStruct<DataOverviewStructSecondGenSecondVer.StructureContent, IElementaryData>, IElementaryStructWithSignature
    {
        /// <summary>
        /// The Add order is the file order. Both certificate arrays are parsed but left out of the
        /// signature, and the remaining eight arrays are signed in this same order.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            /*
             * The minimum data transfer includes the signed values for each of the following data elements:
             * - Member State Certificate (real data because 1x is part of min. data transfer): Length: 194 Bytes; 0xC2
             * - VuCertificate (real data because 12 is part of min. data transfer): Length: 194 Bytes; 0xC2
             * - VehicleIdentificationNumber (real data because 1e is part of min. data transfer): Length: 17 Bytes; 0x11
             * - VehicleRegistrationNumber (real data because 1d is part of min. data transfer): Length: 15 Bytes; 0x0F
             * - CurrentDateTime (real data because 1f is part of min. data transfer): Length: 4 Bytes; 0x04
             * - VuDownloadablePeriod (real data because 23 is part of min. data transfer): Length: 8 Bytes; 0x08
             * - CardSlotsStatus (real data because 25 is part of min. data transfer): Length: 1 Byte; 0x01
             * - VuDownloadActivityData (wrappper: real data because 17 is part of min. data transfer): Length: 18+14+18+2 Bytes; 0x30
             * - VuCompanyLocks (real data because 24 is part of min. data transfer): Length: 0..n*78 Bytes
             * - VuControlActivity (real data because 14 is part of min. data transfer): Length: 0..n 31 Bytes
             */
            /* WARNING!!!  The order of the elements is not as there in EventsAndFaults struct!!! */
            this.Clear();
            this.Add(StructureContent.MemberStateCertificate, new MainLevelSecondGenRecordArray<MemberStateCertificateRecord>(DataTypes.RecordTypeEnum.MemberStateCertificate));
            this.Add(StructureContent.VuCertificate, new MainLevelSecondGenRecordArray<VuCertificateRecord>(DataTypes.RecordTypeEnum.VuCertificate));
            this.Add(StructureContent.VehicleIdentificationNumber, new MainLevelSecondGenRecordArray<VehicleIdentificationNumberRecord>(DataTypes.RecordTypeEnum.VehicleIdentificationNumber));
            // This is the only layout difference from the first version: a different record type
            // and RecordTypeEnum value for the registration number. The property type at
            // VehicleRegistrationNumber must match it, or its cast fails.
            this.Add(StructureContent.VehicleRegistrationNumber, new MainLevelSecondGenRecordArray<VehicleRegistrationNumberSecondVer>(DataTypes.RecordTypeEnum.VehicleRegistrationNumberSecondVer));
            this.Add(StructureContent.CurrentDateTime, new MainLevelSecondGenRecordArray<CurrentDateTimeRecord>(DataTypes.RecordTypeEnum.CurrentDateTime));
            this.Add(StructureContent.VuDownloadablePeriod, new MainLevelSecondGenRecordArray<VuDownloadablePeriod>(DataTypes.RecordTypeEnum.VuDownloadablePeriod));
            this.Add(StructureContent.CardSlotsStatus, new MainLevelSecondGenRecordArray<CardSlotsStatusRecord>(DataTypes.RecordTypeEnum.CardSlotsStatus));
            this.Add(StructureContent.VuDownloadActivityData, new MainLevelSecondGenRecordArray<VuDownloadActivityDataSecondGen>(DataTypes.RecordTypeEnum.VuDownloadActivityData));
            // VuCompanyLocks and VuControlActivity may contain zero records. They remain part of
            // the signed sequence whether or not they are empty.
            this.Add(StructureContent.VuCompanyLocks, new MainLevelSecondGenRecordArray<VuCompanyLocksRecordSecondGen>(DataTypes.RecordTypeEnum.VuCompanyLocksRecord));
            this.Add(StructureContent.VuControlActivity, new MainLevelSecondGenRecordArray<VuControlActivityRecordSecondGen>(DataTypes.RecordTypeEnum.VuControlActivityRecord));
            // This call uses the properties to reach the arrays added above, so it must be the
            // last Add. The first two arrays, the certificates, are deliberately not passed in.
            this.Add(StructureContent.Signature, new SignatureArray(new List<IElementaryData> { VehicleIdentificationNumber, this.VehicleRegistrationNumber, CurrentDateTime, this.VuDownloadablePeriod, CardSlotsStatus, this.VuDownloadActivityData, VuCompanyLocks, VuControlActivity }, DataTypes.RecordTypeEnum.Signature));
        }

        public MainLevelSecondGenRecordArray<MemberStateCertificateRecord> MemberStateCertificate { get { return (MainLevelSecondGenRecordArray<MemberStateCertificateRecord>)this[StructureContent.MemberStateCertificate]; } }
        public MainLevelSecondGenRecordArray<VuCertificateRecord> VuCertificate { get { return (MainLevelSecondGenRecordArray<VuCertificateRecord>)this[StructureContent.VuCertificate]; } }
        public MainLevelSecondGenRecordArray<VehicleIdentificationNumberRecord> VehicleIdentificationNumber { get { return ((MainLevelSecondGenRecordArray<VehicleIdentificationNumberRecord>)this[StructureContent.VehicleIdentificationNumber]); } }
        /// <summary>
        /// The type here has to stay in step with the Add for VehicleRegistrationNumber, because
        /// the signature list reads this property.
        /// </summary>
        public MainLevelSecondGenRecordArray<VehicleRegistrationNumberSecondVer> VehicleRegistrationNumber { get { return (MainLevelSecondGenRecordArray<VehicleRegistrationNumberSecondVer>)this[StructureContent.VehicleRegistrationNumber]; } }
        public MainLevelSecondGenRecordArray<CurrentDateTimeRecord> CurrentDateTime { get { return (MainLevelSecondGenRecordArray<CurrentDateTimeRecord>)this[StructureContent.CurrentDateTime]; } }
        public MainLevelSecondGenRecordArray<VuDownloadablePeriod> VuDownloadablePeriod { get { return (MainLevelSecondGenRecordArray<VuDownloadablePeriod>)this[StructureContent.VuDownloadablePeriod]; } }
        public MainLevelSecondGenRecordArray<CardSlotsStatusRecord> CardSlotsStatus { get { return (MainLevelSecondGenRecordArray<CardSlotsStatusRecord>)this[StructureContent.CardSlotsStatus]; } }
        public MainLevelSecondGenRecordArray<VuDownloadActivityDataSecondGen> VuDownloadActivityData { get { return (MainLevelSecondGenRecordArray<VuDownloadActivityDataSecondGen>)this[StructureContent.VuDownloadActivityData]; } }
        public MainLevelSecondGenRecordArray<VuCompanyLocksRecordSecondGen> VuCompanyLocks { get { return (MainLevelSecondGenRecordArray<VuCompanyLocksRecordSecondGen>)this[StructureContent.VuCompanyLocks]; } }
        public MainLevelSecondGenRecordArray<VuControlActivityRecordSecondGen> VuControlActivity { get { return (MainLevelSecondGenRecordArray<VuControlActivityRecordSecondGen>)this[StructureContent.VuControlActivity]; } }


        public SignatureArray Signature { get { return (SignatureArray)this[StructureContent.Signature]; } }


        public enum StructureContent
        {
            MemberStateCertificate,
            VuCertificate,
            VehicleIdentificationNumber,
            VehicleRegistrationNumber,
            CurrentDateTime,
            VuDownloadablePeriod,
            CardSlotsStatus,
            VuDownloadActivityData,
            VuCompanyLocks,
            VuControlActivity,
            Signature
        }
    }
}
