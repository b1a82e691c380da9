/*
 * Follows the same pattern with nine record arrays and a closing SignatureArray that receives all
 * nine. The place and GNSS slots use their SecondVer record types. Border crossing and load/unload
 * arrays are added after specific conditions. The signature is still added last, because its list
 * reads the arrays through the property getters. Each getter resolves by enum key, so the members
 * it reads must already be present. Callers reach each array and the signature through the typed
 * properties.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Files;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;
using System.Collections.Generic;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class DataActivitiesStructSecondGenSecondVer : ElementaryStaticStruct<DataActivitiesStructSecondGenSecondVer.StructureContent, IElementaryData>, IElementaryStructWithSignature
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
            VuBorderCrossingData,
            VuLoadUnloadData,
            Signature
        } ;

        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            Clear();
            Add(StructureContent.DateOfDayDownloaded,
                new MainLevelSecondGenRecordArray<DateOfDayDownloadedRecord>(DataTypes.RecordTypeEnum.DateOfDayDownloaded));
            Add(StructureContent.OdometerValueMidnight,
                new MainLevelSecondGenRecordArray<OdometerRecord>(DataTypes.RecordTypeEnum.OdometerValueMidnight));
            Add(StructureContent.VuCardIwData,
                new MainLevelSecondGenRecordArray<VuCardIwRecordSecondGen>(DataTypes.RecordTypeEnum.VuCardIWRecord));
            Add(StructureContent.VuActivityDailyData,
                new MainLevelSecondGenRecordArray<VuActivityChangeInfoRecord>(DataTypes.RecordTypeEnum.ActivityChangeInfo));
            // This slot uses VuPlaceDailyWorkPeriodRecordSecondGenSecondVer, while keeping the
            // same RecordTypeEnum value as the other second-gen structure.
            Add(StructureContent.VuPlaceDailyWorkPeriodData,
                new MainLevelSecondGenRecordArray<VuPlaceDailyWorkPeriodRecordSecondGenSecondVer>(DataTypes.RecordTypeEnum.VuPlaceDailyWorkPeriodRecord));
            // This slot uses the SecondVer GNSS record type under the same VuGNSSCDRecord tag.
            Add(StructureContent.VuGNSSCDRecord,
                new MainLevelSecondGenRecordArray<VuGNSSCDRecordSecondVer>(DataTypes.RecordTypeEnum.VuGNSSCDRecord));
            Add(StructureContent.VuSpecificConditionData,
                new MainLevelSecondGenRecordArray<SpecificConditionRecord>(DataTypes.RecordTypeEnum.SpecificConditionRecord));
            // Border crossing and load/unload arrays come after specific conditions, matching
            // their enum positions. Both are included in the signature list below.
            Add(StructureContent.VuBorderCrossingData,
                new MainLevelSecondGenRecordArray<VuBorderCrossingRecord>(DataTypes.RecordTypeEnum.VuBorderCrossingRecord));
            Add(StructureContent.VuLoadUnloadData,
                new MainLevelSecondGenRecordArray<VuLoadUnloadRecord>(DataTypes.RecordTypeEnum.VuLoadUnloadRecord));
            // Added last, because the list below calls all nine getters. Each of those must find
            // its member already added.
            Add(StructureContent.Signature,
                new SignatureArray(new List<IElementaryData>
                {
                    DateOfDayDownloaded, OdometerValueMidnight, VuCardIwData, VuActivityDailyData, VuPlaceDailyWorkPeriodData, VuGNSSCDRecord, VuSpecificConditionData, VuBorderCrossingData, VuLoadUnloadData
                }, DataTypes.RecordTypeEnum.Signature));
        }

        public MainLevelSecondGenRecordArray<DateOfDayDownloadedRecord> DateOfDayDownloaded
            => ( this[StructureContent.DateOfDayDownloaded] as MainLevelSecondGenRecordArray<DateOfDayDownloadedRecord>)!;

        public MainLevelSecondGenRecordArray<OdometerRecord> OdometerValueMidnight
            => ( this[StructureContent.OdometerValueMidnight] as MainLevelSecondGenRecordArray<OdometerRecord>)!;

        public MainLevelSecondGenRecordArray<VuCardIwRecordSecondGen> VuCardIwData
            => ( this[StructureContent.VuCardIwData] as MainLevelSecondGenRecordArray<VuCardIwRecordSecondGen>)!;

        public MainLevelSecondGenRecordArray<VuActivityChangeInfoRecord> VuActivityDailyData
            => ( this[StructureContent.VuActivityDailyData] as MainLevelSecondGenRecordArray<VuActivityChangeInfoRecord>)!;

        /// <summary>
        /// The cast must name the SecondVer element type. Casting to the non-SecondVer array type
        /// would yield null.
        /// </summary>
        public MainLevelSecondGenRecordArray<VuPlaceDailyWorkPeriodRecordSecondGenSecondVer> VuPlaceDailyWorkPeriodData
            => ( this[StructureContent.VuPlaceDailyWorkPeriodData] as MainLevelSecondGenRecordArray<VuPlaceDailyWorkPeriodRecordSecondGenSecondVer>)!;

        /// <summary>
        /// Returns the array of VuGNSSCDRecordSecondVer elements, not the base GNSS record type.
        /// </summary>
        public MainLevelSecondGenRecordArray<VuGNSSCDRecordSecondVer> VuGNSSCDRecord
            => ( this[StructureContent.VuGNSSCDRecord] as MainLevelSecondGenRecordArray<VuGNSSCDRecordSecondVer>)!;
        public MainLevelSecondGenRecordArray<SpecificConditionRecord> VuSpecificConditionData
            => ( this[StructureContent.VuSpecificConditionData] as MainLevelSecondGenRecordArray<SpecificConditionRecord>)!;

        /// <summary>
        /// Returns the border crossing array added in CreateStructureMembers and listed in the
        /// signature input.
        /// </summary>
        public MainLevelSecondGenRecordArray<VuBorderCrossingRecord> VuBorderCrossingData
            => ( this[StructureContent.VuBorderCrossingData] as MainLevelSecondGenRecordArray<VuBorderCrossingRecord>)!;

        public MainLevelSecondGenRecordArray<VuLoadUnloadRecord> VuLoadUnloadData
            => ( this[StructureContent.VuLoadUnloadData] as MainLevelSecondGenRecordArray<VuLoadUnloadRecord>)!;

        /// <summary>
        /// Returns the SignatureArray built over the nine arrays above.
        /// </summary>
        public SignatureArray Signature => ( this[StructureContent.Signature] as SignatureArray)!;

    }
}
