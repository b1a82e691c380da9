/*
 * Holds one place entry as five typed fields in a fixed order: a time, a daily work period entry
 * type, a country, a region and an odometer value. CreateStructureMembers resets the member set
 * and adds the fields in the same order as the enum. The properties then read each field back by
 * its enum key.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures
{
    public class PlaceRecord : Elementary.ElementaryStaticStruct<PlaceRecord.StructureContent, Interfaces.IElementaryData>
    {
        public enum StructureContent
        {
            entryTime,
            entryTypeDailyWorkPeriod,
            dailyWorkPeriodCountry,
            dailyWorkPeriodRegion,
            vehicleOdometerValue
        } ;

        /// <summary>
        /// targetSizeOfStructure is ignored, so every call builds the same five members whatever
        /// size is passed.
        /// </summary>
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first means a repeated call starts from an empty member set instead of
            // adding to the old members.
            Clear();
            Add(StructureContent.entryTime,
                new DataTypes.TimeReal() as Interfaces.IElementaryData);
            Add(StructureContent.entryTypeDailyWorkPeriod,
                new DataTypes.EntryTypeDailyWorkPeriod() as Interfaces.IElementaryData);
            Add(StructureContent.dailyWorkPeriodCountry,
                new DataTypes.NationNumeric() as Interfaces.IElementaryData);
            Add(StructureContent.dailyWorkPeriodRegion,
                new DataTypes.RegionNumeric() as Interfaces.IElementaryData);
            Add(StructureContent.vehicleOdometerValue,
                new DataTypes.OdometerShort() as Interfaces.IElementaryData);
        }

        /// <summary>
        /// The ! only silences the nullable warning. If the member under this key had another type,
        /// the as-cast would return null at run time rather than throw.
        /// </summary>
        public DataTypes.TimeReal entryTime => ( this[StructureContent.entryTime] as DataTypes.TimeReal )!;

        public DataTypes.EntryTypeDailyWorkPeriod entryTypeDailyWorkPeriod
            => (this[StructureContent.entryTypeDailyWorkPeriod] as DataTypes.EntryTypeDailyWorkPeriod)!;

        public DataTypes.NationNumeric dailyWorkPeriodCountry
            => ( this[StructureContent.dailyWorkPeriodCountry] as DataTypes.NationNumeric )!;

        public DataTypes.RegionNumeric dailyWorkPeriodRegion
            => ( this[StructureContent.dailyWorkPeriodRegion] as DataTypes.RegionNumeric )!;

        public DataTypes.OdometerShort vehicleOdometerValue
            => (this[StructureContent.vehicleOdometerValue] as DataTypes.OdometerShort)!;
    }
}
