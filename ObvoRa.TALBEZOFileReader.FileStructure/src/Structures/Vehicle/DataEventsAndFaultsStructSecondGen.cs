namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    using System.Collections.Generic;
    using Elementary;
    using Interfaces;

    /// <summary>
    /// Block layout for second-generation events and faults: five record arrays in a fixed order,
    /// followed by one signature that covers all five.
    /// </summary>
    public class DataEventsAndFaultsStructSecondGen : ElementaryStaticStruct<DataEventsAndFaultsStructSecondGen.StructureContent, IElementaryData>, IElementaryStructWithSignature
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            /*
             * The minimum data transfer for each concerned period includes the signed values
             * for each of the following data elements:
             * - VuFaultData (real data because 1b is part of min. data transfer): Length: 8 bytes * n; n * 0x1F
             * - VuEventData (real data because 1c is part of min. data transfer): Length: 12 bytes * n; n * 0x11
             * - VuOverSpeedingControlData (real data because 1p is part of min. data transfer): Length: 18 bytes * n; n * 0x1D
             * - VuOverSpeedingEventData (real data because 1q is part of min. data transfer): Length: 28 bytes * n; n * 0x1E
             * - VuTimeAdjustmentData (real data because 1r is part of min. data transfer): Length: 98 bytes * n; n * 0x20
             * 
             * Not available in 0761/2014:
             * - CurrentDateTime: 4 bytes
             * - VuCertificate: 194 bytes
             * - Vehicle Identification Number (2 times): 17 Byte * 2
             * - VehicleRegistrationNumber: 15 bytes
             */
            /* WARNING!!!  The order of the elements is not as there in the overfiew struct!!! */
            this.Clear();
            // These arrays follow the same order as the signed list below. Reordering them here
            // without changing that list would make the signature input differ from the byte order
            // in the file.
            this.Add(StructureContent.VuFaultData, new MainLevelSecondGenRecordArray<VuFaultRecordSecondGen>(DataTypes.RecordTypeEnum.VuFaultRecord));
            this.Add(StructureContent.VuEventData, new MainLevelSecondGenRecordArray<VuEventRecordSecondGen>(DataTypes.RecordTypeEnum.VuEventRecord));
            this.Add(StructureContent.VuOverSpeedingControlData, new MainLevelSecondGenRecordArray<VuOverSpeedingControlData>(DataTypes.RecordTypeEnum.VuOverSpeedingControlData));
            this.Add(StructureContent.VuOverSpeedingEventData, new MainLevelSecondGenRecordArray<VuOverSpeedingEventRecordSecondGen>(DataTypes.RecordTypeEnum.VuOverSpeedingEventRecord));
            this.Add(StructureContent.VuTimeAdjustmentData, new MainLevelSecondGenRecordArray<VuTimeAdjustmentRecordSecondGen>(DataTypes.RecordTypeEnum.VuTimeAdjustmentRecord));
            // Only the five arrays above are signed. The properties used here read back entries
            // that were already added, so this Add must stay last.
            this.Add(StructureContent.Signature, new SignatureArray(new List<IElementaryData> { (IElementaryData)this.VuFaultData, (IElementaryData)this.VuEventData, (IElementaryData)this.VuOverSpeedingControlData, (IElementaryData)this.VuOverSpeedingEventData, (IElementaryData)this.VuTimeAdjustmentData }, DataTypes.RecordTypeEnum.Signature));
        }

        public MainLevelSecondGenRecordArray<VuFaultRecordSecondGen> VuFaultData { get { return (MainLevelSecondGenRecordArray<VuFaultRecordSecondGen>)this[StructureContent.VuFaultData]; } }
        public MainLevelSecondGenRecordArray<VuEventRecordSecondGen> VuEventData { get { return (MainLevelSecondGenRecordArray<VuEventRecordSecondGen>)this[StructureContent.VuEventData]; } }
        public MainLevelSecondGenRecordArray<VuOverSpeedingControlData> VuOverSpeedingControlData { get { return (MainLevelSecondGenRecordArray<VuOverSpeedingControlData>)this[StructureContent.VuOverSpeedingControlData]; } }
        public MainLevelSecondGenRecordArray<VuOverSpeedingEventRecordSecondGen> VuOverSpeedingEventData { get { return (MainLevelSecondGenRecordArray<VuOverSpeedingEventRecordSecondGen>)this[StructureContent.VuOverSpeedingEventData]; } }
        public MainLevelSecondGenRecordArray<VuTimeAdjustmentRecordSecondGen> VuTimeAdjustmentData { get { return (MainLevelSecondGenRecordArray<VuTimeAdjustmentRecordSecondGen>)this[StructureContent.VuTimeAdjustmentData]; } }

        public SignatureArray Signature { get { return (SignatureArray)this[StructureContent.Signature]; } }


        /// <summary>
        /// VuTimeAdjustmentGNSSRecord is never added by CreateStructureMembers. Reading
        /// this[VuTimeAdjustmentGNSSRecord] therefore has no member behind it. The enum position of
        /// Signature is also not the same as its position in the file order.
        /// </summary>
        public enum StructureContent
        {
            VuFaultData,
            VuEventData,
            VuOverSpeedingControlData,
            VuOverSpeedingEventData,
            VuTimeAdjustmentData,

            VuTimeAdjustmentGNSSRecord,
            Signature
        }
    }
}
