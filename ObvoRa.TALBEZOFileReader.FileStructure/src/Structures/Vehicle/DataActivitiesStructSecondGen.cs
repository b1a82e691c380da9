/*
 * Groups seven record arrays, each constructed with the RecordTypeEnum value for its slot,
 * followed by a SignatureArray. The signature is given those seven arrays as a list.
 * CreateStructureMembers adds all the arrays before the signature, because that list is filled
 * through the typed properties. Each property looks up its member by enum key in the current
 * member set. The typed properties are how callers reach each array and the signature after
 * construction.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using System.Collections.Generic;


namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class DataActivitiesStructSecondGen : ElementaryStaticStruct<DataActivitiesStructSecondGen.StructureContent, IElementaryData>, IElementaryStructWithSignature
    {
        public enum StructureContent
        {
            DateOfDayDownloaded,
            OdometerValueMidnight,
            VuCardIwData,
            VuActivityDailyData,
            VuPlaceDailyWorkPeriodData,
            VuGNSSCDRecord,
            VuSpecificConditionData,
            Signature
        } ;

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            // The arrays are added in the same order as the enum values, from DateOfDayDownloaded
            // through VuSpecificConditionData.
            Add(StructureContent.DateOfDayDownloaded,
                new MainLevelSecondGenRecordArray<DateOfDayDownloadedRecord>(DataTypes.RecordTypeEnum.DateOfDayDownloaded));
            Add(StructureContent.OdometerValueMidnight,
                new MainLevelSecondGenRecordArray<OdometerRecord>(DataTypes.RecordTypeEnum.OdometerValueMidnight));
            Add(StructureContent.VuCardIwData,
                new MainLevelSecondGenRecordArray<VuCardIwRecordSecondGen>(DataTypes.RecordTypeEnum.VuCardIWRecord));
            Add(StructureContent.VuActivityDailyData,
                new MainLevelSecondGenRecordArray<VuActivityChangeInfoRecord>(DataTypes.RecordTypeEnum.ActivityChangeInfo));
            Add(StructureContent.VuPlaceDailyWorkPeriodData,
                new MainLevelSecondGenRecordArray<VuPlaceDailyWorkPeriodRecordSecondGen>(DataTypes.RecordTypeEnum.VuPlaceDailyWorkPeriodRecord));
            Add(StructureContent.VuGNSSCDRecord,
                new MainLevelSecondGenRecordArray<VuGNSSCDRecord>(DataTypes.RecordTypeEnum.VuGNSSCDRecord));
            Add(StructureContent.VuSpecificConditionData,
                new MainLevelSecondGenRecordArray<SpecificConditionRecord>(DataTypes.RecordTypeEnum.SpecificConditionRecord));
            // Signature must be added last. Its list is built by calling the property getters,
            // which read members added above. Moving this Add earlier would make those getters
            // look up keys not yet present.
            Add(StructureContent.Signature,
                new SignatureArray(new List<IElementaryData> 
                {
                    DateOfDayDownloaded, OdometerValueMidnight, VuCardIwData, VuActivityDailyData, VuPlaceDailyWorkPeriodData, VuGNSSCDRecord, VuSpecificConditionData
                }, DataTypes.RecordTypeEnum.Signature));
        }

        /// <summary>
        /// Each getter casts the stored member back to the exact array type created for its key. A
        /// different type stored under that key would give null despite the !.
        /// </summary>
        public MainLevelSecondGenRecordArray<DateOfDayDownloadedRecord> DateOfDayDownloaded
            => ( this[StructureContent.DateOfDayDownloaded] as MainLevelSecondGenRecordArray<DateOfDayDownloadedRecord>)!;

        public MainLevelSecondGenRecordArray<OdometerRecord> OdometerValueMidnight
            => ( this[StructureContent.OdometerValueMidnight] as MainLevelSecondGenRecordArray<OdometerRecord>)!;

        public MainLevelSecondGenRecordArray<VuCardIwRecordSecondGen> VuCardIwData
            => ( this[StructureContent.VuCardIwData] as MainLevelSecondGenRecordArray<VuCardIwRecordSecondGen>)!;

        public MainLevelSecondGenRecordArray<VuActivityChangeInfoRecord> VuActivityDailyData
            => ( this[StructureContent.VuActivityDailyData] as MainLevelSecondGenRecordArray<VuActivityChangeInfoRecord>)!;

        public MainLevelSecondGenRecordArray<VuPlaceDailyWorkPeriodRecordSecondGen> VuPlaceDailyWorkPeriodData
            => ( this[StructureContent.VuPlaceDailyWorkPeriodData] as MainLevelSecondGenRecordArray<VuPlaceDailyWorkPeriodRecordSecondGen>)!;

        public MainLevelSecondGenRecordArray<VuGNSSCDRecord> VuGNSSCDRecord
            => ( this[StructureContent.VuGNSSCDRecord] as MainLevelSecondGenRecordArray<VuGNSSCDRecord>)!;
        public MainLevelSecondGenRecordArray<SpecificConditionRecord> VuSpecificConditionData
            => ( this[StructureContent.VuSpecificConditionData] as MainLevelSecondGenRecordArray<SpecificConditionRecord>)!;

        /// <summary>
        /// This is the array created last in CreateStructureMembers, which was given the seven
        /// arrays above.
        /// </summary>
        public SignatureArray Signature => (this[StructureContent.Signature] as SignatureArray)!;
    } 
}
