/*
 * Describes one place record with six fixed members: the entry time, the entry type of the daily
 * work period, the country and region codes, the odometer reading and a GNSS place record. Members
 * are added in that order, and each property casts its member back to the type it was created
 * with.
 */
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Elementary;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle
{
    public class PlaceRecordSecondGen : ElementaryStaticStruct<PlaceRecordSecondGen.StructureContent, IElementaryData>
    {
        public override void CreateStructureMembers(int targetSizeOfStructure)
        {
            // Clearing first means repeated calls start again from an empty member set.
            Clear();
            Add(StructureContent.entryTime, new TimeReal());                                /*1.A.C.10*/
            Add(StructureContent.entryTypeDailyWorkPeriod, new EntryTypeDailyWorkPeriod());   /*1.A.C.11*/
            Add(StructureContent.dailyWorkPeriodCountry, new NationNumeric());                   
            Add(StructureContent.dailyWorkPeriodRegion, new RegionNumeric());
            Add(StructureContent.vehicleOdometerValue, new OdometerShort());
            // The plain GNSSPlaceRecord is the only member that differs from
            // PlaceRecordSecondGenSecondVer, which uses GNSSPlaceAuthRecord in the same position.
            Add(StructureContent.entryGNSSPlaceRecord, new GNSSPlaceRecord());
        }

        public TimeReal entryTime
        {
            get { return (TimeReal)this[StructureContent.entryTime]; }
        }

        public EntryTypeDailyWorkPeriod entryTypeDailyWorkPeriod
        {
            get { return (EntryTypeDailyWorkPeriod)this[StructureContent.entryTypeDailyWorkPeriod]; }
        }

        public NationNumeric dailyWorkPeriodCountry
        {
            get { return (NationNumeric)this[StructureContent.dailyWorkPeriodCountry]; }
        }

        public RegionNumeric dailyWorkPeriodRegion
        {
            get { return (RegionNumeric)this[StructureContent.dailyWorkPeriodRegion]; }
        }

        public OdometerShort vehicleOdometerValue
        {
            get { return (OdometerShort)this[StructureContent.vehicleOdometerValue]; }
        }

        public GNSSPlaceRecord entryGNSSPlaceRecord
        {
            // This cast must match the type added in CreateStructureMembers; changing one without
            // the other makes the getter throw InvalidCastException.
            get { return (GNSSPlaceRecord)this[StructureContent.entryGNSSPlaceRecord]; }
        }

        /// <summary>
        /// Zawartość pojedynczego rekordu położenia przedsiębiorstwa/warsztatu
        /// </summary>
        public enum StructureContent
        {
            entryTime, /* 1.A.C.10 A TimeReal */
            entryTypeDailyWorkPeriod, /* 1.A.C.11 A EntryTypeDailyWorkPeriod */
            dailyWorkPeriodCountry, /* 1.A.C.12 A NationNumeric */
            dailyWorkPeriodRegion, /* 1.A.C.13 A RegionNumeric */
            vehicleOdometerValue, /* 1.A.C.14 A OdometerShort */
            entryGNSSPlaceRecord, /* 1.A.C.238 A GNSSPlaceRecord */
        }
    }
}
