/*
 * Describes a signed technical-data block as seven tagged record arrays plus a trailing signature
 * over them. The identification and calibration arrays hold SecondVer element types.
 * CreateStructureMembers adds members in StructureContent order, and the typed properties fetch
 * them back by key with a cast. The signature is built from the arrays returned by those
 * properties, so the arrays have to be added first.
 */
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class DataTechnicalDataStructSecondGenSecondVer : ElementaryStaticStruct<DataTechnicalDataStructSecondGenSecondVer.StructureContent, IElementaryData>, IElementaryStructWithSignature
    {
        /// <summary>
        /// Member keys, in the same order as the Add calls below; Signature stays last.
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
        /// targetSizeOfStructure is ignored, since no member here takes a size.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clear runs before the Adds, so every call rebuilds the full set from empty.
            Clear();
            // The element type is VuIdentificationSecondGenSecondVer, while the record-type tag is
            // still RecordTypeEnum.VuIdentification.
            Add(StructureContent.VuIdentification, new MainLevelSecondGenRecordArray<VuIdentificationSecondGenSecondVer>(DataTypes.RecordTypeEnum.VuIdentification));
            Add(StructureContent.SensorPaired, new MainLevelSecondGenRecordArray<SensorPairedSecondGen>(DataTypes.RecordTypeEnum.SensorPairedRecord));
            Add(StructureContent.SensorExternalGNSSCoupled, new MainLevelSecondGenRecordArray<SensorExternalGNSSCoupled>(DataTypes.RecordTypeEnum.SensorExternalGNSSCoupledRecord));
            // The element type is VuCalibrationRecordSecondGenSecondVer, with the tag
            // RecordTypeEnum.VuCalibrationRecord.
            Add(StructureContent.VuCalibrationData, new MainLevelSecondGenRecordArray<VuCalibrationRecordSecondGenSecondVer>(DataTypes.RecordTypeEnum.VuCalibrationRecord));
            Add(StructureContent.VuCardRecord, new MainLevelSecondGenRecordArray<VuCardRecord>(DataTypes.RecordTypeEnum.VuCardRecord));
            Add(StructureContent.VuITSConsent, new MainLevelSecondGenRecordArray<VuITSConsent>(DataTypes.RecordTypeEnum.VuITSConsentRecord));
            Add(StructureContent.VuPowerSupplyInterruption, new MainLevelSecondGenRecordArray<VuPowerSupplyInterruption>(DataTypes.RecordTypeEnum.VuPowerSupplyInterruptionRecord));
            // The seven property reads go through this[...], so this Add must come after the
            // arrays it signs. The list order sets the order in which they are handed to
            // SignatureArray, and only arrays named here are covered.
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
        /// This cast names the SecondVer element type and must match the type created in
        /// CreateStructureMembers, or it throws InvalidCastException.
        /// </summary>
        public MainLevelSecondGenRecordArray<VuIdentificationSecondGenSecondVer> VuIdentification
        {
            get { return (MainLevelSecondGenRecordArray<VuIdentificationSecondGenSecondVer>)this[StructureContent.VuIdentification]; }
        }

        public MainLevelSecondGenRecordArray<SensorPairedSecondGen> SensorPaired
        {
            get { return (MainLevelSecondGenRecordArray<SensorPairedSecondGen>)this[StructureContent.SensorPaired]; }
        }

        public MainLevelSecondGenRecordArray<SensorExternalGNSSCoupled> SensorExternalGNSSCoupled
        {
            get { return (MainLevelSecondGenRecordArray<SensorExternalGNSSCoupled>)this[StructureContent.SensorExternalGNSSCoupled]; }
        }

        /// <summary>
        /// As with identification, this cast names the SecondVer calibration type used when the
        /// member is added.
        /// </summary>
        public MainLevelSecondGenRecordArray<VuCalibrationRecordSecondGenSecondVer> VuCalibrationData
        {
            get { return (MainLevelSecondGenRecordArray<VuCalibrationRecordSecondGenSecondVer>)this[StructureContent.VuCalibrationData]; }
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
        /// Returns the signature array added last, over the seven arrays above.
        /// </summary>
        public SignatureArray Signature
        {
            get { return (SignatureArray)this[StructureContent.Signature]; }
        }

    }
}
