/*
 * Describes a signed technical-data block as eight members: seven record arrays, each tagged with
 * a RecordTypeEnum value, followed by a signature over those arrays. CreateStructureMembers adds
 * the members in StructureContent order. The typed properties read each member back through the
 * base indexer and cast it to the type it was created with. The signature is built from values
 * read through those properties, so all seven arrays must already be present when it is created.
 */
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class DataTechnicalDataStructSecondGen : ElementaryStaticStruct<DataTechnicalDataStructSecondGen.StructureContent, IElementaryData>, IElementaryStructWithSignature
    {
        /// <summary>
        /// Keys for the members. The order matches the Add calls in CreateStructureMembers, with
        /// Signature last.
        /// </summary>
        public enum StructureContent
        {
            VuIdentification,
            SensorPaired,
            SensorExternalGNSSCoupled,
            VuCalibrationData,
            VuCardRecord,
            VuITSConsent,
            VuPowerSupplyInterruption,
            Signature
        }

        /// <summary>
        /// targetSizeOfStructure is not used here, because every member is created without a size
        /// argument.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clear runs before any Add, so each call starts from an empty member set.
            Clear();
            Add(StructureContent.VuIdentification, new MainLevelSecondGenRecordArray<VuIdentificationSecondGen>(DataTypes.RecordTypeEnum.VuIdentification));
            Add(StructureContent.SensorPaired, new MainLevelSecondGenRecordArray<SensorPairedSecondGen>(DataTypes.RecordTypeEnum.SensorPairedRecord));
            Add(StructureContent.SensorExternalGNSSCoupled, new MainLevelSecondGenRecordArray<SensorExternalGNSSCoupled>(DataTypes.RecordTypeEnum.SensorExternalGNSSCoupledRecord));
            Add(StructureContent.VuCalibrationData, new MainLevelSecondGenRecordArray<VuCalibrationRecordSecondGen>(DataTypes.RecordTypeEnum.VuCalibrationRecord));
            Add(StructureContent.VuCardRecord, new MainLevelSecondGenRecordArray<VuCardRecord>(DataTypes.RecordTypeEnum.VuCardRecord));
            Add(StructureContent.VuITSConsent, new MainLevelSecondGenRecordArray<VuITSConsent>(DataTypes.RecordTypeEnum.VuITSConsentRecord));
            Add(StructureContent.VuPowerSupplyInterruption, new MainLevelSecondGenRecordArray<VuPowerSupplyInterruption>(DataTypes.RecordTypeEnum.VuPowerSupplyInterruptionRecord));
            // The list is filled by reading the seven properties, which look members up through
            // this[...], so this Add has to stay after the other seven; placed earlier, those
            // lookups would not find their members. The signature therefore covers exactly these
            // seven arrays, in this order. An array that is not in this list is not covered.
            Add(StructureContent.Signature, new SignatureArray(new List<IElementaryData> {
                VuIdentification,
                SensorPaired,
                SensorExternalGNSSCoupled,
                VuCalibrationData,
                VuCardRecord,
                VuITSConsent,
                VuPowerSupplyInterruption
            }, DataTypes.RecordTypeEnum.Signature));
        }


        /// <summary>
        /// Each getter casts to the type created in CreateStructureMembers; if one side changes
        /// without the other, the cast throws InvalidCastException.
        /// </summary>
        public MainLevelSecondGenRecordArray<VuIdentificationSecondGen> VuIdentification
        {
            get { return (MainLevelSecondGenRecordArray<VuIdentificationSecondGen>)this[StructureContent.VuIdentification]; }
        }

        public MainLevelSecondGenRecordArray<SensorPairedSecondGen> SensorPaired
        {
            get { return (MainLevelSecondGenRecordArray<SensorPairedSecondGen>)this[StructureContent.SensorPaired]; }
        }

        public MainLevelSecondGenRecordArray<SensorExternalGNSSCoupled> SensorExternalGNSSCoupled
        {
            get { return (MainLevelSecondGenRecordArray<SensorExternalGNSSCoupled>)this[StructureContent.SensorExternalGNSSCoupled]; }
        }

        public MainLevelSecondGenRecordArray<VuCalibrationRecordSecondGen> VuCalibrationData
        {
            get { return (MainLevelSecondGenRecordArray<VuCalibrationRecordSecondGen>)this[StructureContent.VuCalibrationData]; }
        }

        public MainLevelSecondGenRecordArray<VuCardRecord> VuCardRecord
        {
            get { return (MainLevelSecondGenRecordArray<VuCardRecord>)this[StructureContent.VuCardRecord]; }
        }

        public MainLevelSecondGenRecordArray<VuITSConsent> VuITSConsent
        {
            get { return (MainLevelSecondGenRecordArray<VuITSConsent>)this[StructureContent.VuITSConsent]; }
        }

        public MainLevelSecondGenRecordArray<VuPowerSupplyInterruption> VuPowerSupplyInterruption
        {
            get { return (MainLevelSecondGenRecordArray<VuPowerSupplyInterruption>)this[StructureContent.VuPowerSupplyInterruption]; }
        }

        /// <summary>
        /// Returns the array added last, built over the seven record arrays listed in
        /// CreateStructureMembers.
        /// </summary>
        public SignatureArray Signature
        {
            get { return (SignatureArray)this[StructureContent.Signature]; }
        }

    }
}
