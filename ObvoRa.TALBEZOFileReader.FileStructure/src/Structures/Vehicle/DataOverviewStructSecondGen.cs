namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using System.Collections.Generic;
    using Elementary;
    using Interfaces;

    /// <summary>
    /// Block layout for the second-generation overview: two certificates, the vehicle and period
    /// records, download, lock and control data, then a signature.
    /// </summary>
    public class DataOverviewStructSecondGen : ElementaryStaticStruct<DataOverviewStructSecondGen.StructureContent, IElementaryData>, IElementaryStructWithSignature
    {
        /// <summary>
        /// The order of Add calls is the order in the file. The two certificate arrays come first
        /// but are left out of the signed list, so moving any entry changes both how the file is
        /// parsed and what the signature covers.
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
            // The member state certificate and the VU certificate are parsed here but are not
            // passed to the SignatureArray below. A change to either certificate has no effect on
            // the signature input.
            this.Add(StructureContent.MemberStateCertificate, new MainLevelSecondGenRecordArray<MemberStateCertificateRecord>(DataTypes.RecordTypeEnum.MemberStateCertificate));
            this.Add(StructureContent.VuCertificate, new MainLevelSecondGenRecordArray<VuCertificateRecord>(DataTypes.RecordTypeEnum.VuCertificate));
            this.Add(StructureContent.VehicleIdentificationNumber, new MainLevelSecondGenRecordArray<VehicleIdentificationNumberRecord>(DataTypes.RecordTypeEnum.VehicleIdentificationNumber));
            this.Add(StructureContent.VehicleRegistrationNumber, new MainLevelSecondGenRecordArray<VehicleRegistrationNumber>(DataTypes.RecordTypeEnum.VehicleRegistrationNumber));
            this.Add(StructureContent.CurrentDateTime, new MainLevelSecondGenRecordArray<CurrentDateTimeRecord>(DataTypes.RecordTypeEnum.CurrentDateTime));
            this.Add(StructureContent.VuDownloadablePeriod, new MainLevelSecondGenRecordArray<VuDownloadablePeriod>(DataTypes.RecordTypeEnum.VuDownloadablePeriod));
            this.Add(StructureContent.CardSlotsStatus, new MainLevelSecondGenRecordArray<CardSlotsStatusRecord>(DataTypes.RecordTypeEnum.CardSlotsStatus));
            this.Add(StructureContent.VuDownloadActivityData, new MainLevelSecondGenRecordArray<VuDownloadActivityDataSecondGen>(DataTypes.RecordTypeEnum.VuDownloadActivityData));
            // VuCompanyLocks and VuControlActivity can hold zero records, according to the length
            // notes above. Even when empty they stay in the signed list in the same position.
            this.Add(StructureContent.VuCompanyLocks, new MainLevelSecondGenRecordArray<VuCompanyLocksRecordSecondGen>(DataTypes.RecordTypeEnum.VuCompanyLocksRecord));            
            this.Add(StructureContent.VuControlActivity, new MainLevelSecondGenRecordArray<VuControlActivityRecordSecondGen>(DataTypes.RecordTypeEnum.VuControlActivityRecord));            
            // The signed list runs from VehicleIdentificationNumber to VuControlActivity, in the
            // same order as the Add calls. Its properties cast entries that were added above, so
            // this line must come after them.
            this.Add(StructureContent.Signature, new SignatureArray(new List<IElementaryData> { VehicleIdentificationNumber, this.VehicleRegistrationNumber, CurrentDateTime, this.VuDownloadablePeriod, CardSlotsStatus, this.VuDownloadActivityData, VuCompanyLocks, VuControlActivity }, DataTypes.RecordTypeEnum.Signature));
        }

        public MainLevelSecondGenRecordArray<MemberStateCertificateRecord> MemberStateCertificate { get { return (MainLevelSecondGenRecordArray<MemberStateCertificateRecord>)this[StructureContent.MemberStateCertificate]; } }
        public MainLevelSecondGenRecordArray<VuCertificateRecord> VuCertificate { get { return (MainLevelSecondGenRecordArray<VuCertificateRecord>)this[StructureContent.VuCertificate]; } }
        public MainLevelSecondGenRecordArray<VehicleIdentificationNumberRecord> VehicleIdentificationNumber { get { return ((MainLevelSecondGenRecordArray<VehicleIdentificationNumberRecord>)this[StructureContent.VehicleIdentificationNumber]); } }
        /// <summary>
        /// This cast has to match the element type used at the VehicleRegistrationNumber Add above.
        /// Otherwise the property throws an InvalidCastException when it is read.
        /// </summary>
        public MainLevelSecondGenRecordArray<VehicleRegistrationNumber> VehicleRegistrationNumber { get { return (MainLevelSecondGenRecordArray<VehicleRegistrationNumber>)this[StructureContent.VehicleRegistrationNumber]; } }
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
